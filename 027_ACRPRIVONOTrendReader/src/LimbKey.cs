namespace ACR.PRIVONO.TrendReader;

/// <summary>
/// Identifies each top-level limb; TRTreeNodes builds the limbs in this same order.
/// </summary>
internal enum LimbKey
{
	TrendReaderRoot,
	Connections,
	Sites,
	CommunicationDrivers,
	Scheduler,
	MyData,
	Desktop
}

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
	Desktop,
	// Bounds of the LimbIndexKey ranges RefreshDataList reads: data 5x, desktop 6x.
	AccessEquipment = 50,
	SavedReports = 60,
	Configuration = 70
}

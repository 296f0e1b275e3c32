// Stand-in for SHDocVw (the web browser ActiveX type library): the command numbers that CommandStateChange reports.
namespace SHDocVw
{
	public enum CommandStateChangeConstants
	{
		CSC_NAVIGATEFORWARD = 1,
		CSC_NAVIGATEBACK = 2,
	}
}

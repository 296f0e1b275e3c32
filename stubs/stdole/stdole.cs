// Stand-in for stdole (OLE Automation type library): the COM picture and font types that the VELBENIA interop declarations name.
using System.Runtime.InteropServices;

namespace stdole
{
	[ComImport, Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPictureDisp
	{
	}

	[ComImport, Guid("BEF6E003-A874-101A-8BBB-00AA00300CAB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IFontDisp
	{
	}
}

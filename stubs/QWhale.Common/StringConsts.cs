// Stand-in for QWhale.Common (the code editor's shared strings): the captions of the editor's default context menu.
namespace QWhale.Common
{
	public static class StringConsts
	{
		public static string MenuUndoCaption = "Undo";
		public static string MenuRedoCaption = "Redo";
		public static string MenuCutCaption = "Cut";
		public static string MenuCopyCaption = "Copy";
		public static string MenuPasteCaption = "Paste";
		public static string MenuDeleteCaption = "Delete";
		public static string MenuSelectAllCaption = "Select All";
	}
}

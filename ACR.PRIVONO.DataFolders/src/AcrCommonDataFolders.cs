using System;
using System.Runtime.InteropServices;   // DllImport
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.DataFolders
{
    #region ACR File Extensions
    /// <summary>
    /// Zero marks an unknown type so a default-initialized value means not recognised.
    /// </summary>
    public enum AcrFileExtensions
    {
        NOTACR = 0, // Not one of the known file types.
        DLF = 1,    // Data log file.
        TRW = 2,    // Typically a snapshot file or real-time file, the extensions of which are configurable.
        GPW = 3,    // A combination of trw and snapshot, and therefore quite small.
        EQU = 4,    // Exhaust gas equations.
        EQN = 5,    // Normal equations.
        DTR = 6,    // Dyno test result file - the extensions of which are configurayble
        SMT = 7,    // Sim file - the extensions of which are configurable
        DTA = 8,    // The admin file for the DTRFileNavigator. Typically named "DTA.xml"
    }
    #endregion ACR File Extensions

    #region Icon Info
    /// <summary>
    /// Holds separate image list indexes for 16 and 32 pixel icons, normal and selected.
    /// </summary>
    public struct IconInfo
    {
        public IconTypes IconType;
        public String Name;
        public Int32 ImageIndex16;
        public Int32 SelectedImageIndex16;
        public Int32 ImageIndex32;
        public Int32 SelectedImageIndex32;
    }

    public enum IconTypes
    {
        File = 0,
        Folder = 1,
        Connection = 2,
        ConnectionBusy = 3,
        Device = 4,
        DeviceBusy = 5,
        Logger = 6,  // Ecu Logger
    }
    #endregion Icon Info

    /// <summary>
    /// Identifiers to work with the TreeviewColumnSorter.
    /// </summary>
    public enum HeaderSortKey
    {
        /// <summary>
        /// Lower values sort first, keeping special folders ahead of folders and folders ahead of
        /// files.
        /// </summary>
        SpecialFolder = 0,
        Folder = 1,
        File = 2,
    }

    /// <summary>
    /// Identifiers for the columns of the header.
    /// </summary>
    public enum HeaderKey
    {
        /// <summary>
        /// Values are column positions in the header, so reordering them moves the columns.
        /// </summary>
        NameColumn = 0,
        SizeColumn = 1,
        TypeColumn = 2,
        CreatedColumn = 3,
        ModifiedColumn = 4,
    }

    /// <summary>
    /// Identifiers of the shell special folders.
    /// </summary>
    public enum SSFContstants
    {
        /// <summary>
        /// Values are passed directly as shell CSIDL numbers, so each must keep its exact numeric
        /// value.
        /// </summary>
        Desktop = 0,
        InternetExplorer = 1,
        MyPrograms = 2,
        ControlPanel = 3,
        Printers = 4,
        MyDocuments = 5,
        MyFavorites = 6,
        StartUpPrograms = 7,
        RecentFiles = 8,
        SendToMenu = 9,
        RecycleBin = 10,
        StartMenu = 11,
        MyDocumentsDesktop = 12,
        MyMusic = 13,
        MyVideo = 14,
        SSFConstant15 = 15,
        DesktopDirectory = 16,
        MyComputer = 17,
        Network = 18,
        MyNetworkPlaces = 19,
        Fonts = 20,
        Templates = 21,
        CommonStartMenu = 22,
        CommonPrograms = 23,
        CommonStartUp = 24,
        CommonDesktopDir = 25,
        AppData = 26,
        PrintHood = 27,
        LocalAppData = 28,
        AltStartUp = 29,
        CommonAltStartUp = 30,
        CommonFavorites = 31,
        InternetCache = 32,
        Cookies = 33,
        History = 34,
        CommonAppData = 35,
        Windows = 36,
        System = 37,
        ProgramFiles = 38,
        MyPictures = 39,
        Profile = 40,
        SSFConstant41 = 41,
        SSFConstant42 = 42,
        SSFConstant43 = 43,
        SSFConstant44 = 44,
        SSFConstant45 = 45,
        SSFConstant46 = 46,
        SSFConstant47 = 47,
        SSFConstant48 = 48,
        SSFConstant49 = 49,
        SSFConstant50 = 50,
        SSFConstant51 = 51,
        SSFConstant52 = 52,
        SSFConstant53 = 53,
        SSFConstant54 = 54,
        SSFConstant55 = 55,
        SSFConstant56 = 56,
        SSFConstant57 = 57,
        SSFConstant58 = 58,
        SSFConstant59 = 59,
        SSFConstant60 = 60,
        SSFConstant61 = 61,
        SSFConstant62 = 62,
        SSFConstant63 = 63
    }
}

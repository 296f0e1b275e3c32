namespace ACR.PRIVONO.Sites
{
    public enum AttributeKey
    {
        Header,
        Prompt,
        Control,
        Options
    }

    public enum EntryInfoControlKey
    {
        /// <summary>
        /// Explicit numbering keeps each kind tied to the int kept in EntryInfo.Control.
        /// </summary>
        None = 0,
        Box = 1,
        List = 2,
        IndexedList = 3,
        GraySpace = 4,
        TitleSpace = 5,
        TabPageInfo = 6,
        TransferList = 7,
        PreferredList = 8,
        /// <summary>
        /// Values 10 through 20 are fixed rather than sequential: NonSortCheck is 10 and SortCheck1
        /// through SortCheck9 map to 11 through 19, with SortCheck0 last at 20, so the numbers stay
        /// stable if stored or compared.
        /// </summary>
        NonSortCheck = 10,
        SortCheck1 = 11,
        SortCheck2 = 12,
        SortCheck3 = 13,
        SortCheck4 = 14,
        SortCheck5 = 15,
        SortCheck6 = 16,
        SortCheck7 = 17,
        SortCheck8 = 18,
        SortCheck9 = 19,
        SortCheck0 = 20,

        /// <summary>
        /// Names Site uses for the nodes it writes: a network's loggers, the preferred loggers
        /// and an option list whose value is the chosen index.
        /// </summary>
        StringList = TransferList,
        InPlaceMultiString = PreferredList,
        CheckList = IndexedList
    }

    /// <summary>
    /// The EntryInfoControlKey values under the names of the inputs SiteInput shows for them.
    /// </summary>
    public enum SiteControl
    {
        ComboBox = EntryInfoControlKey.List,
        PickList = EntryInfoControlKey.IndexedList,
        DualList = EntryInfoControlKey.TransferList,
        CheckDriversList = EntryInfoControlKey.PreferredList,
        CheckList = EntryInfoControlKey.NonSortCheck
    }

    /// <summary>
    /// The EntryInfoControlKey values under the names of the cells SiteSettingsUC shows for them.
    /// </summary>
    public enum ControlType
    {
        Comment = EntryInfoControlKey.None,
        Text = EntryInfoControlKey.Box,
        TextFixed = EntryInfoControlKey.List,
        List = EntryInfoControlKey.IndexedList,
        ListHeader = EntryInfoControlKey.GraySpace,
        TitlePromptFixed = EntryInfoControlKey.TitleSpace,
        TitlePromptPageHeader = EntryInfoControlKey.TabPageInfo,
        Network = EntryInfoControlKey.TransferList,
        ListMulti = EntryInfoControlKey.PreferredList,
        Logger = EntryInfoControlKey.NonSortCheck
    }

    public struct EntryInfo
    {
        public string TagName;
        public string Header;
        public string Prompt;
        /// <summary>
        /// Holds an EntryInfoControlKey value as a plain int, so it can carry numbers that match
        /// no EntryInfoControlKey member.
        /// </summary>
        public int Control;
        public string Options;
        public string Value;
    }

    public struct GridInfo
    {
        public string SiteName;
        public string ID;
        /// <summary>
        /// Tab of the row; GridInfo pairs it with SiteName and ID.
        /// </summary>
        public TabKey TabID;
    }

    public enum IconConstantsKey
    {
        App,
        ConnectionsActive,
        ConnectionsBusy,
        ConnectionsSettings,
        ConnectionActive,
        ConnectionBusy,
        ConnectionSettings,
        LoggerActive,
        LoggerBusy,
        LoggerSettings,
        SitesActive,
        SitesBusy,
        SitesSettings,
        SiteActive,
        SiteBusy,
        SiteSettings,
        Settings,
        Info,
        ExtraInfo,
        Scheduler,
        SchedulerList,
        SchedulerLog,
        BackupSettings,
        ChannelLogger,
        ChannelGraph,
        Graph,
        DataFolder,
        Desktop
    }

    public enum LoggerDriverIsKey
    {
        NetworkCapable,
        NetworkAdvanced,
        RealtimeCapable,

        /// <summary>
        /// Names Communications uses: networked loggers are listed, networks are detected and
        /// realtime (standalone) status is kept by these flags.
        /// </summary>
        BatteryCheck = NetworkCapable,
        TemperatureCheck = NetworkAdvanced,
        RealtimeCheck = RealtimeCapable,
        Network = NetworkCapable,
        LoadFromNetwork = NetworkAdvanced,
        Standalone = RealtimeCapable
    }

    public struct LoggerEntryInfo
    {
        public string LocalName;
        public string LoggerName;
        public string LoggerType;
        public bool LoggerFlag;
        public string InfoSettings;
    }

    public enum SiteDriverDisplayKey
    {
        LoggersName,
        PreferredLoggers,
        LoggersInfoSettings,
        SCHEDULER = LoggersName,
        SCHEDULED_ITEM = PreferredLoggers,
        SITE_ITEM = LoggersInfoSettings
    }

    public enum TabKey
    {
        App,
        Device,
        ConnLogger,
        AppInfo = App,
        AppInstrumentInfo = Device,
        AppEntityInfo = ConnLogger
    }
}

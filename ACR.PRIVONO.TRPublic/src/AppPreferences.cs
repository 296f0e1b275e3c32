/*
 * Holds the UI preference logic that caps the application mode at the level returned by
 * RegistryUtility.GetLevel, then makes docking sizes and panel visibility agree with that mode. It
 * also holds plain data structs for DLFTRW logger info and several grid, style, file and form
 * helpers. A mode change flows from the AppMode setter into ConfirmSettings, and both write to the
 * same struct fields. Each grid helper wraps one FlexGrid operation and sends any exception to
 * Preferences.PrefsSingleton.PromptErrorMsg instead of rethrowing. The two style setters look
 * styles up by CellStyleType name in the singleton's ConnectionStyles, which the styles collection
 * builds from serialized strings and extends in its constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Security.AccessControl;
using System.Collections;
using Microsoft.Win32;

using C1.Win.C1Command;
using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRPublic;

namespace ACR.PRIVONO.TRPublic
{
    /// <summary>
    /// User interface preferences and DLFTRW data structures.
    /// </summary>
    public partial class Preferences
    {
        #region UI preferences structure

        /// <summary>
        /// User interface preferences
        /// </summary>
        private partial struct structUIPreferences
        {
            /// <summary>
            /// Application mode, limited by the level granted in the registry
            /// </summary>
            public AppModeKey AppMode
            {
                get
                {
                    return m_AppMode;
                }
                set
                {
                    // The request is copied into a local so the switch below can lower it before
                    // anything is stored. GetLevel is called on every set, so the level returned
                    // at that moment decides the cap.
                    AppModeKey requestedMode = value;

                    // the granted level caps the requested mode
                    switch (RegistryUtility.GetLevel())
                    {
                        // A granted Express level ignores the request entirely; even a request for
                        // Professional stores Express.
                        case AppModeKey.Express:
                            requestedMode = AppModeKey.Express;
                            break;
                        // Under a granted Professional level, a lower request (Express or
                        // Standard) is kept as it is. Any other value, such as Professional
                        // itself, becomes Professional.
                        case AppModeKey.Professional:
                            if (requestedMode != AppModeKey.Express && requestedMode != AppModeKey.Standard)
                            {
                                requestedMode = AppModeKey.Professional;
                            }
                            break;
                        // Every other granted level, Standard included, keeps an Express request
                        // and turns any other request into Standard. For example, granted Standard
                        // with requested Professional stores Standard.
                        default:
                            if (requestedMode != AppModeKey.Express)
                            {
                                requestedMode = AppModeKey.Standard;
                            }
                            break;
                    }

                    // The mode is stored before ConfirmSettings runs, because that method reads
                    // m_AppMode to decide which panels to hide.
                    m_AppMode = requestedMode;
                    // Passing false means the stored mode is not raised. Only the Express-level
                    // override and the docking clamp can still change state, and an Express mode
                    // then hides its panels.
                    ConfirmSettings(false);
                }
            }

            /// <summary>
            /// Makes the docking sizes and the visible panels agree with the application mode
            /// </summary>
            /// <param name="forceUpMode">True to raise the mode to the granted level</param>
            public void ConfirmSettings(bool forceUpMode)
            {
                // The level is read once into a local so the override and the raise below use the
                // same value. Because this is a struct method, it changes the instance it is
                // called on; calling it on a copy leaves the stored preferences untouched.
                AppModeKey grantedLevel = RegistryUtility.GetLevel();

                // keep docking sizes above their minimums
                DockLeft = Math.Max(DockLeft, DockLeftMinimum);
                // Math.Max only raises a size. For example, DockBottom 40 with a minimum of 100
                // becomes 100, while 250 stays 250; larger values are never shrunk.
                DockBottom = Math.Max(DockBottom, DockBottomMinimum);
                DockRight = Math.Max(DockRight, DockRightMinimum);

                // A granted Express level overrides the stored mode whatever forceUpMode is, so
                // Express cannot be left by either path while GetLevel returns Express.
                if (grantedLevel == AppModeKey.Express)
                {
                    m_AppMode = AppModeKey.Express;
                }
                else if (forceUpMode)
                {
                    // Raising lands on the granted ceiling: Professional when granted, otherwise
                    // Standard, even if the stored mode was Express. With forceUpMode false the
                    // stored mode is kept.
                    m_AppMode = (grantedLevel == AppModeKey.Professional) ? AppModeKey.Professional : AppModeKey.Standard;
                }

                // Visibility follows the final mode, not the request. When the mode is not Express
                // and forceUpMode is false, neither branch runs and every panel flag keeps its
                // current value.
                if (m_AppMode == AppModeKey.Express)
                {
                    // hide what the express mode does not offer
                    GraphList = false;
                    ShortcutsExplorer = false;
                    ShortcutsSites = false;
                    ShortcutsDesktop = false;
                    // The shortcuts bar and message log indexes are pinned to Connections and
                    // StatusLog. ShortcutsConnections, ShortcutsData and MessagesStatus are not
                    // touched here and keep whatever value they had.
                    ShortcutsBarIndex = ShortcutsBarKey.Connections;
                    MessagesDiagnostic = false;
                    MessageLogIndex = MessageLogKey.StatusLog;
                }
                else if (forceUpMode)
                {
                    // show everything
                    GraphList = true;
                    ShortcutsExplorer = true;
                    ShortcutsConnections = true;
                    ShortcutsSites = true;
                    ShortcutsData = true;
                    // In the raise case every panel flag is switched on and both indexes reset to
                    // LastAccessed, so flags the user had switched off are overwritten.
                    ShortcutsBarIndex = ShortcutsBarKey.LastAccessed;
                    MessagesStatus = true;
                    MessagesDiagnostic = true;
                    MessageLogIndex = MessageLogKey.LastAccessed;
                }
            }
        }

        #endregion

        #region DataLogger structures

        /// <summary>
        /// DLFTRW (transmited data from the 24-channel logger) data structure
        /// </summary>
        public struct StruDLFTRWInfo
        {
            /// <summary>
            /// These are plain value-type containers with public fields and no validation. Copying
            /// the struct copies the ArrayList reference, so all copies share one Loggers list.
            /// </summary>
            public string GraphTitle;
            /// <summary>
            /// ArrayList stores items as object, so readers must cast each entry, and struct
            /// entries are boxed when added. Changing a boxed entry needs unboxing, editing and
            /// storing it back.
            /// </summary>
            public ArrayList Loggers;

            /// <summary>
            /// DLFTRW logger from the 24-channel logger structure
            /// </summary>
            public struct StruDLFTRWLogger
            {
                /// <summary>
                /// The serial number is a 64-bit long; nothing here checks its range or uniqueness.
                /// </summary>
                public long SerialNumber;
                public string Description;
                public DateTime StartTime;
                public DateTime EndTime;
                public int Samples;
                public float SampleRate;
                /// <summary>
                /// Copying this struct shares the Channels list, just as with Loggers. Samples,
                /// SampleRate, StartTime and EndTime are independent fields, and nothing here keeps
                /// them consistent with each other.
                /// </summary>
                public ArrayList Channels;

                /// <summary>
                /// DLFTRW channel from a logger structure
                /// </summary>
                public struct StruDLFTRWChannels
                {
                    /// <summary>
                    /// Holds only a number and a description; nothing links a channel back to its
                    /// logger except the list that contains it.
                    /// </summary>
                    public int ChannelNumber;
                    public string ChannelDescription;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Abstraction class for extending C1FlexGrid functionality
    /// </summary>
    public class C1ExtendedFunctionality
    {
        #region Private member variables

        /// <summary>
        /// Created by the constructor and replaceable through StylesCollection. SetCellStyle and
        /// SetRangeStyle below read the singleton's collection instead of this field, so replacing
        /// it here affects only callers that read this instance's property.
        /// </summary>
        private C1ExtendedStylesCollection m_StylesCollection = null;

        #endregion

        #region Public construction

        /// <summary>
        /// Default constructor
        /// </summary>
        public C1ExtendedFunctionality()
        {
            // assign C1FlexGrid styles
            m_StylesCollection = new C1ExtendedStylesCollection();                              
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Styles collection
        /// </summary>
        public C1ExtendedStylesCollection StylesCollection
        {
            get
            {
                return m_StylesCollection;
            }
            set
            {
                m_StylesCollection = value;
            }
        }

        #endregion

        #region Public methods
        
        /// <summary>
        /// Every Set method below follows one pattern: perform one grid change, and on any
        /// exception report it through PromptErrorMsg, then return normally. Callers get no failure
        /// signal, so the grid may still hold its old size or data afterwards.
        /// </summary>
        public virtual void SetRowsCount(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid, int numberOfRows)
        {
            try
            {
                // The ref modifier means a caller can pass only an assignable variable. The method
                // uses it only to reach the grid and never reassigns it.
                fGrid.Rows.Count = numberOfRows;
            }
            catch (System.Exception Ex)
            {
                // Reflection supplies the names for the report, for example SetRowsCount in
                // C1ExtendedFunctionality. A subclass override that calls base still reports the
                // base method and type.
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex, 
                    System.Reflection.MethodBase.GetCurrentMethod().Name, 
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput, 
                    true, 
                    false);
            }
        }

        /// <summary>
        /// Same pattern as SetRowsCount, applied to the column count.
        /// </summary>
        public virtual void SetColsCount(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid, int numberOfCols)
        {
            try
            {
                fGrid.Cols.Count = numberOfCols;
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        /// <summary>
        /// Sets how many leading rows are fixed. A value the grid rejects is reported and swallowed
        /// like the others.
        /// </summary>
        public virtual void SetRowsFixed(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid, int numberOfRowsFixed)
        {
            try
            {
                fGrid.Rows.Fixed = numberOfRowsFixed;
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        /// <summary>
        /// Column counterpart of SetRowsFixed, with the same reporting.
        /// </summary>
        public virtual void SetColsFixed(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid, int numberOfColsFixed)
        {
            try
            {
                fGrid.Cols.Fixed = numberOfColsFixed;
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        public virtual void SetCellData(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid,
            int rowIndex, int colIndex, object cellData)
        {
            try
            {
                // Writes one cell through the grid indexer. Any exception the indexer raises, such
                // as for an index the grid rejects, ends up in PromptErrorMsg instead of reaching
                // the caller.
                fGrid[rowIndex, colIndex] = cellData;
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        public virtual void SetRangeData(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid,
            int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex,
            object cellData)
        {
            try
            {
                // The range runs from the start indexes to the end indexes, corners included. For
                // example, (1,1) to (3,2) spans three rows by two columns, six cells.
                C1.Win.C1FlexGrid.CellRange cellRange = fGrid.GetCellRange(rowStartIndex, colStartIndex, rowEndIndex, colEndIndex);
                // The single cellData value is passed to SetData together with the whole range
                // rather than cell by cell.
                fGrid.SetData(cellRange, cellData);
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        public virtual void SetCellStyle(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid,
            int rowIndex, int colIndex, CellStyleType argCellStyleType)
        {
            try
            {
                // The style is found by the enum member's name. For example,
                // CellStyleType.ConnectionDark looks up the "ConnectionDark" entry added by
                // SetConnectionStyles. The lookup goes to ConnectionStyles, not MainStyles, so the
                // Main* names added in SetMainStyles are not among the styles added there.
                fGrid.SetCellStyle(rowIndex, colIndex, 
                    Preferences.PrefsSingleton.C1Extended.StylesCollection.ConnectionStyles[argCellStyleType.ToString()]);
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }

        public virtual void SetRangeStyle(ref C1.Win.C1FlexGrid.C1FlexGrid fGrid, 
            int rowStartIndex, int colStartIndex, int rowEndIndex, int colEndIndex, 
            CellStyleType argCellStyleType)
        {
            try
            {
                C1.Win.C1FlexGrid.CellRange cellRange = fGrid.GetCellRange(rowStartIndex, colStartIndex, rowEndIndex, colEndIndex);
                // Assigning the range's Style applies one style to the whole range. Names resolve
                // the same way as in SetCellStyle.
                cellRange.Style = Preferences.PrefsSingleton.C1Extended.StylesCollection.ConnectionStyles[argCellStyleType.ToString()];
            }
            catch (System.Exception Ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(
                    Ex,
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                    OutputKey.ErrorOutput,
                    true,
                    false);
            }
        }
        
        #endregion

        #region Styles collection class

        /// <summary>
        /// Styles collection
        /// </summary>
        public class C1ExtendedStylesCollection
        {
            /// <summary>
            /// Built from a serialized style string of tab-separated Name{property:value;} entries
            /// that defines the built-in styles; the Normal font here is Arial 9pt.
            /// SetConnectionStyles later edits Normal and Highlight and adds the Connection*
            /// styles.
            /// </summary>
            private C1.Win.C1FlexGrid.CellStyleCollection m_ConnectionStyles = new CellStyleCollection("Normal{Font:Arial, 9pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
            /// <summary>
            /// Same built-in entries as the connection collection except the Normal font, Microsoft
            /// Sans Serif 8.25pt. SetMainStyles uses that font as the base for the bold fixed-title
            /// font.
            /// </summary>
            private C1.Win.C1FlexGrid.CellStyleCollection m_MainStyles = new CellStyleCollection("Normal{Font:Microsoft Sans Serif, 8.25pt;}\tFixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");

            #region Public construction

            /// <summary>
            /// Default constructor
            /// </summary>
            public C1ExtendedStylesCollection() : base()
            {
                // assing styles
                SetMainStyles();
                // Field initializers have built both collections before this body runs, so both
                // Set methods can read Normal and add styles. Each method has its own try, so a
                // failure in the main styles does not stop the connection styles.
                SetConnectionStyles();
            }

            #endregion

            #region Public properties

            /// <summary>
            /// Connection styles
            /// </summary>
            public C1.Win.C1FlexGrid.CellStyleCollection ConnectionStyles
            {
                get
                {
                    return m_ConnectionStyles;
                }
                set
                {
                    m_ConnectionStyles = value;
                }
            }

            /// <summary>
            /// Main styles
            /// </summary>
            public C1.Win.C1FlexGrid.CellStyleCollection MainStyles
            {
                get
                {
                    return m_MainStyles;
                }
                set
                {
                    m_MainStyles = value;
                }
            }

            #endregion

            #region Private methods
            
            /// <summary>
            /// Adds five named styles to MainStyles, each keyed by a CellStyleType member name. All
            /// of them sit in one try block, so an exception part way leaves the earlier styles
            /// added and the later ones missing, and it is only reported.
            /// </summary>
            private void SetMainStyles()
            {
                try
                {
                    // normal styles
                    CellStyle Kstl = MainStyles.Normal;

                    // main window cells
                    // for header titles
                    Kstl = MainStyles.Add(CellStyleType.MainHeader.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Flat;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.Control;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;

                    // normal styles
                    Kstl = MainStyles.Normal;

                    // for ellipsis input
                    Kstl = MainStyles.Add(CellStyleType.MainEllipsis.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Etched;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.Window;
                    Kstl.ForeColor = System.Drawing.SystemColors.WindowText;
                    // A ComboList of "..." makes the grid show an ellipsis button in the cell
                    // instead of a drop-down list.
                    Kstl.ComboList = "...";

                    // normal styles
                    Kstl = MainStyles.Normal;

                    // for checkbox input
                    Kstl = MainStyles.Add(CellStyleType.MainCheckable.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Etched;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.Window;
                    Kstl.ForeColor = System.Drawing.SystemColors.WindowText;
                    // The checkable style is set up the same way as the ellipsis style, ComboList
                    // included.
                    Kstl.ComboList = "...";

                    // empty area
                    Kstl = MainStyles.EmptyArea;

                    // for empty area
                    Kstl = MainStyles.Add(CellStyleType.MainEmptyArea.ToString());
                    // Only the background is set; every other property stays at whatever Add gives
                    // a new style.
                    Kstl.BackColor = System.Drawing.SystemColors.Control;

                    // normal styles
                    Kstl = MainStyles.Normal;

                    // for fixed cells (Fixed Titles)
                    Kstl = MainStyles.Add(CellStyleType.MainFixedTitles.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.Flat;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                    Kstl.WordWrap = false;
                    // The bold font is derived from MainStyles.Normal, so the serialized Normal
                    // entry yields Microsoft Sans Serif 8.25pt bold. Changing the Normal font in
                    // the style string changes this title font too.
                    Kstl.Font = new System.Drawing.Font(MainStyles.Normal.Font, (System.Drawing.FontStyle.Bold));
                    Kstl.BackColor = System.Drawing.SystemColors.Control;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;
                }
                catch (System.Exception Ex)
                {
                    // The error is reported with this method's name and C1ExtendedStylesCollection
                    // as the type, then swallowed, so construction still completes with whatever
                    // styles were added.
                    Preferences.PrefsSingleton.PromptErrorMsg(
                        Ex,
                        System.Reflection.MethodBase.GetCurrentMethod().Name,
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        OutputKey.ErrorOutput,
                        true,
                        false);
                }
            }

            /// <summary>
            /// Edits the built-in Normal and Highlight styles first, then adds four styles that
            /// differ only in background shade, from ControlDarkDark through ControlLightLight. One
            /// try covers all of it, so a failure leaves the later additions missing.
            /// </summary>
            private void SetConnectionStyles()
            {
                try
                {
                    // normal styles
                    ConnectionStyles.Normal.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    // Normal is edited in place, so the Arial 9pt font from the style string stays
                    // while the border and alignment change.
                    ConnectionStyles.Normal.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;

                    // for pressing the button
                    ConnectionStyles.Highlight.BackColor = System.Drawing.SystemColors.ControlDarkDark;
                    // Highlight gets the same ControlDarkDark background as the ConnectionDarkDark
                    // style added below, replacing the highlight colors from the style string.
                    ConnectionStyles.Highlight.ForeColor = System.Drawing.SystemColors.ControlText;

                    // normal styles
                    CellStyle Kstl = ConnectionStyles.Normal;

                    // dark dark for button status border
                    Kstl = ConnectionStyles.Add(CellStyleType.ConnectionDarkDark.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.ControlDarkDark;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;

                    // normal styles
                    Kstl = ConnectionStyles.Normal;

                    // dark for button status foreground
                    Kstl = ConnectionStyles.Add(CellStyleType.ConnectionDark.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.ControlDark;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;

                    // normal styles
                    Kstl = ConnectionStyles.Normal;

                    // light for button status background
                    Kstl = ConnectionStyles.Add(CellStyleType.ConnectionLight.ToString());
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.ControlLight;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;

                    // normal styles
                    Kstl = ConnectionStyles.Normal;

                    // light light for single-click event
                    Kstl = ConnectionStyles.Add(CellStyleType.ConnectionLightLight.ToString());
                    // The four Connection* styles share every setting except BackColor. Changing a
                    // shared property means editing all four blocks.
                    Kstl.DataType = typeof(System.String);
                    Kstl.Border.Style = C1.Win.C1FlexGrid.BorderStyleEnum.None;
                    Kstl.TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                    Kstl.WordWrap = false;
                    Kstl.BackColor = System.Drawing.SystemColors.ControlLightLight;
                    Kstl.ForeColor = System.Drawing.SystemColors.ControlText;
                }
                catch (System.Exception Ex)
                {
                    Preferences.PrefsSingleton.PromptErrorMsg(
                        Ex,
                        System.Reflection.MethodBase.GetCurrentMethod().Name,
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        OutputKey.ErrorOutput,
                        true,
                        false);
                }
            }

            #endregion
        }

        #endregion
    }

    /// <summary>
    /// Utility class for extending basic IO functionality
    /// </summary>
    public class ExtendedIOFunctionality
    {
        #region Public construction

        /// <summary>
        /// Default constructor
        /// </summary>
        public ExtendedIOFunctionality() : base()
        {
            // empty default constructor
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Checks to see if the file exists
        /// </summary>
        /// <param name="argFilename">File to be checked</param>
        /// <returns>True if the file exists</returns>
        public static bool GetIsExists(string argFilename)
        {
            // init
            bool retValue = false;

            // check if exists
            try
            {
                // FileInfo throws for a null, empty or malformed path, and the catch turns each of
                // those into false.
                FileInfo file = new FileInfo(argFilename);
                // A directory path also yields false, since Exists is true only for files.
                retValue = file.Exists;
                return retValue;
            }
            catch (Exception)
            {
                // retValue is still false here because the exception came before it was assigned.
                return retValue;
            }
        }

        /// <summary>
        /// Checks to see if the file can be opened for exclusive writing
        /// </summary>
        /// <param name="argFilename">File to be checked</param>
        /// <returns>True if the file could be opened for exclusive writing</returns>
        public static bool GetIsOpenWrite(string argFilename)
        {
            // init
            bool retValue = false;

            // check if open
            try
            {
                // attempting to open the stream 
                using (FileStream file = new FileStream(argFilename, FileMode.Open, FileAccess.Write, FileShare.None))
                {
                    // if we succeed we return true 
                    retValue = file.CanWrite;
                }

                // FileMode.Open fails for a missing file, and FileShare.None fails while any other
                // handle is open; both land in the catch as false. The stream is disposed before
                // this return, so no lock is kept and the answer describes only the moment of the
                // check.
                return retValue;
            }
            catch (Exception)
            {
                // if we don't succeed we return false 
                return retValue;
            }
        }

        #endregion
    }

    /// <summary>
    /// Collection of forms
    /// </summary>
    public class FormsCollection : System.Collections.CollectionBase
    {
        public bool IsMainHidden = false;

        #region Public methods

        public FormsCollection()
        {
            // empty default constructor
        }

        /// <summary>
        /// Adds form to the collection
        /// </summary>
        /// <param name="FormObject">Form to be added</param>
        /// <returns>Form added</returns>
        public Form Add(Form FormObject)
        {
            // CollectionBase rejects null with ArgumentNullException, and duplicates are allowed.
            // The same form is returned so callers can add it and use it in one expression.
            base.List.Add(FormObject);
            return FormObject;
        }

        /// <summary>
        /// Removes form from the collection
        /// </summary>
        /// <param name="FormObject">Form to be removed</param>
        public void Remove(Form FormObject)
        {
            // CollectionBase throws ArgumentException when the form is not in the list. With
            // duplicates, only the first occurrence is removed.
            base.List.Remove(FormObject);
        }

        #endregion
    }
}

/*
 * Takes precode XML text and finds its first PrecodeDocument element. When that element marks a
 * firmware update sent from the SRX logger to the IC102 connection, it runs an SRXFirmwareUpdater
 * to the end. The text comes from a constructor or from LoadPrecodeXML. RunPrecodeXML parses it on
 * demand and reads the element's attributes into the fields through PrecodeDocumentParser. It then
 * runs the update on a background thread while the calling thread polls and keeps the Windows
 * Forms message queue moving. Failures are reported through the preferences error prompt, not
 * thrown.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRDrivers;

/// <summary>
/// Reader IC102 Connection class
/// </summary>
namespace ACR.IC102Connection
{
    internal class XMLPrecoder
    {
        #region Fields

        /// <summary>
        /// This is held as the base type but cast back to IC102Connection when the updater is
        /// built; both constructors accept only an IC102Connection, so that cast holds.
        /// </summary>
        private BaseConnection BConnection = null;

        private readonly string m_PrecodeDocumentTitle = "PrecodeDocument";
        /// <summary>
        /// The attribute names are const rather than readonly because the parser's switch uses them
        /// as case labels, which must be compile-time constants.
        /// </summary>
        private const string m_PrecodeExtraInfoTitle = "ExtraInfo";
        private readonly string m_PrecodeIC102ConnectionTitle = "IC102Connection";
        private const string m_PrecodeIdentifierTitle = "Identifier";
        private const string m_PrecodeOriginatorTitle = "Originator";
        private const string m_PrecodeReceiverTitle = "Receiver";
        private const string m_PrecodeSenderTitle = "Sender";
        private readonly string m_PrecodeSRXLoggerTitle = "SRXLogger";
        private readonly string m_PrecodeUpdateFirmwareTitle = "UpdateFirmware";

        /// <summary>
        /// PrecodeDocumentParser fills these fields. They stay empty strings when the element or an
        /// attribute is absent, so the match in RunPrecodeXML then fails.
        /// </summary>
        private string m_PrecodeExtraInfo = "";
        private string m_PrecodeIdentifier = "";
        private string m_PrecodeOriginator = "";
        private string m_PrecodeReceiver = "";
        private string m_PrecodeSender = "";
        private string m_PrecodeText = "";
        private XmlDocument m_PrecodeXML = null;

        #endregion Fields

        #region Constructors

        internal XMLPrecoder(IC102Connection argIC102Connection)
        {
            BConnection = argIC102Connection;
        }
        internal XMLPrecoder(IC102Connection argIC102Connection, string argPrecodeText)
        {
            BConnection = argIC102Connection;
            m_PrecodeText = argPrecodeText;
        }

        #endregion Constructors

        internal void LoadPrecodeXML()
        {
            try
            {
                m_PrecodeXML = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities while
                // it loads.
                m_PrecodeXML.XmlResolver = null;
                // The document is created before LoadXml, so malformed text leaves m_PrecodeXML as
                // an empty document with no FirstChild; the parser then throws on the null node
                // and reports it, and RunPrecodeXML returns false.
                m_PrecodeXML.LoadXml(m_PrecodeText);
            }
            catch (Exception ex)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(ex, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true, false);
            }
        }

        /// <summary>
        /// Replaces the stored text and reparses it, so a document loaded earlier is discarded.
        /// </summary>
        internal void LoadPrecodeXML(string argPrecodeText)
        {
            m_PrecodeText = argPrecodeText;
            this.LoadPrecodeXML();
        }

        /// <summary>
        /// Returns true only when the three identifying attributes match and the updater then
        /// reports the firmware loaded; every other path, including a caught exception, returns
        /// false.
        /// </summary>
        internal bool RunPrecodeXML()
        {
            bool rtnBool = false;

            bool IsFound = false;
            TimeSpan processTimer;
            DateTime stopTimer;
            SRXFirmwareUpdater Updater;
            Thread oThready;

            try
            {
                IsFound = false;
                if (m_PrecodeText != null && m_PrecodeText.Length > 0)
                {
                    // Parsing is lazy, so text given to the second constructor is only loaded
                    // here, on the first run.
                    if (m_PrecodeXML == null) { LoadPrecodeXML(); }
                    PrecodeDocumentParser(m_PrecodeXML.FirstChild, ref IsFound);
                    if (IsFound)
                    {
                        if (m_PrecodeIdentifier == m_PrecodeUpdateFirmwareTitle && m_PrecodeOriginator == m_PrecodeSRXLoggerTitle && m_PrecodeReceiver == m_PrecodeIC102ConnectionTitle)
                        {
                            // The start time is taken before the updater is built, so the process
                            // timeout also counts the setup time.
                            stopTimer = DateTime.UtcNow;

                            Updater = new SRXFirmwareUpdater((IC102Connection)BConnection, m_PrecodeXML);
                            if (Updater.SetUpdateSRXFirmware())
                            {
                                // Each sleep blocks the calling thread, and the DoEvents after it
                                // lets the Windows Forms message queue run, so a UI caller keeps
                                // repainting while it waits.
                                Thread.Sleep(200);
                                Application.DoEvents();

                                oThready = new Thread(Updater.UpdateSRXFirmware);
                                // As a background thread it does not keep the process alive if the
                                // application exits while the update is still running.
                                oThready.IsBackground = true;
                                oThready.Start();

                                // Thread.Sleep takes milliseconds, while the loop below compares
                                // UpdaterProcessTimeout against elapsed seconds.
                                Thread.Sleep(Updater.UpdaterSendTimeout);
                                Application.DoEvents();

                                processTimer = DateTime.UtcNow.Subtract(stopTimer);
                                // TotalSeconds is the whole elapsed time, not the seconds
                                // component (0 to 59), so a run of 75 seconds reads as 75 here;
                                // the timeout check relies on that value.
                                while (processTimer.TotalSeconds < Updater.UpdaterProcessTimeout && Updater.UpdaterIsUpdating == true)
                                {
                                    // Polling ends at the timeout or when the updater clears
                                    // UpdaterIsUpdating, whichever comes first. For example, a
                                    // 60-second timeout with a 500 ms send timeout gives at most
                                    // about 120 progress displays.
                                    Updater.ShowProgress();

                                    Thread.Sleep(Updater.UpdaterSendTimeout);
                                    Application.DoEvents();

                                    processTimer = DateTime.UtcNow.Subtract(stopTimer);
                                }

                                // The result is whatever the updater holds at this moment, even
                                // when the timeout ended the wait while it was still updating.
                                rtnBool = Updater.UpdaterIsFirmwareLoaded;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true, false);
            }

            return rtnBool;
        }

        #region Nested Parser Helpers

        /// <summary>
        /// Searches depth-first for the first PrecodeDocument element. isFound is shared by
        /// reference across the recursion, so once it is set every later call returns at once,
        /// including those for the remaining siblings in an outer loop.
        /// </summary>
        private void PrecodeDocumentParser(XmlNode searchNode, ref bool isFound)
        {
            try
            {
                if (!isFound)
                {
                    if (searchNode.NodeType == XmlNodeType.Element)
                    {
                        if (searchNode.Name == m_PrecodeDocumentTitle)
                        {
                            isFound = true;
                            // Only the five known attribute names are stored and other attributes
                            // are ignored; the matched element's children are not searched.
                            for (int j = 0; j < searchNode.Attributes.Count; j++)
                            {
                                    switch (searchNode.Attributes[j].Name)
                                    {
                                        case m_PrecodeIdentifierTitle:
                                            {
                                                m_PrecodeIdentifier = searchNode.Attributes[j].Value;
                                                break;
                                            }
                                        case m_PrecodeOriginatorTitle:
                                            {
                                                m_PrecodeOriginator = searchNode.Attributes[j].Value;
                                                break;
                                            }
                                        case m_PrecodeSenderTitle:
                                            {
                                                m_PrecodeSender = searchNode.Attributes[j].Value;
                                                break;
                                            }
                                        case m_PrecodeReceiverTitle:
                                            {
                                                m_PrecodeReceiver = searchNode.Attributes[j].Value;
                                                break;
                                            }
                                        case m_PrecodeExtraInfoTitle:
                                            {
                                                m_PrecodeExtraInfo = searchNode.Attributes[j].Value;
                                                break;
                                            }
                                    }
                            }
                        }
                        else if (searchNode.HasChildNodes)
                        {
                            // An element with any other name is descended into in child order, so
                            // the first matching element in document order wins.
                            for (int i = 0; i < searchNode.ChildNodes.Count; i++)
                            {
                                PrecodeDocumentParser(searchNode.ChildNodes[i], ref isFound);
                            }
                        }
                    }
                    else if (searchNode.NodeType == XmlNodeType.XmlDeclaration && (searchNode.NextSibling != null))
                    {
                        // An XML declaration is skipped by moving to its sibling: for a
                        // declaration followed by a root whose child is PrecodeDocument, the
                        // search goes declaration, then root, then the match. A first child of
                        // another non-element kind, such as a comment, ends the search with
                        // nothing found.
                        PrecodeDocumentParser(searchNode.NextSibling, ref isFound);
                    }
                }
            }
            catch (Exception exc)
            {
                Preferences.PrefsSingleton.PromptErrorMsg(exc, MethodBase.GetCurrentMethod().Name, MethodBase.GetCurrentMethod().DeclaringType.Name, OutputKey.Console, true, false);
            }
        }
        #endregion Nested Parser Helpers
    }
}

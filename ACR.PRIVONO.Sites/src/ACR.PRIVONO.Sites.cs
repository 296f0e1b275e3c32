/*
 * Provides comparers for sorting string arrays by one element, logger entries by name and port
 * names by their trailing number, plus a typed list of SiteConnection objects. Each comparer casts
 * its arguments, so it must only be given the element type it expects. The list forwards its work
 * to the List inherited from CollectionBase.
 */
using System;
using System.Data;
using System.Collections;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Globalization;
using C1.Win.C1FlexGrid;
// local
using ACR.PRIVONO.TRPublic;


namespace ACR.PRIVONO.Sites{
    #region CompareListStrings class

       /// <summary>
       /// Orders string arrays by the string at ElementIndex, using culture-sensitive
       /// String.CompareTo.
       /// </summary>
       public class CompareListStrings : IComparer
    {
        /// <summary>
        /// Static, so every instance shares one index: constructing any CompareListStrings resets
        /// the index that all others use.
        /// </summary>
        private static int ElementIndex;

        public CompareListStrings()
        {
            ElementIndex = 0;          
        }
        public CompareListStrings(int index)
        {
            ElementIndex = index;
        }

        public int Compare(Object x, Object y)  
        {
          return ((string)((string[])x).GetValue(ElementIndex)).CompareTo((string)((string[])y).GetValue(ElementIndex));  
        }
    }
    #endregion

    #region CompareLoggerEntryInfo class

    /// <summary>
    /// Orders LoggerEntryInfo objects by LoggerName alone.
    /// </summary>
    public class CompareLoggerEntryInfo : IComparer
    {
        public int Compare(Object x, Object y)  
        {
          return ((LoggerEntryInfo)x).LoggerName.CompareTo(((LoggerEntryInfo)y).LoggerName);  
        }
    }
    #endregion

    #region CompareSystemPorts class

    /// <summary>
    /// Sorts port names by their trailing number when both have one, so "COM9" comes before
    /// "COM10", which plain string order would reverse.
    /// </summary>
    public class CompareSystemPorts : IComparer
    {
        public int Compare(Object x, Object y)
        {
            Boolean FirstIsSystemPort = false;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            Boolean retVal;
            int[] iSysPortNo = new int[2];
            string[] sSysPortName = new string[] { "", "" };
            string[] sSysPortNo = new string[] {"", ""};
            int iLoop, j;

           // Copy of the current culture's number format, used both to test each character and to
           // parse the digit run.
           numberFormatInfo = (NumberFormatInfo)(CultureInfo.CurrentCulture.NumberFormat.Clone());
           for (iLoop = 0; iLoop < iSysPortNo.Length; iLoop++) // get trailing digits from X and Y objects
           {
              if (iLoop == 0 && (string)x != null)
                 sSysPortName[iLoop] = (string)x; 
              else if (iLoop != 0 && (string)y != null)
                 sSysPortName[iLoop] = (string)y;

              if (sSysPortName[iLoop] != null && sSysPortName[iLoop].Length > 0)
              {
                 // Walks backward from the last character, prepending each one, and stops at the
                 // first one IsInt32ByIndex rejects; "COM12" yields "12", while "LPT" yields
                 // nothing and keeps 0.
                 for (j = sSysPortName[iLoop].Length - 1; j >= 0; j--)
                 {
                     retVal = false;
                     RegistryUtility.IsInt32ByIndex(sSysPortName[iLoop], j, ref retVal, numberFormatInfo); 
                     if (!retVal) break;
                     sSysPortNo[iLoop] = sSysPortName[iLoop].Substring(j, 1) + sSysPortNo[iLoop];
                 } 
              }
              
              if (sSysPortNo[iLoop] != null && sSysPortNo[iLoop].Length > 0)
                 iSysPortNo[iLoop] = Int32.Parse(sSysPortNo[iLoop], numberFormatInfo); // plucked sys #
              // The flag ends true only if both numbers are above zero; "COM3" against "LPT" falls
              // back to string order.
              if (iLoop == 0 && iSysPortNo[iLoop] > 0)
                 FirstIsSystemPort = true;
              else if (FirstIsSystemPort && iSysPortNo[iLoop] <= 0)
                 FirstIsSystemPort = false;
           }
           // The numeric compare ignores the prefixes, so "LPT1" sorts before "COM3".
           if (FirstIsSystemPort)
                return iSysPortNo[0].CompareTo(iSysPortNo[1]);
           else return ((string)x).CompareTo((string)y);
        }
    }
    #endregion



    #region SiteConnection class

    public class SiteConnection
    {
    }
    #endregion


    #region SiteConnectionList class
    /// <summary>
    /// Each member forwards to the inherited List, and the indexer casts the stored object back to
    /// SiteConnection.
    /// </summary>
    public class SiteConnectionList : CollectionBase
    {
        public SiteConnection this[int index]
        {
            get { return (SiteConnection)List[index]; }
            set { List[index] = value; }
        }

        public int Add(SiteConnection connection)
        {
            return List.Add(connection);
        }

        public void Insert(int index, SiteConnection connection)
        {
            List.Insert(index, connection);
        }

        public void Remove(SiteConnection connection)
        {
            List.Remove(connection);
        }

        public bool Contains(SiteConnection connection)
        {
            return List.Contains(connection);
        }

        public int IndexOf(SiteConnection connection)
        {
            return List.IndexOf(connection);
        }
    }
    #endregion

}

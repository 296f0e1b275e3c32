/*
 * Two strongly typed lists, built on CollectionBase, hold connection objects and connection ID
 * records, where each record is a name plus an availability flag. Every list method forwards to
 * the base class's inner List, so its indexing, ordering and equality rules apply unchanged.
 */
using System;
using System.Windows.Forms;
using System.Xml.Xsl;
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.PRIVONO.TRDrivers
{
    public class BaseConnectionList : System.Collections.CollectionBase
    {
        /// <summary>
        /// indexer
        /// </summary>
        public BaseConnection this[int index]
        {
            // Casts the stored object back to BaseConnection; an index outside 0 to Count-1 makes
            // the inner list throw ArgumentOutOfRangeException.
            get { return ((BaseConnection)List[index]); }
            set { List[index] = value; }
        }

        public int Add(BaseConnection connection)
        {
            // Returns the position the connection was appended at, for example 0 for the first Add
            // on an empty list. Duplicates are kept, and CollectionBase rejects null with
            // ArgumentNullException.
            return (List.Add(connection));
        }

        public void Insert(int index, BaseConnection connection)
        {
            List.Insert(index, connection);
        }

        public void Remove(BaseConnection connection)
        {
            // Removes only the first entry that matches by Equals, and CollectionBase throws
            // ArgumentException when there is no such entry.
            List.Remove(connection);
        }

        public bool Contains(BaseConnection connection)
        {
            return (List.Contains(connection));
        }

        public int IndexOf(BaseConnection connection)
        {
            // Returns -1 when the connection is not in the list.
            return (List.IndexOf(connection));
        }
    }

    /// <summary>
    /// connection ID information
    /// </summary>
    public class BaseConnectionIDInfo
    {
        /// <summary>
        /// connection name
        /// </summary>
        protected string m_ConnectionName = string.Empty;

        /// <summary>
        /// indicate whether the connection is available
        /// </summary>
        protected bool m_IsAvailable = true;

        public BaseConnectionIDInfo() { }

        public virtual string ConnectionName
        {
            get { return m_ConnectionName; }
            set { m_ConnectionName = value; }
        }

        /// <summary>
        /// Starts as true and stays true until a caller sets it to false.
        /// </summary>
        public virtual bool IsAvailable
        {
            get { return m_IsAvailable; }
            set { m_IsAvailable = value; }
        }
    }

    /// <summary>
    /// connection ID info list
    /// </summary>
    public class BaseConnectionIDInfoList : System.Collections.CollectionBase
    {
        /// <summary>
        /// indexer
        /// </summary>
        public BaseConnectionIDInfo this[int index]
        {
            get { return ((BaseConnectionIDInfo)List[index]); }
            set { List[index] = value; }
        }

        public int Add(BaseConnectionIDInfo connectionIDInfo)
        {
            // Works the same way as the connection list's Add and returns the new entry's index.
            return (List.Add(connectionIDInfo));
        }

        public void Insert(int index, BaseConnectionIDInfo connectionIDInfo)
        {
            List.Insert(index, connectionIDInfo);
        }

        public void Remove(BaseConnectionIDInfo connectionIDInfo)
        {
            List.Remove(connectionIDInfo);
        }

        public bool Contains(BaseConnectionIDInfo connectionIDInfo)
        {
            return (List.Contains(connectionIDInfo));
        }

        public int IndexOf(BaseConnectionIDInfo connectionIDInfo)
        {
            return (List.IndexOf(connectionIDInfo));
        }
    }
}

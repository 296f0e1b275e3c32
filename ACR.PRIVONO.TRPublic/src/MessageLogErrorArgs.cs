/*
 * Event data for a logged error: the Exception, a header in plain and "Resourced" forms, an
 * OutputKey priority, and two flags, IsDetailed and IsBoxed. The fields are public, and the empty
 * constructor leaves them null or false.
 */
using System;

namespace ACR.PRIVONO.TRPublic
{
    public class MessageLogErrorArgs : EventArgs
    {
        public Exception ErrorException;
        public string ErrorMessageHeader;
        public string ErrorMessageHeaderResourced;
        public OutputKey MessagePriority;
        public bool IsDetailed;
        public bool IsBoxed;

        public MessageLogErrorArgs()
        { }

        /// <summary>
        /// Argument order differs from field order: the priority comes before the two flags, and
        /// argIsDetailed comes before boxed.
        /// </summary>
        public MessageLogErrorArgs(Exception ex, string msgHeader, string msgHeaderResourced, OutputKey priority, bool argIsDetailed, bool boxed)
        {
            this.ErrorException = ex;
            this.ErrorMessageHeader = msgHeader;
            this.ErrorMessageHeaderResourced = msgHeaderResourced;
            this.MessagePriority = priority;
            this.IsDetailed = argIsDetailed;
            this.IsBoxed = boxed;
        }
    }
}

/*
 * Error event data like MessageLogErrorArgs, but without IsDetailed and with an int priority
 * instead of OutputKey. The fields are public, and the parameterless constructor leaves them at
 * their defaults.
 */
using System;

namespace ACR.PRIVONO.TRPublic
{
    public class OutputErrorMsgArgs : EventArgs
    {
        public Exception ErrorException;
        public string ErrorMessageHeader;
        public string ErrorMessageHeaderResourced;
        /// <summary>
        /// Unlike the OutputKey priority in the log argument classes, this is a plain int, so any
        /// value is accepted.
        /// </summary>
        public int MessagePriority;
        public bool IsBoxed;

        public OutputErrorMsgArgs() { }

        public OutputErrorMsgArgs(Exception ex, string msgHeader, string msgHeaderResourced, int priority, bool boxed)
        {
            this.ErrorException = ex;
            this.ErrorMessageHeader = msgHeader;
            this.ErrorMessageHeaderResourced = msgHeaderResourced;
            this.MessagePriority = priority;
            this.IsBoxed = boxed;
        }
    }
}

/*
 * Message event data like MessageLogArgs, with a header and body each in plain and "Resourced"
 * forms, but with an int priority instead of OutputKey. The fields stay at their defaults when the
 * empty constructor is used.
 */
using System;

namespace ACR.PRIVONO.TRPublic
{
    public class OutputMsgArgs : EventArgs
    {
        public string MessageHeader;
        public string MessageHeaderResourced;
        public string Message;
        public string MessageResourced;
        public int MessagePriority;

        public OutputMsgArgs() { }

        public OutputMsgArgs(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, int priority)
        {
            this.MessageHeader = msgHeader;
            this.MessageHeaderResourced = msgHeaderResourced;
            this.Message = msg;
            this.MessageResourced = msgResourced;
            this.MessagePriority = priority;
        }
    }
}

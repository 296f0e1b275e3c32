/*
 * Event data for a logged message: a header and a body, each in a plain and a "Resourced" form,
 * plus an OutputKey priority. The fields are public and mutable, and the empty constructor leaves
 * the strings null.
 */
using System;

namespace ACR.PRIVONO.TRPublic
{
    public class MessageLogArgs : EventArgs
    {
        public string MessageHeader;
        public string MessageHeaderResourced;
        public string Message;
        public string MessageResourced;
        public OutputKey MessagePriority;

        public MessageLogArgs()
        { }
        
        /// <summary>
        /// Each argument is copied into the field of the matching role, in declaration order.
        /// </summary>
        public MessageLogArgs(string msgHeader, string msgHeaderResourced, string msg, string msgResourced, OutputKey priority)
        {
            this.MessageHeader = msgHeader;
            this.MessageHeaderResourced = msgHeaderResourced;
            this.Message = msg;
            this.MessageResourced = msgResourced;
            this.MessagePriority = priority;
        }
    }
}

/*
 * Holds the settings of one compound-line source as plain properties with no checks: a source
 * number, a LineSourceTypeKey, a constant value, and a source logger and channel. A new instance
 * has type ConstantValue and -1 in every numeric property.
 */
using ACR.PRIVONO.TRPublic;
namespace ACR.PRIVONO.TRFileFrames
{
    public class CCompoundLineInfo
    {
        private int sourceNumber = -1;
        public int SourceNumber
        {
            get { return sourceNumber; }
            set { sourceNumber = value; }
        }

        private LineSourceTypeKey sourceType = LineSourceTypeKey.ConstantValue;
        public LineSourceTypeKey SourceType
        {
            get { return sourceType; }
            set { sourceType = value; }
        }

        private double constValue = -1;
        public double ConstValue
        {
            get { return constValue; }
            set { constValue = value; }
        }

        private int sourceLogger = -1;
        public int SourceLogger
        {
            get { return sourceLogger; }
            set { sourceLogger = value; }
        }

        private int sourceChannel = -1;
        public int SourceChannel
        {
            get { return sourceChannel; }
            set { sourceChannel = value; }
        }
   }
}

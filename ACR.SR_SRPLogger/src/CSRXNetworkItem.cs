/*
 * Holds one network item's serial number and product ID as public strings, which the constructor
 * sets to fixed defaults.
 */
using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;

namespace ACR.SR_SRPLogger
{
    class CSRXNetworkItem
    {
        #region field
        public string SerialNumber;
        public string ProductID;
        #endregion

        #region function
        public CSRXNetworkItem()
        {
            SerialNumber = "1234";
            ProductID = "SRX";
        }
        #endregion
    }
}

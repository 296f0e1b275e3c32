/*
 * Hands backup data blocks to the logger in position order. The method polls the logger's shared
 * position every 10 ms until it reaches this block's start, raises the block, and then moves the
 * shared position to this block's end. The logger's cancel flag ends the wait without raising
 * anything.
 */
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using ACR.PRIVONO.TRPublic;
using ACR.PRIVONO.TRFileFrames;
using System.Threading;


namespace ACR.SR_SRPLogger
{
    class CSRXBlockProcess
    {
        #region field
        public SR_SRPLogger m_Logger = null;

        public LoggerBackingUpArgs m_eventarg;
        public int TotalBlocks = 0;
        public int CurrentBlock = 0;
        #endregion

        #region function
        public void SendDataBlockForProcessing()
        {
            // For example, Position 512 with 256 bytes of data waits until the shared position
            // reaches 256.
            while (m_Logger.m_BackupBlockProcessPositionSRX <
                (m_eventarg.Position - m_eventarg.data.Length))
            {
                Thread.Sleep(10);
                if (m_Logger.m_CancelBackupDataSRX)
                    return;
            }
            new LoggerStatusUpdatedArgs();
            m_Logger.BackupBlockRiser(m_eventarg);
            m_Logger.m_BackupBlockProcessPositionSRX = m_eventarg.Position;
        }
        #endregion
    }
}

/*
 * Builds a Windows Forms connection display that holds the given base connection and shows a cadet
 * blue background.
 */
using System.Drawing;
using System.Windows.Forms;
using ACR.PRIVONO.TRDrivers; 
namespace ACR.SerialConnection
{
    public class SerialConnectionDisplay : BaseConnectionDisplay
    {
        public SerialConnectionDisplay()
        {
            InitializeComponent();
        }
        public SerialConnectionDisplay(BaseConnection argBConnection ) : this()
        {
            InitializeComponent();
            // Stores the connection in the field inherited from BaseConnectionDisplay.
            m_BConnection = argBConnection;
            this.BackColor = Color.CadetBlue;
        }

        private void InitializeComponent()
        {
        }
    }
}

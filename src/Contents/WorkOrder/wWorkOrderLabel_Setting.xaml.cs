using System.IO.Ports;
using System.Text;
using System.Windows;

using DevExpress.Xpf.Core;

using SOLMERIO.Entities;
using SOLMERIO.LIB;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// wWorkOrderLabel_Setting.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wWorkOrderLabel_Setting : DXWindow
    {
        private SerialPort Serial = new SerialPort();
        private string port = string.Empty;

        public wWorkOrderLabel_Setting()
        {
            InitializeComponent();

            
            this.Loaded += wWorkOrderLabel_Setting_Loaded;
        }
        /// <summary>
        /// A saved port is shown first; the loop then lists every port on the machine, leaving port
        /// set to the last one found.
        /// </summary>
        private void wWorkOrderLabel_Setting_Loaded(object sender, RoutedEventArgs e)
        {
            StringBuilder sbData = new StringBuilder(255);
            Env.GetEnv("PRINT_SETTING", "PORT", sbData);
            if (sbData.ToString() != "")
            {
                port = sbData.ToString();
                cb_COM.Text = port;
            }
            string[] portNames = SerialPort.GetPortNames();
            foreach (string item in portNames)
            {
                port = item;
                cb_COM.Items.Add(item);
            }

        }
        /// <summary>
        /// Typed or chosen text takes priority; with an empty box the saved port or the last
        /// detected port is stored.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(cb_COM.Text))
                port = cb_COM.Text;
            Env.SetEnv("PRINT_SETTING", "PORT", port);
            DXMessageBox.Show(port + "포트 설정이 되었습니다 .", "알림", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Sends only CLS and PRINT with no layout, so the printer feeds labels without drawing
        /// content; this checks the port connection, not the label design.
        /// </summary>
        private void TestSend_Click(object sender, RoutedEventArgs e)
        {
            string command = "CLS";
            command = command + "\r\n" + "CLS";  // 현재 출력버퍼에 있는 데이터를 전부 지웁니다.
            command = command + "\r\n" + "PRINT 1"; // 인쇄시킵니다.
            command = command + "\r\n" + "PRINT 1"; // 인쇄시킵니다.
                                            // Labelmanager에서 1*5로 입력하면  PRINT 1,5 5매가 출력됩니다.
            if (!string.IsNullOrEmpty(cb_COM.Text))
                port = cb_COM.Text;
            Serial.PortName = port;
            // No check for an open port and no exception handling, so a missing or busy port
            // throws straight to the caller; a failed write still closes the port.
            Serial.Open();
            try { Serial.Write(command); }
            finally { Serial.Close(); }
        }
    }
}

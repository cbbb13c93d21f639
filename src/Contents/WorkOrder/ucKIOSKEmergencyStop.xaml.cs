using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SOLMERIO.Entities;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using System.Windows.Media.Animation;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// ucKIOSKEmergencyStop.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucKIOSKEmergencyStop : UserControl
    {
       
        public ucKIOSKEmergencyStop()
        {
            InitializeComponent();
            var item = new XPCIOT();
            item.IOT_Type = "SPC";
            // The device query runs inside the constructor, so the panel is built only after this
            // call returns: one entry per SPC device.
            var list = LIB.XProc.GetProc<XPCIOT>(eSP.XPCIOT_GET, item);
            if (list != null)
                foreach (XPCIOT iot in list)
                    _sp.Children.Add(new Label() { Content = iot.IOT_Name, FontSize = 20, Margin = new Thickness(10) });
        }
        private void btnClose_Click(object sender, MouseButtonEventArgs e)
        {
            // Only a Yes answer closes the window; choosing No keeps the panel open.
            if (DXMessageBox.Show("창을 닫으시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // This assumes the control sits inside a Window, because GetWindow returns null
                // when it is not hosted in one.
                Window.GetWindow(this).Close();
            }
        }
    }
}

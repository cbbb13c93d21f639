/*
 * Acts as an amber button whose release shows a notice instead of raising an event; this part of
 * the class declares no Click, so callers have nothing to subscribe to. The Border handlers
 * repaint thisButton for hover, press, release and leave.
 */
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_ExportToReport.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_ExportToReport : UserControl
    {
        public XButton_ExportToReport()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Runs on every left-button release over the control, showing the notice in a box with
            // only an OK button and an exclamation icon.
            DXMessageBox.Show("현재 기능 준비중입니다.", "알림", System.Windows.MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(229, 168, 20));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hover colour (229,168,20) minus 20 per channel; blue reaches exactly 0.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(209, 148, 0));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(229, 168, 20));
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(249, 188, 40));
        }
    }
}

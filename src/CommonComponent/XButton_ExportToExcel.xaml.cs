/*
 * Acts as a green button that forwards each left-button release on the control to Click
 * subscribers and shades thisButton through the Border hover, press, release and leave handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_ExportToExcel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_ExportToExcel : UserControl
    {
        public event EventHandler Click;
        public XButton_ExportToExcel()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only raises Click when a handler is attached, so a button nobody listens to does
            // nothing on release.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(10, 100, 50));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hover colour (10,100,50) minus 20 per channel, except red, which would be -10 and is
            // given as 0.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(0, 80, 30));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(10, 100, 50));
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover colour plus 20 per channel.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(30, 120, 70));
        }
    }
}

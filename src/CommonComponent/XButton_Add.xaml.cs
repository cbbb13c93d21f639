/*
 * Acts as a blue button: each left-button release on the control is passed on to Click
 * subscribers, while the Border handlers repaint thisButton as the mouse enters, presses, releases
 * and leaves. Pressing darkens the hover colour by 20 per channel, e.g. (68,186,220) to
 * (48,146,200), and leaving lightens it by 20 to (88,206,240).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_Add.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_Add : UserControl
    {
        public event EventHandler Click;
        public XButton_Add()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Guards against an empty subscriber list, as invoking a null delegate throws; sender
            // here is the control itself, since the handler is attached to its own event.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(68, 186, 220));  // 연한 파란색
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(48, 146, 200));  // 연한 파란색에서 살짝 진한 파란색
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(68, 186, 220));  // 연한 파란색
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(88, 206, 240));  // 하늘색
        }
    }
}

/*
 * Acts as a grey button: a left-button release on the control is handed to Click subscribers, and
 * the Border handlers recolour thisButton for hover, press, release and leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_Reset.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_Reset : UserControl
    {
        public event EventHandler Click;
        public XButton_Reset()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Skips raising Click when there are no subscribers, since a null delegate cannot be
            // invoked.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(80, 90, 100));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hover colour (80,90,100) darkened by 20 per channel.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(60, 70, 80));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(80, 90, 100));
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover colour lightened by 20 per channel, so the shade after leaving is the lightest
            // of the three.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(100, 110, 120));
        }
    }
}

/*
 * Acts as a red button: a left-button release anywhere on the control raises Click for
 * subscribers, and the Border handlers recolour thisButton for hover, press, release and leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_Delete.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_Delete : UserControl
    {
        public event EventHandler Click;
        public XButton_Delete()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Without this check a release with no subscriber would throw on the null delegate.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(250, 70, 70));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Pressing takes 20 from each channel of the hover colour (250,70,70).
            thisButton.Background = new SolidColorBrush(Color.FromRgb(230, 50, 50));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(250, 70, 70));
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving adds 20 to each hover channel except red, which stops at 255, the byte
            // maximum, instead of 270.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(255, 90, 90));
        }
    }
}

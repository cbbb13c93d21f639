/*
 * A search button user control that raises its own Click event when the left mouse button is
 * released over it. The Border_ handlers change the background of the thisButton element through
 * three blues: a hover shade, a darker pressed shade and a lighter resting shade.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_Search.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_Search : UserControl
    {

        public event EventHandler Click;

        public XButton_Search()
        {
            InitializeComponent();
            // Click is raised from the control-level MouseLeftButtonUp, so a release over the
            // control fires it even if the press started elsewhere.
            MouseLeftButtonUp += new MouseButtonEventHandler(Button_MouseLeftButtonUp);
        }

        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Click != null)
            {
                // The original sender and mouse event args are passed on unchanged, so subscribers
                // see the inner element that was clicked.
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(0, 100, 180));
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The pressed shade (0,80,160) is darker than the hover shade (0,100,180); releasing
            // restores hover, and leaving restores the resting shade (0,120,200).
            thisButton.Background = new SolidColorBrush(Color.FromRgb(0, 80, 160));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(0, 100, 180));
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(0, 120, 200));
        }
    }
}

/*
 * Acts as a blue button: releases of the left button on the control reach callers through Click,
 * and the Border handlers set the colour of thisButton for hover, press, release and leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XButton_Save.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XButton_Save : UserControl
    {
        public event EventHandler Click;
        public XButton_Save()
        {
            InitializeComponent();

            MouseLeftButtonUp += Button_MouseLeftButtonUp;
        }
        private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Without subscribers Click is null, so the call is skipped rather than throwing.
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(54, 136, 252));  // 연한 파란색
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hover colour (54,136,252) minus 20 per channel.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(34, 116, 232));  // 연한 파란색에서 살짝 진한 파란색
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            thisButton.Background = new SolidColorBrush(Color.FromRgb(54, 136, 252));  // 연한 파란색
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover colour plus 20 per channel, with blue capped at 255 instead of 272.
            thisButton.Background = new SolidColorBrush(Color.FromRgb(74, 156, 255));  // 하늘색
        }
    }
}

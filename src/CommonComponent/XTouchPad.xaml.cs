/*
 * A numeric keypad: button_Click reads the clicked button's caption and edits the text in lbValue.
 * On enter, a value other than "0" or empty is put into Tag as a string and the hosting window is
 * closed, so Tag holds the result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XTouchPad.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XTouchPad : UserControl
    {
        public XTouchPad()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception is caught and ignored, leaving lbValue as it was; for example, a sender
        /// that is not a SimpleButton fails on reading Content.
        /// </summary>
        private void button_Click(object s, RoutedEventArgs e)
        {
            try
            {
                string number = (s as DevExpress.Xpf.Core.SimpleButton).Content.ToString();
                switch (number)
                {
                    case "←":
                        // Backspace drops the last character, and an empty value stays empty.
                        if (lbValue.Content.ToString().Length > 0) { lbValue.Content = this.lbValue.Content.ToString().Substring(0, this.lbValue.Content.ToString().Length - 1); }
                        break;
                    case "C":
                        lbValue.Content = ""; break;
                    case "ENT":
                        if (lbValue.Content == null) { break; }
                        // Only the exact texts "0" and "" are refused, so "00" or "0.0" still
                        // pass.
                        if (lbValue.Content.ToString() == "0" || lbValue.Content.ToString() == "")
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("값은 0또는 공백은 입력할 수 없습니다.", "입력에러", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            break;
                        }
                        if (lbValue.Content.ToString() != "")
                        {
                            this.Tag = this.lbValue.Content.ToString();
                            // The control must sit inside a Window, because GetWindow supplies the
                            // window that is closed here.
                            Window.GetWindow(this).Close();
                        }
                        break;
                    case ".":
                        if (lbValue.Content.ToString().Contains('.')) { break; }
                        else { this.lbValue.Content = this.lbValue.Content.ToString() + "."; }
                        break;
                    default:
                        // Digits are appended as typed, so "0" followed by "5" gives "05".
                        this.lbValue.Content = this.lbValue.Content + number;
                        break;
                }
            }
            catch { }
        }
    }
}

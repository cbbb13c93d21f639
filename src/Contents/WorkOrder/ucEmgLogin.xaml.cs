/*
 * Checks a typed password against the stored user password. On a match it closes its own window
 * and opens a fixed-size modal window holding the emergency-stop kiosk control. Pressing Enter in
 * the password box, pressing Enter on the login button or releasing the left mouse button on it
 * all go through EmgLogin, while cancel only closes the hosting window. Empty input and a mismatch
 * each show a warning, and an exception is shown as a message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using SOLMERIO.Controller;
using SOLMERIO.Entities;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// ucEmgLogin.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucEmgLogin : UserControl
    {
        public ucEmgLogin()
        {
            InitializeComponent();
        }

        private void EmgLogin()
        {
            try
            {
                string password = txtPassword.Text;
                // An empty box is rejected before the comparison, so an empty entry never reaches
                // the check against UserInfo.PWD.
                if (password != "")
                {
                    if (UserInfo.PWD == password)
                    {
                        // The login window is closed before the emergency window opens, so only
                        // the new dialog stays on screen.
                        Window.GetWindow(this).Close();
                        Window win = new DXWindow()
                        {
                            WindowStartupLocation = WindowStartupLocation.CenterScreen,
                            WindowStyle = WindowStyle.None,
                            Width = 950,
                            Height = 410,
                            Content = new ucKIOSKEmergencyStop()
                        };
                        // ShowDialog blocks this handler until the emergency window is closed.
                        win.ShowDialog();
                    }
                    else
                    {
                        DXMessageBox.Show("입력하신 암호가 틀렸습니다?", "알림",
                                              MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    DXMessageBox.Show("암호를 입력하세요", "알림",
                                              MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
            catch (System.Exception ex)
            {
                // Errors from closing or building the window are caught here, so they end up as a
                // message box.
                DXMessageBox.Show("[EmgLogin ERROR] " + ex.Message, "알림",
                                      MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }

        private void txtPassword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                EmgLogin();
            }
        }

        private void btnLogin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            EmgLogin();
        }

        private void btnCancel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        /// <summary>
        /// Enter on the focused login button acts like a click, the same as Enter in the password
        /// box.
        /// </summary>
        private void btnLogin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                EmgLogin();
            }
        }
    }
}

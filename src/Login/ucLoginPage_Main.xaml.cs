/*
 * Drives the login window: construction loads both database connection settings from Env, runs
 * first-login setup and restores the saved factory and process choices, and Loaded refills the
 * auto-login and monitor options. Login checks the built-in administrator against ADMIN/PWD, or
 * else looks up the typed ID through FromMs and compares the password with each returned user's
 * SYS_Cd. On success it fills UserInfo, saves or switches off auto-login, closes this window and
 * shows DXMainWindow with isFirst. The factory and process buttons repaint themselves and write
 * their codes to the FACTORY section, which GetFactory and GetProcess read back.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System.Windows.Input;

namespace SOLMERIO.Login
{
    public partial class ucLoginPage_Main : DXWindow
    {
        /// <summary>
        /// Used only on a start where FIRST_LOGIN/USER is not yet 1, to call GetSystemUser.
        /// </summary>
        private FMyTMs _fmt = new FMyTMs();
        /// <summary>
        /// Passed to DXMainWindow; true when FIRST_LOGIN/USER was already 1 at start, and set to
        /// false at login when cbFirstLogin is checked.
        /// </summary>
        private bool isFirst = false;
        private bool bLogin = false;

        /// <summary>
        /// FirstLogin sets both connection strings before its GetSystemUser call and before any
        /// login; GetFactory and GetProcess follow InitializeComponent because they repaint named
        /// buttons.
        /// </summary>
        public ucLoginPage_Main()
        {
            InitializeComponent();

            this.Loaded += UcLoginPage_Main_Loaded;
            FirstLogin();

            GetFactory();
            GetProcess();
        }

        /// <summary>
        /// One buffer carries each value in turn, first the MES_DB section for the MySQL
        /// connection, then the same five keys from POP_DB for DBMsSQL.
        /// </summary>
        private void GetDBConnectInfo()
        {
            StringBuilder _param = new StringBuilder(255);
            string ip;
            string port;
            string id;
            string pwd;
            string dbname;

            Env.GetEnv("MES_DB", "IP", _param);
            ip = _param.ToString();
            Env.GetEnv("MES_DB", "PORT", _param);
            port = _param.ToString();
            Env.GetEnv("MES_DB", "ID", _param);
            id = _param.ToString();
            Env.GetEnv("MES_DB", "PWD", _param);
            pwd = _param.ToString();
            Env.GetEnv("MES_DB", "Name", _param);
            dbname = _param.ToString();

            DBMySQL.setConnectString(ip,port,id,pwd,dbname);


            Env.GetEnv("POP_DB", "IP", _param);
            ip = _param.ToString();
            Env.GetEnv("POP_DB", "PORT", _param);
            port = _param.ToString();
            Env.GetEnv("POP_DB", "ID", _param);
            id = _param.ToString();
            Env.GetEnv("POP_DB", "PWD", _param);
            pwd = _param.ToString();
            Env.GetEnv("POP_DB", "Name", _param);
            dbname = _param.ToString();

            // setConString takes the parts in a different order, password first, from
            // DBMySQL.setConnectString.
            DBMsSQL.setConString(pwd, id, dbname, ip, port);
        }

        /// <summary>
        /// When FIRST_LOGIN/USER is 1 this only loads the connection settings and sets isFirst.
        /// Otherwise it loads them, calls GetSystemUser, writes 1 so later starts take the first
        /// branch, and puts Administrator in the ID box. An exception is shown in a message box and
        /// the constructor carries on.
        /// </summary>
        private void FirstLogin()
        {
            try
            {
                StringBuilder _param = new StringBuilder(255);

                Env.GetEnv("FIRST_LOGIN", "USER", _param);

                if (_param.ToString() == "1")
                {
                    GetDBConnectInfo();
                    isFirst = true;
                }
                else
                {
                    isFirst = false;
                    GetDBConnectInfo();
                    _fmt.GetSystemUser();
                    Env.SetEnv("FIRST_LOGIN", "USER", "1");
                    txtID.Text = "Administrator";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[FirstLogin ERROR] " + ex.Message);
            }
        }

        private void UcLoginPage_Main_Loaded(object sender, RoutedEventArgs e)
        {
            // Room for the encrypted password, which is longer than 255 characters.
            StringBuilder s = new StringBuilder(1024);
            // The ID and password are restored only when IsAuto is exactly 1; the same buffer then
            // carries the ID, the password and the monitor flag.
            Env.GetEnv("AUTOLOGIN", "IsAuto", s);
            if (s.ToString() == "1")
            {
                Env.GetEnv("AUTOLOGIN", "ID", s);
                txtID.Text = s.ToString();

                // The password is kept encrypted for this Windows user (DPAPI); a value that does
                // not decrypt leaves the box empty.
                Env.GetEnv("AUTOLOGIN", "PWD", s);
                // Reverses what Login writes: Base64 decode, Unprotect for the current Windows
                // user, then UTF-8 decode.
                try { txtPassword.Password = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(s.ToString()), null, DataProtectionScope.CurrentUser)); }
                catch { txtPassword.Password = ""; }

                cbAutoLogin.IsChecked = true;
            }
            


            // Any value other than exactly 1, including an empty one, leaves the monitor box
            // unchecked.
            Env.GetEnv("IS_MONITOR", "SHOW", s);
            if(s.ToString() == "1")
                cbMonitor.IsChecked = true;
            else
                cbMonitor.IsChecked = false;
        }

        private void btnLogin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Login();
        }

        /// <summary>
        /// The monitor and update choices are saved first, so they are written even when the login
        /// then fails. The administrator check needs no database; on the other path an empty ID
        /// does nothing, and an empty user list ends without any message.
        /// </summary>
        private void Login()
        {
            try
            {
                if (cbMonitor.IsChecked == true)
                {
                    Env.SetEnv("IS_MONITOR", "SHOW", "1");
                }
                else
                {
                    Env.SetEnv("IS_MONITOR", "SHOW", "0");
                }

                if (cbIsUpdate.IsChecked == true)
                {
                    Env.SetEnv("IS_UPDATE", "DATE", " ");
                }

                if (cbFirstLogin.IsChecked == true)
                {
                    // Overrides whatever FirstLogin decided, for this login only.
                    isFirst = false;
                }

                // The built-in administrator's password is the setting ADMIN/PWD of Env.ini; without
                // it this login is closed.
                StringBuilder _adminPwd = new StringBuilder(255);
                Env.GetEnv("ADMIN", "PWD", _adminPwd);
                if (txtID.Text == "Administrator" && _adminPwd.ToString() != "" && txtPassword.Password == _adminPwd.ToString())
                {
                    DXMainWindow _dx = new DXMainWindow(isFirst);
                    UserInfo.Idx = 0;
                    UserInfo.ID = "Administrator";
                    UserInfo.PWD = "admin!@#";
                    UserInfo.Auth = 1;

                    // The password is stored as Base64 text of its DPAPI-protected UTF-8 bytes for
                    // the current Windows user. Unchecking only sets IsAuto to 0 and leaves the
                    // saved ID and password in place.
                    if (cbAutoLogin.IsChecked == true)
                    {
                        Env.SetEnv("AUTOLOGIN", "ID", txtID.Text);
                        Env.SetEnv("AUTOLOGIN", "PWD", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(txtPassword.Password), null, DataProtectionScope.CurrentUser)));
                        Env.SetEnv("AUTOLOGIN", "IsAuto", "1");
                    }
                    else
                    {
                        Env.SetEnv("AUTOLOGIN", "IsAuto", "0");
                    }

                    this.Close();
                    _dx.Show();

                    return;
                }


                if (txtID.Text != "")
                {
                    List<XPCSYSTEMUSER> users = new FromMs().GetSysUserInfo(txtID.Text);
                    if (users != null && users.Count > 0)
                    {
                        // Every returned row is checked, so a match on any one of them is enough.
                        foreach (XPCSYSTEMUSER user in users)
                        {
                            if(txtPassword.Text == user.SYS_Cd)
                            {
                                bLogin = true;
                            }
                        }

                        if(bLogin == true)
                        {
                            UserInfo.ID = txtID.Text;
                            UserInfo.PWD = txtPassword.Text;
                            UserInfo.Auth = 1;
                            // UserInfo.Idx is not set on this path, unlike the administrator path.
                            DXMainWindow _dx = new DXMainWindow(isFirst);

                            if (cbAutoLogin.IsChecked == true)
                            {
                                Env.SetEnv("AUTOLOGIN", "ID", txtID.Text);
                                Env.SetEnv("AUTOLOGIN", "PWD", Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(txtPassword.Password), null, DataProtectionScope.CurrentUser)));
                                Env.SetEnv("AUTOLOGIN", "IsAuto", "1");
                            }
                            else
                            {
                                Env.SetEnv("AUTOLOGIN", "IsAuto", "0");
                            }
                            
                            this.Close();
                            _dx.Show();
                        }
                        else
                        {
                            // Reached when users were found but none matched; the text is the same
                            // as for a null user list.
                            DXMessageBox.Show("데이터베이스 정보가 입력되어있지 않거나 네트워크 상태가 원활하지 않습니다.\n관리자에게 문의하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    else if (users == null)
                    {
                        // A null list means the lookup produced no result; the ID box is reset to
                        // Administrator so the built-in login can be tried.
                        DXMessageBox.Show("데이터베이스 정보가 입력되어있지 않거나 네트워크 상태가 원활하지 않습니다.\n관리자에게 문의하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand);
                        txtID.Text = "Administrator";
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("[LOGIN_ERROR] " + ex.Message);
            }
        }

        /// <summary>
        /// Enter on the login button runs the same Login as a click.
        /// </summary>
        private void btnLogin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                Login();
            }
        }

        /// <summary>
        /// Enter in the password box also submits.
        /// </summary>
        private void txtPassword_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                Login();
            }
        }

        /// <summary>
        /// 1 selects the first factory with code H10 and shows the prc1 panel; any other value
        /// selects H20 and prc2. The code and name are written to Env at once, so a choice persists
        /// even without logging in.
        /// </summary>
        private void SetFactoryColor(int n)
        {
            if(n == 1)
            {
                bt1.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                bt2.Background = Brushes.LightGray;

                Env.SetEnv("FACTORY", "fac_cd", "H10");
                Env.SetEnv("FACTORY", "fac_nm", "1공장");

                prc1.Visibility = Visibility.Visible;
                prc2.Visibility = Visibility.Collapsed;
            }
            else
            {
                bt1.Background = Brushes.LightGray;
                bt2.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));

                Env.SetEnv("FACTORY", "fac_cd", "H20");
                Env.SetEnv("FACTORY", "fac_nm", "2공장");

                prc1.Visibility = Visibility.Collapsed;
                prc2.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Resets all five process buttons first, then highlights one and writes its wc_cd and
        /// wc_nm; a value outside 1 to 5 leaves every button grey and Env unchanged.
        /// </summary>
        private void SetProcessColor(int n)
        {
            ResetProcessButton();

            switch (n)
            {
                case 1:
                    bt11.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                    Env.SetEnv("FACTORY", "wc_cd", "EJT01");
                    Env.SetEnv("FACTORY", "wc_nm", "사출");
                    break;
                case 2:
                    bt12.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                    Env.SetEnv("FACTORY", "wc_cd", "PNT01");
                    Env.SetEnv("FACTORY", "wc_nm", "도장");
                    break;
                case 3:
                    bt13.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                    Env.SetEnv("FACTORY", "wc_cd", "ASY01");
                    Env.SetEnv("FACTORY", "wc_nm", "조립");
                    break;
                case 4:
                    bt21.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                    Env.SetEnv("FACTORY", "wc_cd", "PRS01");
                    Env.SetEnv("FACTORY", "wc_nm", "프레스");
                    break;
                case 5:
                    bt22.Background = new SolidColorBrush(Color.FromRgb(60, 150, 250));
                    Env.SetEnv("FACTORY", "wc_cd", "WLD01");
                    Env.SetEnv("FACTORY", "wc_nm", "용접");
                    break;
            }
       }

        private void ResetProcessButton()
        {
            bt11.Background = Brushes.LightGray;
            bt12.Background = Brushes.LightGray;
            bt13.Background = Brushes.LightGray;
            bt21.Background = Brushes.LightGray;
            bt22.Background = Brushes.LightGray;
        }

        /// <summary>
        /// H10 or an empty value selects factory 1 and any other code factory 2; exceptions are
        /// swallowed so a bad setting cannot stop the window from opening.
        /// </summary>
        private void GetFactory()
        {
            try
            {
                StringBuilder _param = new StringBuilder(255);
                Env.GetEnv("FACTORY", "fac_cd", _param);

                string fac_cd = _param.ToString();

                if (fac_cd != "")
                {
                    if (fac_cd == "H10")
                        SetFactoryColor(1);
                    else
                        SetFactoryColor(2);
                }
                else
                {
                    SetFactoryColor(1);
                }
            }
            catch 
            {
            }
        }

        private void GetProcess()
        {
            try
            {
                StringBuilder _param = new StringBuilder(255);
                Env.GetEnv("FACTORY", "wc_cd", _param);

                string wc_cd = _param.ToString();
                // Only the first three characters decide, e.g. EJT01 gives EJT and selects process
                // 1; shorter values are compared whole.
                string process = wc_cd.Length >= 3 ? wc_cd.Substring(0, 3) : wc_cd;

                // An empty value selects process 1, while an unknown prefix calls nothing and
                // leaves the buttons as they were.
                if (process != "")
                {
                    if (process == "EJT")
                        SetProcessColor(1);
                    else if (process == "PNT")
                        SetProcessColor(2);
                    else if (process == "ASY")
                        SetProcessColor(3);
                    else if (process == "PRS")
                        SetProcessColor(4);
                    else if (process == "WLD")
                        SetProcessColor(5);
                }
                else
                {
                    SetProcessColor(1);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Changing factory leaves the stored process choice as it was, even if its button is now
        /// on the hidden panel.
        /// </summary>
        private void bt1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetFactoryColor(1);
        }

        private void bt2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetFactoryColor(2);
        }

        /// <summary>
        /// bt11 to bt13 select processes 1 to 3; bt21 and bt22 select 4 and 5.
        /// </summary>
        private void bt11_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetProcessColor(1);
        }

        private void bt12_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetProcessColor(2);
        }

        private void bt13_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetProcessColor(3);
        }

        private void bt21_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetProcessColor(4);
        }

        private void bt22_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetProcessColor(5);
        }
    }
}

/*
 * Edits two sets of database connection settings, the MES_DB and POP_DB sections read and written
 * through Env. On load each of the ten keys is read, and an empty value is replaced with a
 * built-in default. Private string properties convert between these values and the editors,
 * splitting an IP across four boxes. The save buttons write the sections back, then pass the same
 * values to DBMySQL.setConnectString for MES_DB and DBMsSQL.setConString for POP_DB. Each password
 * has a masked editor and a plain one kept in step, and a check box picks which of the two is
 * shown.
 */
using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;

using SOLMERIO.LIB;
using SOLMERIO.Controller;

using System.Text;

namespace SOLMERIO.Contents
{
    public partial class ucSettingDatabase : UserControl
    {
        public ucSettingDatabase()
        {
            InitializeComponent();
            this.Loaded += ucSettingDatabase_Loaded;

            // Each pair copies its value into the other on every change, so the masked and plain
            // editors hold the same password whichever one is visible.
            this.txtMESPWD.EditValueChanged += (s, e) => { this.txtMESPWD2.Text = this.txtMESPWD.Text; };
            this.txtMESPWD2.EditValueChanged += (s, e) => { this.txtMESPWD.Text = this.txtMESPWD2.Text; };

            this.txtPOPPWD.EditValueChanged += (s, e) => { this.txtPOPPWD2.Text = this.txtPOPPWD.Text; };
            this.txtPOPPWD2.EditValueChanged += (s, e) => { this.txtPOPPWD.Password = this.txtPOPPWD2.Text; };
        }

        /// <summary>
        /// The getter joins the four POP IP boxes with dots, so four empty boxes give "..." rather
        /// than an empty string. The setter splits a non-empty value on dots and indexes parts 0 to
        /// 3, so it needs at least four parts and throws with fewer; parts past the fourth are
        /// ignored. For example "A.B.C.D" puts A, B, C and D in boxes 1 to 4, and "..." from a
        /// reset and save splits into four empty parts and clears all four.
        /// </summary>
        private string _PIP
        {
            get
            {
                return (txtPOPIP1.Text + "." + txtPOPIP2.Text + "." + txtPOPIP3.Text + "." + txtPOPIP4.Text);
            }
            set
            {
                // Only the empty string takes the clearing branch; a null value passes this test
                // and then throws on Split.
                if(value != string.Empty)
                {
                    txtPOPIP1.Text = value.Split('.')[0];
                    txtPOPIP2.Text = value.Split('.')[1];
                    txtPOPIP3.Text = value.Split('.')[2];
                    txtPOPIP4.Text = value.Split('.')[3];
                }
                else
                {
                    txtPOPIP1.Text = string.Empty;
                    txtPOPIP2.Text = string.Empty;
                    txtPOPIP3.Text = string.Empty;
                    txtPOPIP4.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// _PPORT, _PID, _PName and their MES counterparts pass text straight to and from one
        /// editor each, with no checks.
        /// </summary>
        private string _PPORT
        {
            get
            {
                return this.txtPOPPort.Text;
            }
            set
            {
                this.txtPOPPort.Text = value;
            }
        }

        private string _PID
        {
            get
            {
                return this.txtPOPID.Text;
            }
            set
            {
                this.txtPOPID.Text = value;
            }
        }

        private string _PPWD
        {
            get
            {
                return this.txtPOPPWD.Password;
            }
            set
            {
                this.txtPOPPWD.Text = value;
            }
        }

        private string _PName
        {
            get
            {
                return this.txtPOPName.Text;
            }
            set
            {
                this.txtPOPName.Text = value;
            }
        }
        /// <summary>
        /// Same four-box join and split as _PIP, applied to the MES IP boxes.
        /// </summary>
        private string _IP
        {
            get
            {
                return (txtMESIP1.Text + "." + txtMESIP2.Text + "." + txtMESIP3.Text + "." + txtMESIP4.Text);
            }
            set
            {
                if(value != string.Empty)
                {
                    txtMESIP1.Text = value.Split('.')[0];
                    txtMESIP2.Text = value.Split('.')[1];
                    txtMESIP3.Text = value.Split('.')[2];
                    txtMESIP4.Text = value.Split('.')[3];
                }
                else
                {
                    txtMESIP1.Text = string.Empty;
                    txtMESIP2.Text = string.Empty;
                    txtMESIP3.Text = string.Empty;
                    txtMESIP4.Text = string.Empty;
                }
            }
        }

        private string _PORT
        {
            get
            {
                return this.txtMESPort.Text;
            }
            set
            {
                this.txtMESPort.Text = value;
            }
        }

        private string _ID
        {
            get
            {
                return this.txtMESID.Text;
            }
            set
            {
                this.txtMESID.Text = value;
            }
        }

        private string _PWD
        {
            get
            {
                return this.txtMESPWD.Password;
            }

            set
            {
                this.txtMESPWD.Text = value;
            }
        }

        private string _Name
        {
            get
            {
                return this.txtMESName.Text;
            }
            set
            {
                this.txtMESName.Text = value;
            }
        }

        /// <summary>
        /// Fills MES_DB first and then POP_DB, with one Env.GetEnv call per key into the same
        /// StringBuilder, and sets each property from what it holds. When that text is empty the
        /// property gets a fixed default instead, so a key with no stored value still opens filled
        /// in. The IP values go through the four-part setters, so a stored IP with fewer than four
        /// dot-separated parts throws here, outside any try.
        /// </summary>
        private void ucSettingDatabase_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // One buffer with an initial capacity of 255 characters is reused for all ten reads.
            StringBuilder s = new StringBuilder(255);
            Env.GetEnv("MES_DB", "IP", s);
            if (s.ToString() == "")
            {
                this._IP = "203.0.113.10";
            }
            else
            {
                this._IP = s.ToString();
            }

            Env.GetEnv("MES_DB", "PORT", s);
            if (s.ToString() == "")
            {
                this._PORT = "53306";
            }
            else
            {
                this._PORT = s.ToString();
            }

            Env.GetEnv("MES_DB", "ID", s);
            if (s.ToString() == "")
            {
                this._ID = "DB_USER";
            }
            else
            {
                this._ID = s.ToString();
            }

            Env.GetEnv("MES_DB", "PWD", s);
            if (s.ToString() == "")
            {
                this._PWD = "DB_PASSWORD";
            }
            else
            {
                this._PWD = s.ToString();
            }

            Env.GetEnv("MES_DB", "Name", s);
            if (s.ToString() == "")
            {
                this._Name = "SAMPLEDB";
            }
            else
            {
                this._Name = s.ToString();
            }

            Env.GetEnv("POP_DB", "IP", s);
            if(s.ToString() == "")
            {
                this._PIP = "192.168.0.201";
            }
            else
            {
                this._PIP = s.ToString();
            }

            Env.GetEnv("POP_DB", "PORT", s);
            if (s.ToString() == "")
            {
                this._PPORT = "1433";
            }
            else
            {
                this._PPORT = s.ToString();
            }

            Env.GetEnv("POP_DB", "ID", s);
            if (s.ToString() == "")
            {
                this._PID = "sa";
            }
            else
            {
                this._PID = s.ToString();
            }

            Env.GetEnv("POP_DB", "PWD", s);
            if (s.ToString() == "")
            {
                this._PPWD = "POP_DB_PASSWORD";
            }
            else
            {
                this._PPWD = s.ToString();
            }

            Env.GetEnv("POP_DB", "Name", s);
            if (s.ToString() == "")
            {
                this._PName = "TMPOP_SAMPLEDB";
            }
            else
            {
                this._PName = s.ToString();
            }
        }

        /// <summary>
        /// Writes the five MES_DB keys, shows the success message, then rebuilds the MySQL
        /// connection string. The message comes before setConnectString, so an exception there
        /// shows the error box after it; any exception skips the remaining steps.
        /// </summary>
        private void btnMESSave_Click(object sender, EventArgs e)
        {
            try
            {
                Env.SetEnv("MES_DB", "IP", this._IP);
                Env.SetEnv("MES_DB", "PORT", this._PORT);
                Env.SetEnv("MES_DB", "ID", this._ID);
                Env.SetEnv("MES_DB", "PWD", this._PWD);
                Env.SetEnv("MES_DB", "Name", this._Name);
                DXMessageBox.Show(DialogMessage.SaveMsg, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                // Arguments go in the order IP, port, ID, password, name, unlike
                // DBMsSQL.setConString.
                DBMySQL.setConnectString(_IP, _PORT, _ID, _PWD, _Name);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(DialogMessage.SaveErrorMsg + "\nERROR MSG: " + ex.Message, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clears only the MES editors; nothing is written to Env until a save button is pressed.
        /// The empty _IP value takes the setter's clearing branch.
        /// </summary>
        private void btnMESReset_Click(object sender, EventArgs e)
        {
            try
            {
                this._IP = string.Empty;
                this._PORT = string.Empty;
                this._ID = string.Empty;
                this._PWD = string.Empty;
                this._Name = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Swaps which Border holding a MES password editor is visible; Hidden keeps the hidden
        /// one's layout space. Each password editor's parent must be a Border, since the as cast
        /// gives null otherwise and setting Visibility then throws.
        /// </summary>
        private void cbShowPassword_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if(this.cbMESShowPassword.IsChecked == true)
            {
                (txtMESPWD.Parent as Border).Visibility = System.Windows.Visibility.Hidden;
                (txtMESPWD2.Parent as Border).Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                (txtMESPWD.Parent as Border).Visibility = System.Windows.Visibility.Visible;
                (txtMESPWD2.Parent as Border).Visibility = System.Windows.Visibility.Hidden;
            }
        }
        
        /// <summary>
        /// Saves POP_DB and then MES_DB, showing the success message after each, and then writes
        /// FIRST_LOGIN/USER as "1". An exception in the MES half leaves the POP keys and connection
        /// string already updated and skips the FIRST_LOGIN write.
        /// </summary>
        private void btnPOPSave_Click(object sender, EventArgs e)
        {
            try
            {
                Env.SetEnv("POP_DB", "IP", this._PIP);
                Env.SetEnv("POP_DB", "PORT", this._PPORT);
                Env.SetEnv("POP_DB", "ID", this._PID);
                Env.SetEnv("POP_DB", "PWD", this._PPWD);
                Env.SetEnv("POP_DB", "Name", this._PName);
                DXMessageBox.Show(DialogMessage.SaveMsg, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                // Arguments go in the order password, ID, name, IP, port.
                DBMsSQL.setConString(_PPWD, _PID, _PName, _PIP, _PPORT);

                Env.SetEnv("MES_DB", "IP", this._IP);
                Env.SetEnv("MES_DB", "PORT", this._PORT);
                Env.SetEnv("MES_DB", "ID", this._ID);
                Env.SetEnv("MES_DB", "PWD", this._PWD);
                Env.SetEnv("MES_DB", "Name", this._Name);
                DXMessageBox.Show(DialogMessage.SaveMsg, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                DBMySQL.setConnectString(_IP, _PORT, _ID, _PWD, _Name);
                Env.SetEnv("FIRST_LOGIN", "USER","1");
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(DialogMessage.SaveErrorMsg + "\nERROR MSG: " + ex.Message, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Clears the POP and the MES editors alike, not only the POP ones.
        /// </summary>
        private void btnPOPReset_Click(object sender, EventArgs e)
        {
            try
            {
                this._PIP = string.Empty;
                this._PPORT = string.Empty;
                this._PID = string.Empty;
                this._PPWD = string.Empty;
                this._PName = string.Empty;
                this._IP = string.Empty;
                this._PORT = string.Empty;
                this._ID = string.Empty;
                this._PWD = string.Empty;
                this._Name = string.Empty;
            }
            catch { }
        }

        /// <summary>
        /// Same swap as cbShowPassword_EditValueChanged, for the POP password editors.
        /// </summary>
        private void cbShowPOPPassword_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (this.cbPOPShowPassword.IsChecked == true)
            {
                (txtPOPPWD.Parent as Border).Visibility = System.Windows.Visibility.Hidden;
                (txtPOPPWD2.Parent as Border).Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                (txtPOPPWD.Parent as Border).Visibility = System.Windows.Visibility.Visible;
                (txtPOPPWD2.Parent as Border).Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Makes the same writes as btnPOPSave_Click in the same order, with a single success
        /// message shown after both sections are written and before the MySQL connection string is
        /// rebuilt.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Env.SetEnv("POP_DB", "IP", this._PIP);
                Env.SetEnv("POP_DB", "PORT", this._PPORT);
                Env.SetEnv("POP_DB", "ID", this._PID);
                Env.SetEnv("POP_DB", "PWD", this._PPWD);
                Env.SetEnv("POP_DB", "Name", this._PName);
                DBMsSQL.setConString(_PPWD, _PID, _PName, _PIP, _PPORT);

                Env.SetEnv("MES_DB", "IP", this._IP);
                Env.SetEnv("MES_DB", "PORT", this._PORT);
                Env.SetEnv("MES_DB", "ID", this._ID);
                Env.SetEnv("MES_DB", "PWD", this._PWD);
                Env.SetEnv("MES_DB", "Name", this._Name);
                DXMessageBox.Show(DialogMessage.SaveMsg, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                DBMySQL.setConnectString(_IP, _PORT, _ID, _PWD, _Name);
                Env.SetEnv("FIRST_LOGIN", "USER", "1");
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(DialogMessage.SaveErrorMsg + "\nERROR MSG: " + ex.Message, DialogCaption.SaveCaption, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
    }
}

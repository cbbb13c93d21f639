/*
 * Application-level event handlers: at startup the DevExpress theme name is updated, a click on a
 * navigation header toggles that Border open or closed through XNavControl, and hovering a
 * navigation Label makes its text SemiBold until the pointer leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Core;

using SOLMERIO.Controller;

namespace SOLMERIO
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void OnAppStartup_UpdateThemeName(object sender, StartupEventArgs e)
        {
            ApplicationThemeHelper.UpdateApplicationThemeName();
        }

        private void navHeader_Click(object s, MouseButtonEventArgs e)
        {
            Border nav = s as Border;
            // Each click flips the state, so a second click on the same header undoes the first.
            if (XNavControl.IsOpen(nav) == true) XNavControl.Close(nav); else XNavControl.Open(nav);
        }

        private void navContent_MouseEnter(object sender, MouseEventArgs e)
        {
            // Bold labels are left unchanged, so hovering only switches the others between
            // SemiBold and Normal.
            if ((sender as Label).FontWeight != FontWeights.Bold)
            {
                (sender as Label).FontWeight = FontWeights.SemiBold;
            }
        }

        private void navContent_MouseLeave(object sender, MouseEventArgs e)
        {
            if ((sender as Label).FontWeight != FontWeights.Bold)
            {
                (sender as Label).FontWeight = FontWeights.Normal;
            }
        }
    }
}

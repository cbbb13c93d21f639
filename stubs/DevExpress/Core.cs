// Stand-in for DevExpress.Xpf.Core and DevExpress.Utils (no registry serves DevExpress): plain WPF underneath.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Utils.Localization;

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window { }

    public class SimpleButton : Button { }

    public enum DXMessageBoxStringId { Ok, Yes, No }

    public class DXMessageBoxLocalizer : XtraLocalizer<DXMessageBoxStringId>
    {
        protected override void PopulateStringTable()
        {
            AddString(DXMessageBoxStringId.Ok, "OK");
            AddString(DXMessageBoxStringId.Yes, "Yes");
            AddString(DXMessageBoxStringId.No, "No");
        }
    }

    /// <summary>Shows the system message box; the button texts of the active localizer are not drawn by it.</summary>
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string text) { return MessageBox.Show(text); }
        public static MessageBoxResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button) { return MessageBox.Show(text, caption, button); }
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon) { return MessageBox.Show(text, caption, button, icon); }
    }

    /// <summary>Themes are drawn by DevExpress; the stand-in keeps the plain WPF look.</summary>
    public static class ApplicationThemeHelper
    {
        public static void UpdateApplicationThemeName() { }
    }
}

namespace DevExpress.Utils.Localization
{
    public abstract class XtraLocalizer<T>
    {
        public static XtraLocalizer<T> Active { get; set; }

        readonly Dictionary<T, string> strings = new Dictionary<T, string>();

        protected XtraLocalizer() { PopulateStringTable(); }

        protected abstract void PopulateStringTable();

        protected void AddString(T id, string text) { strings[id] = text; }

        public string GetLocalizedString(T id) { string text; return strings.TryGetValue(id, out text) ? text : id.ToString(); }
    }
}

namespace DevExpress.Utils
{
    public static class DXColor
    {
        public static System.Drawing.Color Yellow { get { return System.Drawing.Color.Yellow; } }
    }
}

namespace DevExpress.Mvvm.UI
{
    // Only the namespace is named by the program (ucSettingDatabase); nothing in it is used.
    internal static class NamespaceHolder { }
}

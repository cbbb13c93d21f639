// Stand-in for DevExpress.Xpf.Core and DevExpress.Utils (no registry serves DevExpress): plain WPF underneath.
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// A small modal window with the caption, the text and the buttons that MessageBoxButton asks for (OK, or Yes
    /// and No), captioned by the active localizer. Closing it answers OK, or No for Yes/No.
    /// </summary>
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string text) { return Show(text, ""); }
        public static MessageBoxResult Show(string text, string caption) { return Show(text, caption, MessageBoxButton.OK); }
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button) { return Show(text, caption, button, MessageBoxImage.None); }

        /// <summary>
        /// The icon argument is ignored in this stub; DevExpress shows the icon beside the text.
        /// </summary>
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            Application app = Application.Current;
            if (app != null && !app.Dispatcher.CheckAccess()) return app.Dispatcher.Invoke(() => Show(text, caption, button, icon));
            XtraLocalizer<DXMessageBoxStringId> texts = XtraLocalizer<DXMessageBoxStringId>.Active ?? new DXMessageBoxLocalizer();
            bool yesNo = button == MessageBoxButton.YesNo;
            MessageBoxResult result = yesNo ? MessageBoxResult.No : MessageBoxResult.OK;
            Window owner = app == null ? null : app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            Window window = new Window
            {
                Title = caption, Owner = owner, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false, MinWidth = 260, MaxWidth = 600,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            void Add(DXMessageBoxStringId id, MessageBoxResult answer)
            {
                Button b = new Button { Content = texts.GetLocalizedString(id), MinWidth = 80, Margin = new Thickness(5, 0, 0, 0), Padding = new Thickness(10, 4, 10, 4) };
                b.Click += (s, e) => { result = answer; window.Close(); };
                buttons.Children.Add(b);
            }
            // Only YesNo gets two buttons here: OKCancel and YesNoCancel get a single OK button,
            // unlike DevExpress, which also shows their Cancel button.
            if (yesNo) { Add(DXMessageBoxStringId.Yes, MessageBoxResult.Yes); Add(DXMessageBoxStringId.No, MessageBoxResult.No); }
            else Add(DXMessageBoxStringId.Ok, MessageBoxResult.OK);
            StackPanel panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 15) });
            panel.Children.Add(buttons);
            window.Content = panel;
            window.ShowDialog();
            return result;
        }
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

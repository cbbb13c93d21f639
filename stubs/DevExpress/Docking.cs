// Stand-in for DevExpress.Xpf.Docking and DevExpress.Xpf.WindowsUI (no registry serves DevExpress): layout
// groups hold their items, a document group is a tab control whose panels show their content.
using System.Windows.Controls;

namespace DevExpress.Xpf.Docking
{
    public class DockLayoutManager : ContentControl { }

    /// <summary>Its items fill the group's area, as the document group fills the main window's right side.</summary>
    public class LayoutGroup : ItemsControl
    {
        public LayoutGroup() { ItemsPanel = new ItemsPanelTemplate(new System.Windows.FrameworkElementFactory(typeof(System.Windows.Controls.Grid))); }
    }

    public class DocumentGroup : TabControl
    {
        public void Add(DocumentPanel panel) { Items.Add(panel); }
        public int SelectedTabIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
    }

    /// <summary>A tab whose header is the caption; with ShowCloseButton the header holds a button that closes it.</summary>
    public class DocumentPanel : TabItem
    {
        object caption;
        bool showCloseButton;

        public object Caption { get { return caption; } set { caption = value; UpdateHeader(); } }
        public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; UpdateHeader(); } }

        void UpdateHeader()
        {
            if (!showCloseButton) { Header = caption; return; }
            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new TextBlock { Text = System.Convert.ToString(caption) });
            Button close = new Button { Content = "×", Margin = new System.Windows.Thickness(6, 0, 0, 0) };
            close.Click += (s, e) => { ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this); if (owner != null) owner.Items.Remove(this); };
            header.Children.Add(close);
            Header = header;
        }
    }
}

namespace DevExpress.Xpf.WindowsUI
{
    public class PageView : TabControl { }

    public class PageViewItem : TabItem { }
}

using System.Windows.Controls;

namespace SOLMERIO.Menu
{
    /// <summary>
    /// The side menu of the main window: a title, a subtitle and groups of items (MenuControl_Item)
    /// whose clicks open their screens through XNavControl.ContentClick.
    /// </summary>
    public partial class MenuControl : UserControl
    {
        MenuControl_Item _lastGroup;

        public MenuControl(string title, string subTitle)
        {
            InitializeComponent();
            _title.Content = title;
            _subTitle.Content = subTitle;
        }

        public void AddMenu(string title)
        {
            _lastGroup = new MenuControl_Item(title);
            _items.Children.Add(_lastGroup);
        }

        /// <summary>Adds an item to the group added last.</summary>
        public void AddSubMenu(string title, object content)
        {
            _lastGroup.Add(title, content);
        }
    }
}

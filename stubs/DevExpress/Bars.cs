// Stand-in for DevExpress.Xpf.Bars and DevExpress.Xpf.Ribbon (no registry serves DevExpress): the bar manager
// holds its items in its logical tree (so their bindings resolve names) and its content; a ribbon link is a button
// that runs the command of the item it names.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Bars
{
    public class BarButtonItem : Button { }

    public class BarManager : ContentControl
    {
        public BarManager()
        {
            Items.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null) foreach (object item in e.OldItems) RemoveLogicalChild(item);
                if (e.NewItems != null) foreach (object item in e.NewItems) AddLogicalChild(item);
            };
        }

        public ObservableCollection<BarButtonItem> Items { get; } = new ObservableCollection<BarButtonItem>();

        protected override IEnumerator LogicalChildren
        {
            get
            {
                List<object> children = new List<object>(Items);
                IEnumerator content = base.LogicalChildren;
                while (content != null && content.MoveNext()) children.Add(content.Current);
                return children.GetEnumerator();
            }
        }
    }

    public class BarButtonItemLink : Button
    {
        public string BarItemName { get; set; }

        BarButtonItem Item
        {
            get
            {
                DependencyObject parent = this;
                while (parent != null && !(parent is BarManager)) parent = VisualTreeHelper.GetParent(parent);
                BarManager manager = parent as BarManager;
                return manager == null ? null : manager.Items.FirstOrDefault(i => i.Name == BarItemName);
            }
        }

        /// <summary>
        /// The item's Content is copied once, on Loaded, so later changes to the item never reach
        /// the link, unlike DevExpress, where a link follows its item.
        /// </summary>
        public BarButtonItemLink() { Loaded += (s, e) => { if (Item != null) Content = Item.Content; }; }

        protected override void OnClick()
        {
            base.OnClick();
            BarButtonItem item = Item;
            if (item == null || item.Command == null) return;
            RoutedCommand routed = item.Command as RoutedCommand;
            IInputElement target = item.CommandTarget ?? this;
            if (routed != null) { if (routed.CanExecute(item.CommandParameter, target)) routed.Execute(item.CommandParameter, target); }
            else if (item.Command.CanExecute(item.CommandParameter)) item.Command.Execute(item.CommandParameter);
        }
    }
}

namespace DevExpress.Xpf.Ribbon
{
    public enum RibbonStyle { Office2007, Office2010 }

    public class RibbonControl : ItemsControl
    {
        /// <summary>
        /// Stored but never read, so the ribbon looks the same for either style, unlike DevExpress,
        /// where this picks the ribbon's look.
        /// </summary>
        public RibbonStyle RibbonStyle { get; set; }
    }

    public class RibbonDefaultPageCategory : ItemsControl { }

    public class RibbonPage : HeaderedItemsControl
    {
        public object Caption { get { return Header; } set { Header = value; } }
    }

    public class RibbonPageGroup : HeaderedItemsControl
    {
        public object Caption { get { return Header; } set { Header = value; } }

        public RibbonPageGroup()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }
    }
}

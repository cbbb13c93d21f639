// Stand-in for DevExpress.Xpf.Grid (no registry serves DevExpress): the grid is a WPF DataGrid that shows
// ItemsSource and writes an edited cell to its row as the value changes; a TreeListView keeps one TreeListNode
// per row, shows its nodes as soon as it is attached, and with ShowCheckboxes a check box per row for the node's
// IsChecked. A view's export to .xlsx hands on to ClosedXML.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ClosedXML.Excel;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld }

    public class GridColumn : DataGridTextColumn
    {
        string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; Binding = new Binding(value) { Converter = new DisplayTextConverter(this), UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged }; }
        }

        /// <summary>Shows a cell's value as the grid's CustomColumnDisplayText handlers make it.</summary>
        class DisplayTextConverter : IValueConverter
        {
            readonly GridColumn column;
            public DisplayTextConverter(GridColumn column) { this.column = column; }

            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                GridControl grid = column.DataGridOwner as GridControl;
                return grid == null ? value : grid.DisplayText(column, value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) { return value; }
        }
    }

    public class CustomColumnDisplayTextEventArgs : System.EventArgs
    {
        public GridColumn Column { get; internal set; }
        public object Value { get; internal set; }
        public string DisplayText { get; set; }
    }

    public class CanSelectRowEventArgs : System.EventArgs
    {
        public object Row { get; internal set; }
        public bool CanSelectRow { get; set; }
    }

    public class GridControl : DataGrid
    {
        object itemsSource;
        DataViewBase view;

        public GridControl()
        {
            base.AutoGenerateColumns = true;
            CanUserAddRows = CanUserDeleteRows = false;
            AutoGeneratingColumn += (s, e) =>
            {
                e.Cancel = AutoGenerateColumns == AutoGenerateColumnsMode.None
                    || Columns.OfType<GridColumn>().Any(c => c.FieldName == e.PropertyName);
                Binding binding = (e.Column as DataGridBoundColumn)?.Binding as Binding;
                if (binding != null) binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            };
            SelectionChanged += (s, e) => { if (view != null) view.OnSelectionChanged(e); };
            CellEditEnding += (s, e) => { if (view != null) view.OnCellEditEnding(e); };
        }

        public new AutoGenerateColumnsMode AutoGenerateColumns { get; set; } = AutoGenerateColumnsMode.AddNew;

        /// <summary>
        /// Only the ItemsSource setter routes rows through the view, so View must be set before
        /// ItemsSource, and a TreeListView attached later swaps the shown rows for its own empty
        /// list; a DevExpress grid takes the two in any order.
        /// </summary>
        public DataViewBase View { get { return view; } set { view = value; view.Attach(this); } }

        public new object ItemsSource
        {
            get { return itemsSource; }
            set { itemsSource = value; base.ItemsSource = view != null ? view.Show(value as IEnumerable) : value as IEnumerable; }
        }

        public event System.EventHandler<CustomColumnDisplayTextEventArgs> CustomColumnDisplayText;

        internal object DisplayText(GridColumn column, object value)
        {
            if (CustomColumnDisplayText == null) return value;
            CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs { Column = column, Value = value, DisplayText = System.Convert.ToString(value) };
            CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }

        /// <summary>
        /// Only switches the grid's wait cursor; DevExpress shows a loading panel over the grid.
        /// </summary>
        public bool ShowLoadingPanel { get { return Cursor == Cursors.Wait; } set { Cursor = value ? Cursors.Wait : null; } }

        internal void ShowRows(IEnumerable rows) { base.ItemsSource = rows; }
    }

    public abstract class DataViewBase : DependencyObject
    {
        protected GridControl Grid { get; private set; }
        string searchString;

        /// <summary>The grid's PreviewMouseDown, raised with the view as sender.</summary>
        public event MouseButtonEventHandler PreviewMouseDown;

        internal virtual void Attach(GridControl grid)
        {
            Grid = grid;
            grid.PreviewMouseDown += (s, e) => { if (PreviewMouseDown != null) PreviewMouseDown(this, e); };
        }

        internal virtual IEnumerable Show(IEnumerable items) { return items; }

        internal virtual void OnSelectionChanged(SelectionChangedEventArgs e) { }

        internal virtual void OnCellEditEnding(DataGridCellEditEndingEventArgs e) { }

        /// <summary>Keeps the rows of which some property's text contains the string.</summary>
        public string SearchString
        {
            get { return searchString; }
            set
            {
                searchString = value;
                // A value set before the view is attached to a grid is kept but never applied,
                // unlike DevExpress.
                if (Grid == null || Grid.Items == null) return;
                Grid.Items.Filter = string.IsNullOrEmpty(value) ? null : new System.Predicate<object>(item =>
                    TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>()
                        .Any(p => (System.Convert.ToString(p.GetValue(item)) ?? "").Contains(value)));
            }
        }

        /// <summary>Writes the visible columns' captions, then one row per shown item with the value of each
        /// column's field, to an .xlsx file.</summary>
        public void ExportToXlsx(string filePath)
        {
            // Only visible bound columns are written, so template columns such as the tree list's
            // check boxes are left out, and cells get raw field values, not the
            // CustomColumnDisplayText text the grid shows.
            DataGridBoundColumn[] columns = Grid.Columns.OfType<DataGridBoundColumn>()
                .Where(c => c.Visibility == Visibility.Visible && c.Binding is Binding).OrderBy(c => c.DisplayIndex).ToArray();
            object[] items = Grid.Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToArray();
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("Sheet1");
                for (int c = 0; c < columns.Length; c++)
                {
                    sheet.Cell(1, c + 1).Value = System.Convert.ToString(columns[c].Header);
                    string field = ((Binding)columns[c].Binding).Path.Path;
                    for (int r = 0; r < items.Length; r++)
                    {
                        PropertyDescriptor prop = TypeDescriptor.GetProperties(items[r])[field];
                        sheet.Cell(r + 2, c + 1).Value = XLCellValue.FromObject(prop == null ? null : prop.GetValue(items[r]));
                    }
                }
                book.SaveAs(filePath);
            }
        }

        void CommitEdit() { if (Grid != null) Grid.CommitEdit(DataGridEditingUnit.Row, true); }
        /// <summary>
        /// These four only commit the row's edit and move no focus, unlike DevExpress, which moves
        /// to the named row or cell.
        /// </summary>
        public void MoveFirstRow() { CommitEdit(); }
        public void MoveLastRow() { CommitEdit(); }
        public void MoveNextCell() { CommitEdit(); }
        public void MovePrevCell() { CommitEdit(); }
    }

    public class TableView : DataViewBase
    {
        bool allowEditing = true, autoWidth;

        /// <summary>Asked for each row the user selects; a row it refuses is unselected.</summary>
        public event System.EventHandler<CanSelectRowEventArgs> CanSelectRow;

        internal override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (CanSelectRow == null) return;
            foreach (object item in e.AddedItems)
            {
                CanSelectRowEventArgs args = new CanSelectRowEventArgs { Row = item, CanSelectRow = true };
                CanSelectRow(this, args);
                // The row is refused after WPF has already selected it, so the grid's
                // SelectionChanged is raised for it first; DevExpress asks before selecting.
                if (!args.CanSelectRow) Grid.SelectedItems.Remove(item);
            }
        }

        /// <summary>
        /// Stored but never read, so no group panel is shown either way, unlike DevExpress.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool AllowEditing { get { return allowEditing; } set { allowEditing = value; Apply(); } }
        public bool AutoWidth { get { return autoWidth; } set { autoWidth = value; Apply(); } }

        internal override void Attach(GridControl grid) { base.Attach(grid); Apply(); }

        void Apply()
        {
            if (Grid == null) return;
            Grid.IsReadOnly = !allowEditing;
            Grid.ColumnWidth = autoWidth ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
        }
    }

    public class TreeListView : DataViewBase
    {
        readonly ObservableCollection<object> rows = new ObservableCollection<object>();

        public TreeListView()
        {
            Nodes = new ObservableCollection<TreeListNode>();
            Nodes.CollectionChanged += (s, e) =>
            {
                rows.Clear();
                foreach (TreeListNode node in Nodes) rows.Add(node.Content);
            };
        }

        public bool ShowCheckboxes { get; set; }
        public ObservableCollection<TreeListNode> Nodes { get; private set; }

        internal override void Attach(GridControl grid)
        {
            base.Attach(grid);
            // ShowCheckboxes counts only here, when the view is attached; changing it later adds
            // or removes no column.
            if (ShowCheckboxes) grid.Columns.Insert(0, new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(NodeCheckBox)) } });
            grid.ShowRows(rows);
        }

        public event TreeListCellValueChangedEventHandler CellValueChanging;

        internal override IEnumerable Show(IEnumerable items)
        {
            Nodes.Clear();
            // Every item becomes a top-level node and the rows stay flat, with no child nodes or
            // expanding, unlike the DevExpress tree list.
            if (items != null) foreach (object item in items) Nodes.Add(new TreeListNode(item));
            return rows;
        }

        internal TreeListNode NodeOf(object content) { return Nodes.FirstOrDefault(n => ReferenceEquals(n.Content, content)); }

        internal override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            TreeListNode node = NodeOf(e.Row.Item);
            // Raised once when a cell's edit ends, not as the editor's value changes as in
            // DevExpress.
            if (node != null && CellValueChanging != null) CellValueChanging(this, new TreeListCellValueChangedEventArgs(node));
        }
    }

    /// <summary>A row's check box, bound to the IsChecked of the row's node in the grid's TreeListView.</summary>
    class NodeCheckBox : CheckBox
    {
        public NodeCheckBox()
        {
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
            DataContextChanged += (s, e) => Bind();
            Loaded += (s, e) => Bind();
        }

        void Bind()
        {
            DependencyObject parent = this;
            while (parent != null && !(parent is GridControl)) parent = VisualTreeHelper.GetParent(parent);
            TreeListView view = parent == null ? null : ((GridControl)parent).View as TreeListView;
            TreeListNode node = view == null ? null : view.NodeOf(DataContext);
            if (node == null) BindingOperations.ClearBinding(this, IsCheckedProperty);
            else SetBinding(IsCheckedProperty, new Binding("IsChecked") { Source = node, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        }
    }

    public class TreeListNode : INotifyPropertyChanged
    {
        bool? isChecked;

        public TreeListNode() { }
        public TreeListNode(object content) { Content = content; }
        public object Content { get; set; }
        public bool? IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IsChecked")); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListCellValueChangedEventArgs : System.EventArgs
    {
        public TreeListCellValueChangedEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public delegate void TreeListCellValueChangedEventHandler(object sender, TreeListCellValueChangedEventArgs e);
}

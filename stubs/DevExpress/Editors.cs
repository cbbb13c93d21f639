// Stand-in for DevExpress.Xpf.Editors (no registry serves DevExpress): each editor is the nearest WPF control
// and raises EditValueChanged when its value changes.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(RoutedEvent routedEvent, object oldValue, object newValue) : base(routedEvent) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    static class EditEvents
    {
        public static RoutedEvent Register(Type owner)
        {
            return EventManager.RegisterRoutedEvent("EditValueChanged", RoutingStrategy.Direct, typeof(EditValueChangedEventHandler), owner);
        }
    }

    public class TextEdit : TextBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(TextEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        string oldText = "";
        public string NullText { get; set; }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            string old = oldText;
            oldText = Text;
            RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, old, Text));
        }
    }

    /// <summary>WPF's PasswordBox is sealed, so the editor holds one.</summary>
    public class PasswordBoxEdit : ContentControl
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(PasswordBoxEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        readonly PasswordBox box = new PasswordBox();
        string oldPassword = "";

        public PasswordBoxEdit()
        {
            Content = box;
            Focusable = false;
            box.PasswordChanged += (s, e) =>
            {
                string old = oldPassword;
                oldPassword = box.Password;
                RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, old, box.Password));
            };
        }

        public string NullText { get; set; }
        /// <summary>Setting the value the box already holds leaves it alone, so the caret stays where typing put it.</summary>
        public string Password { get { return box.Password; } set { if (box.Password != (value ?? "")) box.Password = value ?? ""; } }
        public string Text { get { return Password; } set { Password = value; } }
        public new bool Focus() { return box.Focus(); }
    }

    /// <summary>
    /// Keeps the time of its value. A date picker (a picked date keeps the time of the value); where the Mask
    /// holds a time (H, h or m), a text box that shows the value in the Mask's format and takes a date and time
    /// typed in it.
    /// </summary>
    public class DateEdit : ContentControl
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(DateEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        readonly DatePicker picker = new DatePicker();
        readonly TextBox box = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        DateTime? current;
        string mask;
        bool showing;

        public DateEdit()
        {
            Content = picker;
            Focusable = false;
            picker.SelectedDateChanged += (s, e) =>
            {
                DateTime? date = picker.SelectedDate;
                if (date.HasValue && current.HasValue && date.Value.Date == current.Value.Date) return;
                Set(date.HasValue ? date.Value.Date + (current.HasValue ? current.Value.TimeOfDay : TimeSpan.Zero) : (DateTime?)null, false);
            };
            box.TextChanged += (s, e) =>
            {
                DateTime typed;
                if (!showing && HasTime && DateTime.TryParseExact(box.Text, mask, CultureInfo.CurrentCulture, DateTimeStyles.None, out typed)) Set(typed, true);
            };
        }

        bool HasTime { get { return mask != null && mask.IndexOfAny(new[] { 'H', 'h', 'm' }) >= 0; } }

        void Set(DateTime? date, bool typed)
        {
            DateTime? old = current, day = date.HasValue ? date.Value.Date : (DateTime?)null;
            current = date;
            if (picker.SelectedDate != day) picker.SelectedDate = day;
            if (!typed) { showing = true; box.Text = date.HasValue && mask != null ? date.Value.ToString(mask) : ""; showing = false; }
            if (old != date) RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, old, date));
        }

        public string Mask { get { return mask; } set { mask = value; Content = HasTime ? (object)box : picker; Set(current, false); } }
        public bool MaskUseAsDisplayFormat { get; set; }
        public DateTime DateTime { get { return current.GetValueOrDefault(); } set { Set(value, false); } }

        /// <summary>Read as shown; set as a date and time in the Mask's format or any the culture reads.</summary>
        public string Text
        {
            get { return HasTime ? box.Text : picker.Text; }
            set
            {
                DateTime date;
                if ((mask != null && DateTime.TryParseExact(value, mask, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    || DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)) Set(date, false);
                else Set(null, false);
            }
        }
    }

    public class ComboBoxEditItem : ComboBoxItem { }

    public class BaseEditStyleSettings { }

    /// <summary>
    /// Makes a ComboBoxEdit keep several items: choosing an item adds it to SelectedItems, choosing it again removes
    /// it; the text shows the checked items, and SelectedItem is the first of them while EditValueChanged is raised.
    /// </summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings { }

    /// <summary>Its text is editable unless IsTextEditable is false.</summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(ComboBoxEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        BaseEditStyleSettings styleSettings;
        bool checking;

        public ComboBoxEdit() { SelectedItems = new ObservableCollection<object>(); IsEditable = true; }

        /// <summary>In checked mode the shown text selects no item.</summary>
        public BaseEditStyleSettings StyleSettings
        {
            get { return styleSettings; }
            set { styleSettings = value; IsTextSearchEnabled = !(value is CheckedComboBoxStyleSettings); }
        }
        public ObservableCollection<object> SelectedItems { get; private set; }
        public string DisplayMember { get { return DisplayMemberPath; } set { DisplayMemberPath = value; } }
        public bool IsTextEditable { get { return IsEditable; } set { IsEditable = value; } }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (StyleSettings is CheckedComboBoxStyleSettings)
            {
                if (checking || SelectedItem == null) return;
                object item = SelectedItem;
                if (!SelectedItems.Remove(item)) SelectedItems.Add(item);
                string names = string.Join(", ", SelectedItems.Select(i => (i as ContentControl)?.Content ?? i));
                checking = true;
                SelectedItem = SelectedItems.FirstOrDefault();
                Text = names;
                checking = false;
                RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, null, SelectedItems));
                // Cleared afterwards, so that choosing the same item again is a change that unchecks it.
                checking = true;
                SelectedIndex = -1;
                Text = names;
                checking = false;
                return;
            }
            RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null, SelectedItem));
        }
    }

    public class CheckEdit : CheckBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(CheckEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }


        protected override void OnChecked(RoutedEventArgs e) { base.OnChecked(e); RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, false, true)); }
        protected override void OnUnchecked(RoutedEventArgs e) { base.OnUnchecked(e); RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, true, false)); }
    }
}

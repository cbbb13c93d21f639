// Stand-in for DevExpress.Xpf.Editors (no registry serves DevExpress): each editor is the nearest WPF control
// and raises EditValueChanged when its value changes.
using System;
using System.Collections.ObjectModel;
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
        public string Password { get { return box.Password; } set { box.Password = value ?? ""; } }
        public string Text { get { return Password; } set { Password = value; } }
        public new bool Focus() { return box.Focus(); }
    }

    public class DateEdit : DatePicker
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(DateEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        public DateEdit()
        {
            SelectedDateChanged += (s, e) =>
                RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null, SelectedDate));
        }

        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public DateTime DateTime { get { return SelectedDate.GetValueOrDefault(); } set { SelectedDate = value; } }
    }

    public class ComboBoxEditItem : ComboBoxItem { }

    public class BaseEditStyleSettings { }

    /// <summary>Makes a ComboBoxEdit keep several items: choosing an item adds it to SelectedItems, choosing it again removes it.</summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings { }

    public class ComboBoxEdit : ComboBox
    {
        public static readonly RoutedEvent EditValueChangedEvent = EditEvents.Register(typeof(ComboBoxEdit));
        public event EditValueChangedEventHandler EditValueChanged { add { AddHandler(EditValueChangedEvent, value); } remove { RemoveHandler(EditValueChangedEvent, value); } }

        public ComboBoxEdit() { SelectedItems = new ObservableCollection<object>(); }

        public BaseEditStyleSettings StyleSettings { get; set; }
        public ObservableCollection<object> SelectedItems { get; private set; }
        public string DisplayMember { get { return DisplayMemberPath; } set { DisplayMemberPath = value; } }
        public bool IsTextEditable { get { return IsEditable; } set { IsEditable = value; } }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (StyleSettings is CheckedComboBoxStyleSettings)
            {
                if (SelectedItem == null) return;
                object item = SelectedItem;
                if (!SelectedItems.Remove(item)) SelectedItems.Add(item);
                SelectedIndex = -1;
                Text = string.Join(", ", SelectedItems.Select(i => (i as ContentControl)?.Content ?? i));
                RaiseEvent(new EditValueChangedEventArgs(EditValueChangedEvent, null, SelectedItems));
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

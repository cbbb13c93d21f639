/*
 * One editable row of the defect list. Its combo box is filled with the common codes of group
 * "cBadCode": each entry keeps the code in Tag and the name in Content, and the first entry is
 * selected. The count label is set from the touch pad. Delete hides the row and sets bDeleted,
 * which the parent list reads when it validates and saves.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using SOLMERIO.Controller;
using SOLMERIO.Entities;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucKIOSKRecordBad_Item.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucKIOSKRecordBad_Item : UserControl
    {
        FromMs _fms = new FromMs();
        /// <summary>
        /// The row stays in the parent's list after deletion; this flag makes the parent skip it
        /// during validation and saving.
        /// </summary>
        public bool bDeleted;

        public ucKIOSKRecordBad_Item()
        {
            InitializeComponent();

            GetBadCode();
        }

        public ucKIOSKRecordBad_Item(XMESWORKORDER _workOrder)
        {
            InitializeComponent();

            GetBadCode();
        }


        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (DXMessageBox.Show("선택한 항목을 삭제하시겠습니까?", "알림",
                MessageBoxButton.YesNo, MessageBoxImage.Warning)
                == MessageBoxResult.Yes)
            {
                bDeleted = true;
                this.Visibility = Visibility.Collapsed;
            }
        }

        private void GetBadCode()
        {
            // Clearing first keeps a repeated call from listing codes twice.
            if (cbBadItem.Items.Count > 0)
            { cbBadItem.Items.Clear(); }

            List<XPCCODE> badList = _fms.GetCommonCd("cBadCode");
            if (badList != null)
            {
                foreach (XPCCODE item in badList)
                {
                    ComboBoxEditItem comboItem = new ComboBoxEditItem()
                    {
                        Tag = item.COM_Code,
                        Content = item.COM_CodeName
                    };
                    cbBadItem.Items.Add(comboItem);
                }
                // Selecting the first entry gives the row a ComboBoxEditItem, so it passes the
                // parent's check. If no code list comes back, nothing is selected and saving is
                // blocked.
                cbBadItem.SelectedIndex = 0;
            }
        }

        private void btnShowTouchPad_Click(object sender, RoutedEventArgs e)
        {
            // The value is stored as label text; the parent later parses it back with
            // Convert.ToInt32.
            lbBadCount.Content = TouchPadControl.GetValue().ToString();
        }
    }
}

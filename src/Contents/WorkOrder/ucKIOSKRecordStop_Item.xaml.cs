/*
 * One editable stop row. It has a stop-item combo filled from FromMs.GetNonWorkInfo, with the code
 * in Tag and the name in Content, plus start and end time editors preset to the current minute or
 * to a given date. Deleting never removes the row: it sets the public bDeleted flag, which
 * ucKIOSKRecordStop reads to skip the row on save.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// ucKIOSKRecordStop_Item.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucKIOSKRecordStop_Item : UserControl
    {

        // -- Semi-Global Variable --
        public bool bDeleted = false;
        Entities.FromMs _fms = new Entities.FromMs();

        public ucKIOSKRecordStop_Item()
        {
            InitializeComponent();
            GetStopCode();
            deStartTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            deEndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        }


        /// <summary>
        /// Convert.ToDateTime throws FormatException if strDate cannot be parsed.
        /// </summary>
        public ucKIOSKRecordStop_Item(string strDate)
        {
            InitializeComponent();
            GetStopCode();
            // The row starts and ends at the given date and time.
            deStartTime.Text = Convert.ToDateTime(strDate).ToString("yyyy-MM-dd HH:mm");
            deEndTime.Text = Convert.ToDateTime(strDate).ToString("yyyy-MM-dd HH:mm");
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (DXMessageBox.Show("선택한 항목을 삭제하시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                bDeleted = true;
                // Collapsing rather than removing keeps the row in the parent's stopItems, so
                // numbering and the skip-on-save check still work.
                this.Visibility = Visibility.Collapsed;
            }
        }
        private void GetStopCode()
        {
            // Clearing first makes a repeated call replace the list rather than append to it.
            if (cbStopItem.Items.Count > 0)
            {
                cbStopItem.Items.Clear();
            }

            List<Entities.XPCNONWORK> nonWorkList = _fms.GetNonWorkInfo();
            if (nonWorkList != null)
            {
                foreach (Entities.XPCNONWORK nonWork in nonWorkList)
                {
                    ComboBoxEditItem item = new ComboBoxEditItem()
                    {
                        Tag = nonWork.XNW_CD,
                        Content = nonWork.XNW_NM,
                    };
                    cbStopItem.Items.Add(item);
                }
                // The first code is preselected, so a new row already has a stop item for the
                // parent's check.
                cbStopItem.SelectedIndex = 0;
            }
        }

        private void deStartTime_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }


    }
}

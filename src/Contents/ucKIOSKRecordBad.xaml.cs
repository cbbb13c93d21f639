/*
 * Shows and saves the defect records of one work order. Built with a work order, it shows the
 * order number and loads the stored defect rows through FromMs into the stack panel. Each row is a
 * ucKIOSKRecordBad_Item, and the same rows are tracked in badItems. Adding puts a blank row on
 * top. Saving checks every kept row, deletes all stored defects for the work order and process,
 * writes each kept row back, and then clears and reloads from the store. Closing asks first and
 * discards unsaved input.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using SOLMERIO.Entities;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucKIOSKRecordBad.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucKIOSKRecordBad : UserControl
    {
        /// <summary>
        /// Set only by the work-order constructor; GetBadInfo returns at once while it is null.
        /// </summary>
        private XMESWORKORDER workOrder = null;

        /// <summary>
        /// Holds rows in the order they were added, while the panel shows them newest first. Rows
        /// the user deletes stay here with bDeleted set, so numbering by Count keeps growing. For
        /// example, three loaded rows are numbered 1, 2, 3 and shown as 3, 2, 1 from the top, and
        /// the next added row gets 4.
        /// </summary>
        private List<ucKIOSKRecordBad_Item> badItems = new List<ucKIOSKRecordBad_Item>();
        private FromMs _fms = new FromMs();

        public ucKIOSKRecordBad()
        {
            InitializeComponent();

            // SaveBad reads deDate.DateTime back and formats it the same yyyy-MM-dd way for the
            // stored date.
            deDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

            GetBadInfo();
        }

        public ucKIOSKRecordBad(XMESWORKORDER _workOrder)
        {
            InitializeComponent();

            deDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

            workOrder = _workOrder;
            lbWoNo.Content = _workOrder.wo_no;

            GetBadInfo();
        }

        /// <summary>
        /// target data bad 조회
        /// </summary>
        private void GetBadInfo()
        {
            // Built without a work order (designer), there is nothing to load.
            if (workOrder == null) return;
            // The query is keyed by the displayed order number, taken from wo_no in the
            // constructor, and the process number sPwNo.
            XPCBAD xBad = new XPCBAD()
            {
                XBD_WoNo = lbWoNo.Content.ToString(),
                XBD_PwNo = workOrder.sPwNo
            };

            List<XPCBAD> badList = _fms.GetBadInfo(xBad);
            if (badList != null)
            {
                foreach (XPCBAD item in badList)
                {
                    ucKIOSKRecordBad_Item row = new ucKIOSKRecordBad_Item(workOrder);
                    // The number comes from the count before the add, so the first loaded row is
                    // "1".
                    row.lbNo.Content = (badItems.Count + 1).ToString();
                    row.cbBadItem.Text = item.XBD_Name;
                    row.lbBadCount.Content = item.XBD_Qty.ToString();
                    // Inserting at index 0 puts the last loaded row at the top of the panel.
                    _sp.Children.Insert(0, row);

                    badItems.Add(row);
                }
            }
        }

        /// <summary>
        /// Builds a blank row whose combo has the first bad code selected, or no selection if no
        /// codes loaded.
        /// </summary>
        private void AddItem()
        {
            ucKIOSKRecordBad_Item item = new ucKIOSKRecordBad_Item(workOrder);
            item.lbNo.Content = (badItems.Count + 1).ToString();
            _sp.Children.Insert(0, item);

            badItems.Add(item);
        }

        private void btnAddItem_Click(object sender, EventArgs e)
        {
            AddItem();
        }

        private void btnClose_Click(object sender, MouseButtonEventArgs e)
        {
            // Unsaved rows are dropped only after the user confirms.
            if (DXMessageBox.Show("창을 닫으시겠습니까?\n입력한 정보는 저장되지 않습니다.", "알림",
                MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                Window.GetWindow(this).Close();
            }

        }

        private void SaveBad()
        {
            // Every kept row is checked before the stored rows are deleted, so a row without a
            // bad code leaves them in place.
            if (badItems.Exists(i => !i.bDeleted && !(i.cbBadItem.SelectedItem is ComboBoxEditItem)))
            {
                DXMessageBox.Show("불량 항목을 선택하여 주시기 바랍니다.", "알림",
                                                      MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                // Count includes rows marked deleted, so if every row was deleted, DelBad still
                // runs and no SetBad follows. Two loaded rows that are both deleted leave no
                // stored defects after saving.
                if (badItems.Count > 0)
                {
                    //삭제 후 저장
                    _fms.DelBad(lbWoNo.Content.ToString(), workOrder.sPwNo);

                    foreach (ucKIOSKRecordBad_Item item in badItems)
                    {
                        // The selected item's Content is the code name and its Tag is the code, as
                        // filled in by the row's GetBadCode. The count label is parsed as an int,
                        // so text that is not a number throws here after DelBad has already run;
                        // the catch then shows the error and finally reloads whatever is stored.
                        if (item.bDeleted == false)
                        {
                            // 불량 등록
                            _fms.SetBad(lbWoNo.Content.ToString(), deDate.DateTime.ToString("yyyy-MM-dd"),
                                        (item.cbBadItem.SelectedItem as ComboBoxEditItem).Content.ToString(),
                                        (item.cbBadItem.SelectedItem as ComboBoxEditItem).Tag.ToString(),
                                        Convert.ToInt32(item.lbBadCount.Content.ToString()),
                                        workOrder.fac_cd, workOrder.wc_cd, workOrder.sPwNo);
                        }
                    }
                    DXMessageBox.Show("저장하였습니다.", "알림",
                                                          MessageBoxButton.OK, MessageBoxImage.Question);
                    
                }
                else
                {
                    // Reached only when the list holds no rows at all, so nothing is deleted.
                    DXMessageBox.Show("추가할 항목이 없습니다.?\n" +
                                                          "불량내역을 추가후 저장을 누르세요.", "알림",
                                                          MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception)
            {
                // Only a fixed text is shown; the exception's message is dropped.
                DXMessageBox.Show("[SAVE ERROR]", "알림",
                                                      MessageBoxButton.OK, MessageBoxImage.Warning);

            }
            finally
            {
                // The list is cleared with the panel, also after a failure, so the reload does
                // not list rows twice.
                _sp.Children.Clear();
                badItems.Clear();
                // The reload renumbers rows from 1 and shows the stored state, so deleted rows
                // disappear.
                GetBadInfo();
            }
        }

        private void btnSaveItem_Click(object sender, EventArgs e)
        {

            SaveBad();
        }
    }
}

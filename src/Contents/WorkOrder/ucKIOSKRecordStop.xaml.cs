/*
 * Lets a kiosk user review and re-record the stop entries of one work order. The work-order
 * constructor loads the stored stops through FromMs.GetStop into ucKIOSKRecordStop_Item rows. The
 * add button appends blank rows. Both paths keep stopItems and the _sp panel in step, with the
 * newest row on top. Saving first validates every row not marked bDeleted, then calls DelStop once
 * for the work order and SetStop for each kept row, so the saved rows take the place of the stored
 * ones.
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
    /// ucKIOSKRecordStop.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucKIOSKRecordStop : UserControl
    {

        // -- Semi-Global Variable --
        Entities.XMESWORKORDER workOrder;
        /// <summary>
        /// Holds every row in order of creation, including rows hidden by their delete button; the
        /// panel shows them reversed because each one is inserted at index 0.
        /// </summary>
        List<ucKIOSKRecordStop_Item> stopItems = new List<ucKIOSKRecordStop_Item>();
        Entities.FromMs _fms = new Entities.FromMs();
        // Set when the stored stops could not all be listed; saving would then replace them with
        // the partial list, so it is refused.
        bool bLoadFailed = false;

        /// <summary>
        /// Without a work order nothing is loaded and workOrder stays null; only the date field is
        /// filled.
        /// </summary>
        public ucKIOSKRecordStop()
        {
            InitializeComponent();
            deDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

        }
        public ucKIOSKRecordStop(Entities.XMESWORKORDER _workOrder)
        {
            InitializeComponent();
            workOrder = _workOrder;
            deDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            lbWoNo.Content = _workOrder.wo_no;
            // Loading reads workOrder, so it must come after the assignment above.
            GetOperInfo();
        }

        private void btnAddItem_Click(object sender, EventArgs e)
        {
            ucKIOSKRecordStop_Item item = new ucKIOSKRecordStop_Item();

            // Numbers count every row ever added, deleted ones included: with three rows of which
            // one was deleted, the next row is still numbered 4.
            item.lbNo.Content = (stopItems.Count + 1).ToString();
            _sp.Children.Insert(0, item);
            stopItems.Add(item);
        }
        private void btnClose_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only Yes closes the hosting window, and rows are not saved on the way out.
            if (DXMessageBox.Show("창을 닫으시겠습니까?\n입력한 정보는 저장되지 않습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)

                Window.GetWindow(this).Close();
        }
        private void GetOperInfo()
        {
            // A load failure keeps the rows already added, tells the user and blocks saving.
            try
            {
                Entities.XPCUNOPER filter = new Entities.XPCUNOPER()
                {
                    UOP_WoNo = workOrder.wo_no,
                    UOP_PwNo = workOrder.sPwNo
                };
                // The filter matches on work order number and sPwNo, the same pair DelStop is
                // given on save.
                List<Entities.XPCUNOPER> stops = _fms.GetStop(filter);
                // A null result adds no rows and still counts as a successful load.
                if (stops != null)
                {
                    foreach (Entities.XPCUNOPER stop in stops)
                    {
                        ucKIOSKRecordStop_Item row = new ucKIOSKRecordStop_Item();

                        row.lbNo.Content = (stopItems.Count + 1).ToString();
                        row.cbStopItem.Text = stop.UOP_StopCdName;
                        // Convert.ToDateTime gives DateTime.MinValue for null and throws
                        // FormatException on text it cannot parse, which reaches the catch and
                        // sets bLoadFailed.
                        row.deStartTime.Text = Convert.ToDateTime(stop.UOP_StartDt).ToString("yyyy-MM-dd HH:mm");
                        row.deEndTime.Text = Convert.ToDateTime(stop.UOP_EndDt).ToString("yyyy-MM-dd HH:mm");
                        // Inserting at index 0 puts the last returned stop at the top, while its
                        // number stays the highest.
                        _sp.Children.Insert(0, row);
                        stopItems.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                bLoadFailed = true;
                DXMessageBox.Show("저장된 비가동 내역을 불러오지 못했습니다.\n" + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        private void btnSaveItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (bLoadFailed)
                {
                    DXMessageBox.Show("저장된 비가동 내역을 불러오지 못하여 저장할 수 없습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                // Every kept row is checked before the stored stops are deleted, so a wrong time or
                // a row without a stop item leaves them in place.
                foreach (ucKIOSKRecordStop_Item row in stopItems)
                {
                    if (row.bDeleted) continue;
                    // The cast truncates toward zero, so equal start and end times pass and give 0
                    // minutes.
                    if ((int)(row.deEndTime.DateTime - row.deStartTime.DateTime).TotalMinutes < 0)
                    {
                        DXMessageBox.Show("시작시간과 종료시간을 잘못기입하였습니다.?\n다시 넣어주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Stop);
                        return;
                    }
                    // SelectedItem is null when GetStopCode added no items or nothing is picked,
                    // and the is-check rejects that case too.
                    if (!(row.cbStopItem.SelectedItem is ComboBoxEditItem))
                    {
                        DXMessageBox.Show("비가동 항목을 선택하여 주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Stop);
                        return;
                    }
                }
                // With no rows at all nothing is called and no message appears; if every row was
                // deleted, DelStop still runs but no SetStop follows.
                if (stopItems.Count > 0)
                {
                    _fms.DelStop(workOrder.wo_no, workOrder.sPwNo);
                    foreach (ucKIOSKRecordStop_Item row in stopItems)
                    {
                        if (!row.bDeleted)
                        {
                            TimeSpan ts = row.deEndTime.DateTime - row.deStartTime.DateTime;

                            // This truncates to whole minutes, for example 09:00 to 10:30 gives
                            // 90; negative spans were refused above.
                            int stopMinutes = (int)ts.TotalMinutes;

                            Entities.XPCUNOPER stop = new Entities.XPCUNOPER();
                            // Tag carries the stop code and Content its name, as filled in by
                            // GetStopCode; every kept row was checked to have one above.
                            stop.UOP_StopCd = ((ComboBoxEditItem)row.cbStopItem.SelectedItem).Tag.ToString();
                            stop.UOP_StopCdName = ((ComboBoxEditItem)row.cbStopItem.SelectedItem).Content.ToString();
                            stop.UOP_StartDt = row.deStartTime.DateTime.ToString("yyyy-MM-dd HH:mm");
                            stop.UOP_EndDt = row.deEndTime.DateTime.ToString("yyyy-MM-dd HH:mm");
                            stop.UOP_StopMin = stopMinutes;
                            stop.UOP_SeqCd = 0;
                            stop.UOP_WcCd = workOrder.wc_cd;
                            stop.UOP_FacCd = workOrder.fac_cd;
                            stop.UOP_DnBc = workOrder.dn_bc;
                            stop.UOP_WoNo = workOrder.wo_no;
                            stop.UOP_PwNo = workOrder.sPwNo;
                            // The stop date is the day of saving, not the value shown in deDate.
                            stop.UOP_StopDt = DateTime.Now.ToString("yyyy-MM-dd");
                            stop.UOP_RegID = Entities.UserInfo.ID;
                            _fms.SetStop(stop);
                        }
                    }
                    DXMessageBox.Show("저장하였습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {
                DXMessageBox.Show("[SVAE ERROR].", "알림", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
    }    
}

/*
 * Lets an operator close out an assembly work order. The constructor shows the order, loads the
 * employee list and any defect and stop rows already saved for it, then has CalcCount total the
 * quantities. Worker rows with quantities are gathered in the _tv tree, while defect and stop rows
 * live in the _spBad and _spUnoper panels and are tracked in badList and unoperList. Defect and
 * stop rows reach the server only through their own save buttons, each of which deletes the saved
 * set and writes the screen's rows back. The two final saves post the result, write the worker
 * rows, turn the defects and stops read back from the server into result records, update the order
 * and close the window.
 */
using SOLMERIO.Entities;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using System.Windows;
using SOLMERIO.LIB;
using DevExpress.Xpf.Grid;
using SOLMERIO.Controller;

namespace SOLMERIO.Contents.WorkFinish
{
    /// <summary>
    /// 완제품을 생산한다.
    /// </summary>
    /// 
    public partial class ucWorkFinish_ASSY : UserControl
    {

        /// <summary>
        /// The work order shown and saved by this control. Only the second constructor sets it;
        /// with the parameterless one it stays null.
        /// </summary>
        XMESWORKORDER _resOrder;

        /// <summary>
        /// These are the defect rows that are counted and saved. A row removed with its delete
        /// button is collapsed in _spBad but dropped from this list, so CalcCount and
        /// btnBadSave_Click read this list rather than the panel's children.
        /// </summary>
        List<ucBadItem> badList = new List<ucBadItem>();
        /// <summary>
        /// Holds the stop rows in _spUnoper. GetStopInfo, btnStopSave_Click and the delete buttons
        /// keep it in step with the panel.
        /// </summary>
        List<ucUnoperItem> unoperList = new List<ucUnoperItem>();

        private FromMs _fms = new FromMs();
        private FMyTMs _fmt = new FMyTMs();
        lorratixUtil _util = new lorratixUtil();

        /// <summary>
        /// CalcCount writes these totals. After it runs, g_OkCnt holds the worker total minus
        /// defects, not the raw worker total.
        /// </summary>
        int g_BadCnt = 0;
        int g_OkCnt = 0;
        /// <summary>
        /// Number of entries selected in cbProdPerson, set by its change handler.
        /// </summary>
        int g_ProdCnt;
        public ucWorkFinish_ASSY()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Fills the header labels from the order, then loads the lists and totals. GetInitInfo
        /// must run before CalcCount so that defect rows already saved on the server are in the bad
        /// total.
        /// </summary>
        public ucWorkFinish_ASSY(XMESWORKORDER resOrder)
        {
            InitializeComponent();

            _resOrder = resOrder;
            lbOrderNum.Content = _resOrder.wo_no.ToString();
            lbItmCode.Content = _resOrder.sItmCode.ToString();
            lbItmName.Content = _resOrder.sItmName.ToString();
            lbGoalQty.Content = _resOrder.wo_qty.ToString();
            lbRemainQty.Content = _resOrder.rem_qty.ToString();
            lbPwNo.Content = _resOrder.sPwNo.ToString();

            deRegDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            lbRegWorkId.Content = UserInfo.ID;

            // Both copies are replaced by CalcCount a few lines below, which sets lbUpdateCount to
            // "0" and lbOkqty to the net good count.
            lbUpdateCount.Content = lbGatheringCount.Content;
            lbOkqty.Content = lbGatheringCount.Content;

            GetInitInfo();
            CalcCount();

            // These labels feed the saved result: lbRegId becomes p_reg_id and lbRegItemCd becomes
            // p_itm_id.
            lbRegDate.Content = deRegDate.Text;
            lbRegId.Content = UserInfo.ID;
            lbRegItemCd.Content = _resOrder.itm_id.ToString();



        }

        /// <summary>
        /// 정지조회
        /// </summary>
        private void GetStopInfo()
        {
            // Any failure, including a date Convert.ToDateTime cannot read, is swallowed here and
            // keeps whatever rows were added before it.
            try
            {
                // Clearing both the list and the panel first lets this run again, as
                // btnStopSave_Click's finally does, without doubling the rows.
                if (unoperList.Count > 0)
                {
                    unoperList.Clear();
                    _spUnoper.Children.Clear();
                }

                XPCUNOPER _pc = new XPCUNOPER
                {
                    UOP_WoNo = lbOrderNum.Content.ToString(),
                    UOP_PwNo = _resOrder.sPwNo
                };

                // Stops are looked up by order number and pw number only.
                List<XPCUNOPER> _resRst = _fms.GetStop(_pc);
                if (_resRst != null)
                {
                    foreach (XPCUNOPER _pt in _resRst)
                    {
                        ucUnoperItem _unoperItem = new ucUnoperItem();
                        // Numbers follow load order while Insert(0) puts each new row on top, so
                        // the row numbered 1 ends up at the bottom of the panel.
                        _unoperItem.lbNo.Content = (unoperList.Count + 1).ToString();
                        _unoperItem.cbUnoperItems.Text = _pt.UOP_StopCdName.ToString();
                        // Times are shown to the minute; seconds are dropped by the format.
                        _unoperItem.deStartTime.Text = Convert.ToDateTime(_pt.UOP_StartDt).ToString("yyyy-MM-dd HH:mm");
                        _unoperItem.deEndTime.Text = Convert.ToDateTime(_pt.UOP_EndDt).ToString("yyyy-MM-dd HH:mm");
                        _spUnoper.Children.Insert(0, _unoperItem);
                        unoperList.Add(_unoperItem);
                    }
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// 불량정보 조회
        /// </summary>
        private void GetBadInfo()
        {
            // There is no try here. An exception goes to the caller's handler: GetInitInfo
            // swallows it and btnBadSave_Click shows it.
            if (badList.Count > 0)
            {
                badList.Clear();
                _spBad.Children.Clear();
            }
            // This lookup also passes the factory and work centre codes, unlike the one in
            // CompleteBad, which filters by order and pw number only.
            XPCBAD _pc = new XPCBAD
            {
                XBD_WoNo = lbOrderNum.Content.ToString(),
                XBD_FacCd = _resOrder.fac_cd,
                XBD_WcCd = _resOrder.wc_cd,
                XBD_PwNo = _resOrder.sPwNo
            };

            List<XPCBAD> _resRst = _fms.GetBadInfo(_pc);
            if (_resRst != null)
            {
                foreach (XPCBAD _pt in _resRst)
                {
                    ucBadItem _badItem = new ucBadItem();
                    // Same numbering as the stop rows: each loaded row is numbered in load order
                    // but placed on top.
                    _badItem.lbNo.Content = (badList.Count + 1).ToString();
                    _badItem.cbBadItems.Text = _pt.XBD_Name;
                    _badItem.lbBadCount.Content = _pt.XBD_Qty.ToString();
                    _spBad.Children.Insert(0, _badItem);
                    badList.Add(_badItem);
                }
            }



        }
        /// <summary>
        /// 초기 조회
        /// </summary>
        private void GetInitInfo()
        {
            try
            {
                // The combo is cleared first so a second call does not list each employee twice.
                if (cbProdPerson.Items.Count > 0)
                {
                    cbProdPerson.Items.Clear();
                }
                //담당자 정보 조회
                List<XPCEMPLOYEE> _resRst = _fms.GetProdPerson();
                if (_resRst != null)
                {

                    foreach (XPCEMPLOYEE _pt in _resRst)
                    {
                        cbProdPerson.Items.Add(new ComboBoxEditItem()
                        { Content = _pt.XEP_Name, Tag = _pt.XEP_Cd });
                    }

                    // The defect and stop lists load only when the employee query returns a list.
                    // A null result leaves both empty with no message.
                    GetBadInfo();
                    GetStopInfo();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 저장
        /// </summary>
        private void SubulSave()
        {
            try
            {
                // Any answer but Yes returns with nothing saved.
                if (DevExpress.Xpf.Core.DXMessageBox.Show("저장하시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    //수불정보구하고
                    if (lbRegOkCnt.Content.ToString() == "0")
                    {

                        // The check compares label text that CalcCount wrote as worker total minus
                        // defects; for example, 50 made and 50 bad gives "0" and stops here.
                        // Setting _pv.SelectedIndex to 0 selects its first item.
                        DevExpress.Xpf.Core.DXMessageBox.Show("생산수량의 값을 0으로 입력할 수 없습니다.", "입력에러", MessageBoxButton.OK, MessageBoxImage.Warning);
                        _pv.SelectedIndex = 0;
                        return;

                    }




                    // The result is built from the labels CalcCount filled, not from the g_
                    // fields. The first _tv row supplies p_worker_id, so with no worker rows the
                    // index throws and the catch below shows the message.
                    XMESPRODUCTRESULT _pr = new XMESPRODUCTRESULT
                    {
                        p_pw_no = _resOrder.sPwNo,
                        p_pw_grp_no = "",
                        p_wrk_dt = DateTime.Now.ToString("yyyy-MM-dd"),
                        p_wo_no = lbOrderNum.Content.ToString(),
                        p_itm_id = lbRegItemCd.Content.ToString(),
                        p_ok_qty = lbRegOkCnt.Content.ToString(),
                        p_bad_qty = lbRegBadCnt.Content.ToString(),
                        p_worker_id = (_tv.Nodes[0].Content as
                            XPCWORKER).worker_id,
                        p_worker_cnt = Convert.ToInt32(lbRegWorkCnt.Content.ToString()),
                        rl_wc_cd = _resOrder.wc_cd,
                        p_reg_id = lbRegId.Content.ToString()

                    };
                    //수불정보 넣고
                    if (_fmt.SetProductResult(_pr) == true)
                    {
                        // Worked example: with rem_qty 40, an ok quantity of 40 or more gives
                        // "300" and 25 gives "100". p_ok_qty holds the label text, so
                        // Convert.ToInt32 parses it back for the comparison.
                        string _comp = "100"; //부분완료
                        if (_resOrder.rem_qty <= Convert.ToInt32(_pr.p_ok_qty))
                        {
                            _comp = "300"; //완료
                        }

                        // These steps run only after SetProductResult returns true, and their
                        // results are not checked. An exception in any of them, a failed worker
                        // insert among them, skips the rest and leaves the window open.
                        CompleteWorker(_pr);
                        CompleteBad(_pr);
                        CompleteUnoper(_pr);
                        _fmt.SetProductResultUpdate(_pr);
                        _fmt.SetWorkRemQty(_pr);
                        _fmt.SetWorkComplete(_pr.p_wo_no, _comp);
                        _fmt.SetEndWork(_pr.p_pw_no);

                        // This is reached only when SetProductResult returned true. A false result
                        // leaves the window open with no message.
                        Window.GetWindow(this).Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including a failed worker insert, are shown here. The
                // prefix tells them apart from the forced-completion path.
                MessageBox.Show("[수불에러] " + ex.Message);
            }
        }
        /// <summary>
        /// 저장 후 강제 완료 처리(삭제처리)
        /// </summary>
        private void SubulSaveForceComplete()
        {
            try
            {
                // Same sequence as SubulSave, with a warning that the order cannot be reworked
                // afterwards.
                if (DevExpress.Xpf.Core.DXMessageBox.Show("강제완료 처리 하시겠습니까?\n완료 후에는 재작업 할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    //수불정보구하고
                    if (lbRegOkCnt.Content.ToString() == "0")
                    {

                        DevExpress.Xpf.Core.DXMessageBox.Show("생산수량의 값을 0으로 입력할 수 없습니다.", "입력에러", MessageBoxButton.OK, MessageBoxImage.Warning);
                        _pv.SelectedIndex = 0;
                        return;

                    }

                    // Built from the same labels as in SubulSave, and it has the same need for at
                    // least one worker row.
                    XMESPRODUCTRESULT _pr = new XMESPRODUCTRESULT
                    {
                        p_pw_no = _resOrder.sPwNo,
                        p_pw_grp_no = "",
                        p_wrk_dt = DateTime.Now.ToString("yyyy-MM-dd"),
                        p_wo_no = lbOrderNum.Content.ToString(),
                        p_itm_id = lbRegItemCd.Content.ToString(),
                        p_ok_qty = lbRegOkCnt.Content.ToString(),
                        p_bad_qty = lbRegBadCnt.Content.ToString(),
                        p_worker_id = (_tv.Nodes[0].Content as
                            XPCWORKER).worker_id,
                        p_worker_cnt = Convert.ToInt32(lbRegWorkCnt.Content.ToString()),
                        rl_wc_cd = _resOrder.wc_cd,
                        p_reg_id = lbRegId.Content.ToString()

                    };
                    //수불정보 넣고
                    if (_fmt.SetProductResult(_pr) == true)
                    {
                        CompleteWorker(_pr);
                        CompleteBad(_pr);
                        CompleteUnoper(_pr);
                        _fmt.SetProductResultUpdate(_pr);
                        _fmt.SetWorkRemQty(_pr);
                        // There is no remaining-quantity comparison here. SetWorkCompleteAll gets
                        // only the order number, whatever quantity was produced.
                        _fmt.SetWorkCompleteAll(_pr.p_wo_no);
                        _fmt.SetEndWork(_pr.p_pw_no);

                        Window.GetWindow(this).Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The different prefix marks errors from the forced-completion path.
                MessageBox.Show("[수불에러2] " + ex.Message);
            }
        }
        /// <summary>
        /// 작업자 저장
        /// </summary>
        /// <param name="_pr"></param>
        private void CompleteWorker(XMESPRODUCTRESULT _pr)
        {
            // A failed insert throws to the caller, so the order is not completed without its
            // workers.
            for (int i = 0; i < _tv.Nodes.Count; i++)
            {
                // Each tree node must hold an XPCWORKER; the loop reads worker id and quantity
                // from it.
                XPCWORKER _wk = _tv.Nodes[i].Content as XPCWORKER;
                // Each worker gets sequence i + 1, so three rows are written with pw_sq 1, 2 and 3
                // in tree order. Single quotes in the text values are doubled for the SQL literal,
                // while worker_qty is an int and goes in unquoted.
                string _sqlSt = string.Format(@"insert into PPC150(pw_no, pw_sq, worker_id, worker_qty, bUsable) values ('{0}',{1},'{2}',{3},1)",
                                    lbPwNo.Content.ToString().Replace("'", "''"), (i + 1).ToString(),
                                    (_wk.worker_id ?? string.Empty).Replace("'", "''"), _wk.worker_qty);
                if (!_fmt.SetWorkers(_sqlSt))
                    throw new Exception("[작업자저장] " + DBMySQL.mGetLastError());
            }
        }
        /// <summary>
        /// 생산불량서버 저장
        /// </summary>
        /// <param name="_pr"></param>
        private void CompleteBad(XMESPRODUCTRESULT _pr)
        {

            XPCBAD _pc = new XPCBAD
            {
                XBD_WoNo = lbOrderNum.Content.ToString(),
                XBD_PwNo = _pr.p_pw_no
            };
            // Defects are read back from the server, not from badList. Rows on screen that were
            // not saved with btnBadSave_Click are left out of the result.
            List<XPCBAD> _resRst = _fms.GetBadInfo(_pc);
            if (_resRst != null)
            {
                int _seq = 0;
                foreach (XPCBAD _pt in _resRst)
                {
                    // _seq counts every server row, so numbering runs 1, 2, 3 even when
                    // SetResultBad returns an empty string for one of them.
                    _seq++;
                    //불량저장
                    string _preSq = _fmt.SetResultBad(_pr.p_pw_no, _seq,
                        _pt.XBD_Bc, _pt.XBD_Qty);
                    // An empty string from SetResultBad skips SetBadResult for that row. A
                    // non-empty one is passed on with the order, defect code and pw number.
                    if (_preSq != "")
                    {
                        _fms.SetBadResult(_pr.p_wo_no,
                            _pt.XBD_Bc, _preSq, _pr.p_pw_no);

                    }

                }
            }

        }
        /// <summary>
        /// 정지정보 저장
        /// </summary>
        /// <param name="_pr"></param>
        private void CompleteUnoper(XMESPRODUCTRESULT _pr)
        {
            XPCUNOPER _pc = new XPCUNOPER
            {
                UOP_WoNo = lbOrderNum.Content.ToString(),
                UOP_PwNo = lbPwNo.Content.ToString()
            };
            // As in CompleteBad, the stops come from the server. lbPwNo holds the order's sPwNo
            // set in the constructor.
            List<XPCUNOPER> _resRst = _fms.GetStop(_pc);
            if (_resRst != null)
            {
                int _seq = 0;
                foreach (XPCUNOPER _pt in _resRst)
                {
                    _seq++;
                    // Start and end are formatted to the minute before SetResultStop receives them
                    // together with the stored stop minutes.
                    string _sttime = Convert.ToDateTime(_pt.UOP_StartDt).ToString("yyyy-MM-dd HH:mm");
                    string _entime = Convert.ToDateTime(_pt.UOP_EndDt).ToString("yyyy-MM-dd HH:mm");
                    string _stdate = Convert.ToDateTime(_pt.UOP_StopDt).ToString("yyyy-MM-dd HH:mm");
                    //정지저장
                    string _preSq = _fmt.SetResultStop(_pr.p_pw_no, _seq,
                        _pt.UOP_StopCd, _pt.UOP_StopMin, _sttime, _entime);
                    // Only a non-empty value from SetResultStop leads to SetStopResult for that
                    // stop.
                    if (_preSq != "")
                    {
                        _fms.SetStopResult(_pt.UOP_SeqCd, _preSq,
                            _pr.p_pw_no, _pt.UOP_StopCd);

                    }

                }
            }



        }

        private void deRegDate_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // This date is for display only. The saved result uses today's date. A cleared or
            // unparsable date leaves the label as it was.
            if (DateTime.TryParse(deRegDate.Text, out DateTime regDate))
                lbRegDate.Content = regDate.ToString("yyyy-MM-dd");
        }

        private void btnShowTouchPad_Click(object sender, RoutedEventArgs e)
        {
            // The pad value becomes the quantity btnAddWorker_Click gives the next worker row;
            // CalcCount later resets it to "0".
            lbUpdateCount.Content = TouchPadControl.GetValue().ToString();
        }

        private void cbProdPerson_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // lbRegWorkCnt shows the selection count only until the next CalcCount, which replaces
            // it with the number of worker rows in _tv.
            g_ProdCnt = cbProdPerson.SelectedItems.Count;
            lbRegWorkCnt.Content = g_ProdCnt.ToString();
        }
        /// <summary>
        /// 불량추가
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void btnAddBadItems_Click(object s, MouseButtonEventArgs e)
        {
            // New rows start empty; the user picks a defect type and count inside the row.
            ucBadItem _badItem = new ucBadItem
            {
                Margin = new Thickness(0, 0, 0, 0),
                Height = 60
            };
            // The delete handler is attached per row, so each closure removes only its own row.
            _badItem.btnClear.MouseLeftButtonUp += (ss, ee) =>
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show("선택한 항목을 삭제하시겠습니까? 삭제 후에는 복구할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The row is only collapsed and stays in _spBad; leaving badList is what keeps
                    // it out of counts and saves. The remaining rows are renumbered by list
                    // position: with rows 1, 2 and 3, deleting row 2 makes the old row 3 become 2.
                    _badItem.Visibility = Visibility.Collapsed;
                    badList.Remove(_badItem);
                    for (int i = 0; i < badList.Count; i++)
                    {
                        badList[i].lbNo.Content = (i + 1).ToString();
                    }
                }
            };

            // The number is the row's position in badList, while Insert(0) shows the newest row on
            // top.
            _badItem.lbNo.Content = (badList.Count + 1).ToString();
            _spBad.Children.Insert(0, _badItem);
            badList.Add(_badItem);
        }
        /// <summary>
        /// 작업자입력수량, 불량 수량에 대한 합계를 계산한다.
        /// </summary>
        private void CalcCount()
        {
            // Worked example: worker rows of 40 and 60 give 100 gathered, and defect rows of 3 and
            // 2 give 5 bad, so ok becomes 95. Every _tv node must hold an XPCWORKER and every
            // defect label an integer, or this throws to the caller.
            int _getOK = 0;
            for (int i = 0; i < _tv.Nodes.Count; i++)
            {
                XPCWORKER worker = _tv.Nodes[i].Content as XPCWORKER;
                _getOK += worker.worker_qty;
            }
            g_OkCnt = _getOK;
            g_BadCnt = 0;
            foreach (ucBadItem badItem in badList)
            {
                g_BadCnt += Convert.ToInt32(badItem.lbBadCount.Content.ToString());
            }
            lbGatheringCount.Content = g_OkCnt.ToString();
            lbBadqty.Content = g_BadCnt.ToString();
            // g_OkCnt is reused here and now holds net good units, which both ok labels show.
            g_OkCnt = g_OkCnt - g_BadCnt;
            lbOkqty.Content = g_OkCnt.ToString();
            lbRegOkCnt.Content = g_OkCnt.ToString();
            lbRegBadCnt.Content = g_BadCnt.ToString();
            // The worker count is the number of worker rows, replacing any count set from the
            // combo selection.
            lbRegWorkCnt.Content = _tv.Nodes.Count.ToString();
            // The pending quantity is reset so the next worker starts from zero.
            lbUpdateCount.Content = "0";
            //만약 우리가 생산한 수량이 오히려 - 가 되는 경우는 입력하는 사람이 잘못 기입한 경우이다.
            if (g_OkCnt < 0)
            {
                // The button chosen is not read, and the negative counts stay on the labels.
                DevExpress.Xpf.Core.DXMessageBox.Show("수량을 잘못 기입하였습니다. \n생산수량보다 불량수량이 많습니다", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question);

            }
        }

        private void btnAddUnoperItems_Click(object sender, MouseButtonEventArgs e)
        {
            // Stop rows are built like defect rows but 50 high instead of 60.
            ucUnoperItem _unoperItem = new ucUnoperItem
            {
                Margin = new Thickness(0, 0, 0, 0),
                Height = 50
            };
            // Same delete pattern as defect rows: collapse, drop from unoperList, renumber by list
            // position.
            _unoperItem.btnClear.MouseLeftButtonUp += (ss, ee) =>
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show("선택한 항목을 삭제하시겠습니까? 삭제 후에는 복구할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _unoperItem.Visibility = Visibility.Collapsed;
                    unoperList.Remove(_unoperItem);
                    for (int i = 0; i < unoperList.Count; i++)
                    {
                        unoperList[i].lbNo.Content = (i + 1).ToString();
                    }
                }
            };
            _unoperItem.lbNo.Content = (unoperList.Count + 1).ToString();
            // Unlike loaded rows, which GetStopInfo inserts at the top, new stop rows are appended
            // at the bottom.
            _spUnoper.Children.Add(_unoperItem);
            unoperList.Add(_unoperItem);
        }

        private void btnWorkFinishClose_Click(object sender, MouseButtonEventArgs e)
        {
            // Closes the host window without saving anything.
            Window.GetWindow(this).Close();
        }

        private void btnSaveAll_Click(object sender, RoutedEventArgs e)
        {
            // Forced completion finishes the order whatever quantity remains.
            SubulSaveForceComplete();

        }

        private void btnPRdSave_Click(object sender, RoutedEventArgs e)
        {
            // Normal save, which marks the order partly or fully complete from the remaining
            // quantity.
            SubulSave();
        }
        /// <summary>
        /// 작업자 추가
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddWorker_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row is tied to the order's pw number.
                XPCWORKER _xp = new XPCWORKER();
                _xp.pw_no = _resOrder.sPwNo;


                // Only an item picked from the list counts. With no selected item, the message
                // below is shown instead.
                if (cbProdPerson.SelectedItem is ComboBoxEditItem)
                {
                    _xp.worker_id = (cbProdPerson.SelectedItem as ComboBoxEditItem).Tag.ToString();
                    _xp.worker_nm = cbProdPerson.Text;
                    // Convert.ToInt32 parses the touch pad value from the label. Text that is not
                    // a number throws into the catch, and no row is added.
                    _xp.worker_qty = Convert.ToInt32(lbUpdateCount.Content);

                    _tv.Nodes.Add(new TreeListNode() { Content = _xp });
                    cbProdPerson.Text = "";
                    lbUpdateCount.Content = "0";
                    // This running total is replaced by CalcCount in finally, which recomputes it
                    // along with the ok and bad figures.
                    int _totalCnt = 0;
                    for (int i = 0; i < _tv.Nodes.Count; i++)
                    {
                        _totalCnt += (_tv.Nodes[i].Content as XPCWORKER).worker_qty;
                    }
                    lbGatheringCount.Content = _totalCnt.ToString();
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("저장할 작업자 이름과 수량을 기입하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }

            }
            catch (Exception ex)
            {

                DevExpress.Xpf.Core.DXMessageBox.Show("[작업자 추가] " + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Question);
            }
            finally
            {
                // The recount runs after success, an error or a missing selection.
                CalcCount();
            }

        }

        private void btnDelWorker_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The loop runs backwards so RemoveAt does not shift rows not yet visited.
                for (int i = _tv.Nodes.Count - 1; i >= 0; i--)
                {
                    if (_tv.Nodes[i].IsChecked == true)
                    {
                        _tv.Nodes.RemoveAt(i);
                    }
                }
            }
            catch
            {

            }
            finally
            {
                // Totals are recomputed even if a removal failed partway.
                CalcCount();
            }

        }

        private void btnBadSave_Click(object sender, EventArgs e)
        {
            //기존 항목은 지우고
            try
            {
                // Every row is checked before the server rows are deleted, so a row with nothing
                // selected in cbBadItems keeps the saved defects in place.
                if (badList.Exists(b => !b.bDeleted && !(b.cbBadItems.SelectedItem is ComboBoxEditItem)))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("불량유형을 선택하여 주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // Server rows are deleted before the new ones are written. With badList empty
                // this clears them, so removing every row on screen removes the saved defects.
                _fms.DelBad(lbOrderNum.Content.ToString(), _resOrder.sPwNo);
                if (badList.Count > 0)
                {
                    foreach (ucBadItem badItem in badList)
                    {
                        if (badItem.bDeleted == false)
                        {
                            // Each kept row is written with today's date, the combo item's Content
                            // and Tag as name and code, and the count parsed from its label.
                            _fms.SetBad(_resOrder.wo_no, DateTime.Now.ToString("yyyy-MM-dd"),
                                (((badItem.cbBadItems.SelectedItem) as ComboBoxEditItem).Content).ToString(),
                                (((badItem.cbBadItems.SelectedItem) as ComboBoxEditItem).Tag).ToString(), Convert.ToInt32(badItem.lbBadCount.Content.ToString()),
                                _resOrder.fac_cd, _resOrder.wc_cd, _resOrder.sPwNo);
                        }
                    }
                    // Reloading replaces the screen rows with what the server now holds,
                    // renumbered, and CalcCount then recomputes the totals from them.
                    GetBadInfo();
                    CalcCount();


                }
                else
                {
                    // The recount runs first so the totals drop the removed defects before the
                    // message is shown.
                    CalcCount();
                    DevExpress.Xpf.Core.DXMessageBox.Show("추가할 항목이 없습니다.?\n불량내역을 추가후 저장을 누르세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("[불량저장] " + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        private void btnStopSave_Click(object sender, EventArgs e)
        {
            //기존 항목은 지우고
            // Every kept row is checked before DelStop, so a negative span or a row without a
            // stop type leaves the saved stops in place.
            foreach (ucUnoperItem unoperItem in unoperList)
            {
                // The (int) cast truncates toward zero, so 09:00 to 08:59:30 is -0.5 minutes,
                // becomes 0 and passes; only spans of a full minute or more negative are caught.
                if (unoperItem.bDeleted == false && (int)(unoperItem.deEndTime.DateTime - unoperItem.deStartTime.DateTime).TotalMinutes < 0)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("시작시간과 종료시간을 잘못기입하였습니다.?\n다시 넣어주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                if (unoperItem.bDeleted == false && !(unoperItem.cbUnoperItems.SelectedItem is ComboBoxEditItem))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("비가동유형을 선택하여 주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            // The validation loop sits outside this try, so only the server calls and row building
            // are caught here.
            try
            {
                // This uses the same delete-then-insert pattern, and with every row removed it
                // clears the saved stops. The finally block then reloads what the server holds.
                _fms.DelStop(_resOrder.wo_no, _resOrder.sPwNo);
                if (unoperList.Count > 0)
                {
                    foreach (ucUnoperItem unoperItem in unoperList)
                    {
                        //삭제된건 삭제
                        if (unoperItem.bDeleted == false)
                        {
                            // Minutes are truncated: 09:00 to 09:45:50 gives 45.
                            TimeSpan _ts = unoperItem.deEndTime.DateTime - unoperItem.deStartTime.DateTime;
                            int _minute = (int)_ts.TotalMinutes;

                            // Each stop carries the order's work centre, factory, dn_bc, order and
                            // pw numbers, with the current time as its stop date.
                            XPCUNOPER _pc = new XPCUNOPER
                            {
                                UOP_StartDt = _util.lorratixDateTime(unoperItem.deStartTime.DateTime),
                                UOP_EndDt = _util.lorratixDateTime(unoperItem.deEndTime.DateTime),
                                UOP_StopMin = _minute,
                                UOP_StopCdName = ((unoperItem.cbUnoperItems.SelectedItem) as ComboBoxEditItem).Content.ToString(),
                                UOP_StopCd = ((unoperItem.cbUnoperItems.SelectedItem) as ComboBoxEditItem).Tag.ToString(),
                                UOP_WcCd = _resOrder.wc_cd,
                                UOP_FacCd = _resOrder.fac_cd,
                                UOP_DnBc = _resOrder.dn_bc,
                                UOP_WoNo = _resOrder.wo_no,
                                UOP_PwNo = _resOrder.sPwNo,
                                UOP_StopDt = _util.lorratixDate(DateTime.Now.ToString()),
                                UOP_RegID = UserInfo.ID

                            };
                            _fms.SetStop(_pc);

                        }
                    }

                }
                else
                {
                    // DelStop has already run by this point, so this message follows the clearing
                    // of the saved stops.
                    DevExpress.Xpf.Core.DXMessageBox.Show("추가할 항목이 없습니다.?\n불량내역을 추가후 저장을 누르세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }

            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("[정지저장] " + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Reloading from the server runs after success or failure, so the panel shows what
                // was actually stored.
                GetStopInfo();
            }


        }
    }
}

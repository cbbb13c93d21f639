/*
 * Runs the work-finish screen for one work order. The constructor fills labels from the order and
 * seeds the produced quantity from a gathered count scaled by the item's cavity. It then loads the
 * worker list and the stored bad and stop rows, and works out OK and bad counts. Users add, remove
 * and save bad and stop rows; the save handlers delete the stored rows for the order and work
 * number, rewrite the listed ones, and reload from storage. Both final saves write a production
 * result from the register labels, then link the stored bad and stop rows, set the order state,
 * end the work and close the window.
 */
using DevExpress.Xpf.Editors;
using SOLMERIO.Controller;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SOLMERIO.Contents.WorkFinish
{
    /// <summary>
    /// ucWorkFinish.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucWorkFinish : UserControl
    {
        /// <summary>
        /// _fms is used for the worker list and for reading, deleting and writing bad and stop
        /// rows; _fmt for the production result, its bad and stop links, and the order state.
        /// </summary>
        FromMs _fms = new FromMs();
        /// <summary>
        /// Mirrors the bad rows shown in _spBad. Each new row's number is the list count plus one,
        /// and CalcCount sums the quantities of every row in this list.
        /// </summary>
        List<ucBadItem> badList = new List<ucBadItem>();
        List<ucUnoperItem> unoperList = new List<ucUnoperItem>();
        FMyTMs _fmt = new FMyTMs( );
        XMESWORKORDER _resOrder;
        lorratixUtil _util = new lorratixUtil();
        /// <summary>
        /// Set by CalcCount and by the worker selection handler; g_OkCnt ends as the produced
        /// quantity minus the bad total.
        /// </summary>
        int g_BadCnt, g_OkCnt, g_ProdCnt;

        /// <summary>
        /// Sets up only the XAML; _resOrder stays null, and most loading and saving methods below
        /// read it.
        /// </summary>
        public ucWorkFinish()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Order matters here: the order labels are set first because GetBadInfo and GetStopInfo
        /// read lbOrderNum. GetCount seeds lbUpdateCount, which CalcCount reads. GetInitInfo loads
        /// the bad rows before CalcCount sums them.
        /// </summary>
        public ucWorkFinish(XMESWORKORDER resOrder)
        {
            InitializeComponent();
            _resOrder = resOrder;
            lbOrderNum.Content = _resOrder.wo_no.ToString( );
            lbItmCode.Content = _resOrder.sItmCode.ToString( );
            lbItmName.Content = _resOrder.sItmName.ToString( );
            lbGoalQty.Content = _resOrder.wo_qty.ToString( );
            lbRemainQty.Content = _resOrder.rem_qty.ToString( );
            lbPwNo.Content = _resOrder.sPwNo.ToString( );
            // The date editor starts at today; lbRegDate copies its text below, and later edits
            // reach it through deRegDate_EditValueChanged.
            deRegDate.Text = DateTime.Now.ToString( "yyyy-MM-dd" );
            lbRegWorkId.Content = UserInfo.ID;
            // The gathered count seeds the produced-quantity label. lbOkqty gets it too, but
            // CalcCount overwrites that label with produced minus bad.
            lbGatheringCount.Content = GetCount( );
            lbUpdateCount.Content = lbGatheringCount.Content;
            lbOkqty.Content = lbGatheringCount.Content;
            GetInitInfo( );
            CalcCount( );

            // These register labels, with the count and worker labels, are what SubulSave and
            // SubulSaveForceComplete read to build the result record.
            lbRegDate.Content = deRegDate.Text;
            lbRegId.Content = UserInfo.ID;
            lbRegItemCd.Content = _resOrder.itm_id.ToString( );
        }

        /// <summary>
        /// Asks XPCDATA_GET for the count of the order's work center since the order start date,
        /// then multiplies the first row's count by the item's cavity. For example, a count of 120
        /// with cvt 4 gives "480". A cvt of 0, or no matching item row, leaves cavity at 1. No rows
        /// gives "0", and any exception, such as an unparsable sSDt, also gives "0".
        /// </summary>
        private string GetCount()
        {
            try
            {
                XPCCOUNT inparam = new XPCCOUNT( );
                inparam.DAT_IP = "";
                inparam.IOT_Code = _resOrder.wc_cd;
                inparam.DAT_StartDT = DateTime.Parse( _resOrder.sSDt );

                var list = XProc.GetProc<XPCCOUNT>( eSP.XPCDATA_GET, inparam );

                if (list == null || list.Count == 0) return "0";

                // The item is looked up by name among usable items; the name is escaped before
                // being concatenated into the query, and a null name is sent as empty.
                var table = DBMySQL.mGetDT( "SELECT cvt FROM basic_item WHERE sName = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString( _resOrder.sItmName ?? "" ) + "' AND bUsable = 1" );
                int cavity = 1;
                if (table != null)
                {
                    List<XMESCAVITY> xCavity = DBMySQL.mDT2List<XMESCAVITY>( table );
                    if (xCavity.Count > 0)
                    {
                        if (xCavity[0].cvt == 0)
                        {
                            cavity = 1;
                        }
                        else
                        {
                            cavity = xCavity[0].cvt;
                        }
                    }
                }
                // Only the first returned row is used; any further rows are ignored.
                return (list[0].count * cavity).ToString();
            }
            catch
            {
                return "0";
            }
        }

        /// <summary>
        /// Rebuilds the stop rows from storage. It clears the list and panel first, so repeated
        /// calls don't stack duplicates. Any exception is swallowed, which can leave a partly built
        /// list.
        /// </summary>
        private void GetStopInfo()
        {
            try
            {
                if (unoperList.Count > 0) { unoperList.Clear( ); _spUnoper.Children.Clear( ); }
                XPCUNOPER unoper = new XPCUNOPER( ) { UOP_WoNo = lbOrderNum.Content.ToString( ), UOP_PwNo = _resOrder.sPwNo };
                List<XPCUNOPER> stopList = _fms.GetStop( unoper );
                if (stopList != null)
                {
                    foreach (XPCUNOPER item in stopList)
                    {
                        ucUnoperItem uc = new ucUnoperItem( );
                        // Numbered in load order (1, 2, 3…). Each row is inserted at index 0, so
                        // later rows appear above earlier ones and the numbers descend from the
                        // top.
                        uc.lbNo.Content = (unoperList.Count + 1).ToString( );
                        uc.cbUnoperItems.Text = item.UOP_StopCdName.ToString( );
                        uc.deStartTime.Text = Convert.ToDateTime( item.UOP_StartDt ).ToString( "yyyy-MM-dd HH:mm" );
                        uc.deEndTime.Text = Convert.ToDateTime( item.UOP_EndDt ).ToString( "yyyy-MM-dd HH:mm" );
                        _spUnoper.Children.Insert( 0, uc );
                        unoperList.Add( uc );
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same rebuild pattern as GetStopInfo, but without its own try. Exceptions reach the
        /// caller: GetInitInfo swallows them and btnBadSave_MouseLeftButtonUp shows them.
        /// </summary>
        private void GetBadInfo()
        {
            if (badList.Count > 0) { badList.Clear( ); _spBad.Children.Clear( ); }

            XPCBAD xPCBAD = new XPCBAD( ) { XBD_WoNo = lbOrderNum.Content.ToString( ), XBD_PwNo = _resOrder.sPwNo };
            List<XPCBAD> bad = _fms.GetBadInfo( xPCBAD );

            if (bad != null)
            {
                foreach (XPCBAD item in bad)
                {
                    ucBadItem uc = new ucBadItem( );
                    uc.lbNo.Content = (badList.Count + 1).ToString( );
                    uc.cbBadItems.Text = item.XBD_Name;
                    uc.lbBadCount.Content = item.XBD_Qty.ToString( );
                    _spBad.Children.Insert( 0, uc );
                    badList.Add( uc );
                }
            }
        }

        /// <summary>
        /// Fills the worker combo with name as Content and code as Tag; the selection handler later
        /// reads the Tag. Bad and stop rows are loaded only when the worker list is not null. An
        /// exception skips the remaining steps silently.
        /// </summary>
        private void GetInitInfo()
        {
            try
            {
                if (cbProdPerson.Items.Count > 0)
                {
                    cbProdPerson.Items.Clear( );
                }

                List<XPCEMPLOYEE> xXPCEMPLOYEE = _fms.GetProdPerson( );
                if (xXPCEMPLOYEE != null)
                {
                    foreach (XPCEMPLOYEE item in xXPCEMPLOYEE)
                    {
                        cbProdPerson.Items.Add( new ComboBoxEditItem( ) { Content = item.XEP_Name, Tag = item.XEP_Cd } );
                    }
                    GetBadInfo( );
                    GetStopInfo( );
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Normal completion. p_worker_cnt converts lbRegWorkCnt, so a non-numeric label throws and
        /// lands in the catch as a message. When SetProductResult returns false, nothing else runs
        /// and the window stays open.
        /// </summary>
        private void SubulSave()
        {
            try
            {
                if(DevExpress.Xpf.Core.DXMessageBox.Show( "저장하시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.Yes )
                {
                    XMESPRODUCTRESULT _prInput = new XMESPRODUCTRESULT( )
                    {
                        p_pw_no = _resOrder.sPwNo,
                        p_pw_grp_no = "",
                        p_wrk_dt = DateTime.Now.ToString( "yyyy-MM-dd" ),
                        p_wo_no = lbOrderNum.Content.ToString( ),
                        p_itm_id = lbRegItemCd.Content.ToString( ),
                        p_ok_qty = lbRegOkCnt.Content.ToString( ),
                        p_bad_qty = lbRegBadCnt.Content.ToString( ),
                        p_worker_id = lbRegWorkId.Content.ToString( ),
                        p_worker_cnt = Convert.ToInt32( lbRegWorkCnt.Content.ToString( ) ),
                        rl_wc_cd = _resOrder.wc_cd,
                        p_reg_id = lbRegId.Content.ToString( )
                    };

                    if (_fmt.SetProductResult( _prInput ))
                    {
                        /**세팅 되었으면 **/
                        string set_stat = "100";
                        // The status stays "100" unless the OK quantity covers the remaining
                        // quantity. For example, rem_qty 50 with ok 60 gives "300", while ok 40
                        // keeps "100".
                        if (_resOrder.rem_qty <= Convert.ToInt32( _prInput.p_ok_qty )) set_stat = "300";
                        // Bad and stop rows are linked to the result first; only then are the
                        // remaining quantity, the order status and the work end set.
                        CompleteBad( _prInput );
                        CompleteUnoper( _prInput );
                        _fmt.SetWorkRemQty( _prInput ); //작업지시 잔량 재 세팅
                        _fmt.SetWorkComplete( _prInput.p_wo_no, set_stat ); //작업지시 상태 완료로 세팅
                        _fmt.SetEndWork( _prInput.p_pw_no ); //작업지시에서 넘어온 생성된 작업지시 최종 종료
                        Window.GetWindow( this ).Close( );
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show( "[수불에러1] " +ex.Message );
            }
        }
        /// <summary>
        /// Forced completion builds the same record as SubulSave. On success it skips the
        /// remaining-quantity update and calls SetWorkCompleteAll whatever the quantities.
        /// </summary>
        private void SubulSaveForceComplete()
        {
            try
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show( "강제완료 처리 하시겠습니까?\n완료 후에는 재작업 할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.Yes)
                {
                    XMESPRODUCTRESULT _prInput = new XMESPRODUCTRESULT( )
                    {
                        p_pw_no = _resOrder.sPwNo,
                        p_pw_grp_no = "",
                        p_wrk_dt = DateTime.Now.ToString( "yyyy-MM-dd" ),
                        p_wo_no = lbOrderNum.Content.ToString( ),
                        p_itm_id = lbRegItemCd.Content.ToString( ),
                        p_ok_qty = lbRegOkCnt.Content.ToString( ),
                        p_bad_qty = lbRegBadCnt.Content.ToString( ),
                        p_worker_id = lbRegWorkId.Content.ToString( ),
                        p_worker_cnt = Convert.ToInt32( lbRegWorkCnt.Content.ToString( ) ),
                        rl_wc_cd = _resOrder.wc_cd,
                        p_reg_id = lbRegId.Content.ToString( )
                    };

                    if (_fmt.SetProductResult( _prInput ))
                    {
                        /**세팅 되었으면 **/
                        CompleteBad( _prInput );
                        CompleteUnoper( _prInput );
                        _fmt.SetWorkCompleteAll( _prInput.p_wo_no ); //작업지시 상태 완료로 세팅
                        _fmt.SetEndWork( _prInput.p_pw_no ); //작업지시에서 넘어온 생성된 작업지시 최종 종료
                        Window.GetWindow( this ).Close( );
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show( "[수불에러2] " + ex.Message );
            }
        }

        /// <summary>
        /// Re-reads the stored bad rows rather than the on-screen ones, so rows not yet saved with
        /// the bad-save button are not linked. The production result must already be written, since
        /// each row is tied to its work number.
        /// </summary>
        private void CompleteBad(XMESPRODUCTRESULT _pr)
        {
            XPCBAD xBad = new XPCBAD( ) { XBD_WoNo = lbOrderNum.Content.ToString( ), XBD_PwNo = _pr.p_pw_no };
            List<XPCBAD> tmBadList = _fms.GetBadInfo( xBad );
            if (tmBadList != null)
            {
                // Its return value is discarded; it is called once before the per-row SetResultBad
                // calls.
                _fmt.GetBadNo( );
                int _seq = 0;
                foreach (var itm in tmBadList)
                {
                    // Each bad row gets the next sequence number, starting at 0. An empty result
                    // means nothing was linked, so the bad row is not marked.
                    string is_res = _fmt.SetResultBad( _pr.p_pw_no, _seq++, itm.XBD_Bc, itm.XBD_Qty );
                    if (is_res != "") _fms.SetBadResult( _pr.p_wo_no, itm.XBD_Bc, is_res, _pr.p_pw_no );
                }
            }
        }
        /// <summary>
        /// Mirrors CompleteBad for stop rows read back from storage. Each row's start and end are
        /// sent as minute-precision text with its stop code and minutes, numbered from 0.
        /// </summary>
        private void CompleteUnoper(XMESPRODUCTRESULT _pr)
        {
            XPCUNOPER uno = new XPCUNOPER( ) { UOP_WoNo = lbOrderNum.Content.ToString( ), UOP_PwNo = _pr.p_pw_no };
            List<XPCUNOPER> tmUnoperList = _fms.GetStop( uno );
            if (tmUnoperList != null)
            {
                _fmt.GetStopNo( );
                int _seq = 0;
                foreach (var itm in tmUnoperList)
                {
                    string _sttime = Convert.ToDateTime( itm.UOP_StartDt ).ToString( "yyyy-MM-dd HH:mm" );
                    string _entime = Convert.ToDateTime( itm.UOP_EndDt ).ToString( "yyyy-MM-dd HH:mm" );
                    string _stdate = Convert.ToDateTime( itm.UOP_StopDt ).ToString( "yyyy-MM-dd HH:mm" );
                    
                    string is_res = _fmt.SetResultStop( _pr.p_pw_no, _seq++, itm.UOP_StopCd, itm.UOP_StopMin, _sttime, _entime ); //생산실적  
                    // Only a non-empty result from SetResultStop leads to SetStopResult, which is
                    // keyed by the row's UOP_SeqCd.
                    if (is_res != "") _fms.SetStopResult( itm.UOP_SeqCd, is_res, _pr.p_pw_no, itm.UOP_StopCd ); //정지실적
                }
            }
        }

        private void deRegDate_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // A cleared or unparsable date leaves the label as it was.
            if (DateTime.TryParse( deRegDate.Text, out DateTime regDate ))
                lbRegDate.Content = regDate.ToString( "yyyy-MM-dd" );
        }

        /// <summary>
        /// The touch pad value replaces the produced quantity, and the OK and bad counts are then
        /// recalculated from it.
        /// </summary>
        private void btnShowTouchPad_Click(object sender, RoutedEventArgs e)
        {
            lbUpdateCount.Content = TouchPadControl.GetValue( ).ToString( );
            CalcCount( );
        }

        private void cbProdPerson_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The worker count is the number of checked people. The worker id comes only from the
            // single SelectedItem; with nobody checked it falls back to the logged-in user.
            g_ProdCnt = cbProdPerson.SelectedItems.Count;
            lbRegWorkCnt.Content = g_ProdCnt.ToString( );
            lbRegWorkId.Content = (cbProdPerson.SelectedItem as ComboBoxEditItem)?.Tag.ToString( ) ?? UserInfo.ID;
        }

        /// <summary>
        /// Adds an empty bad row at the top of the panel with its own delete handler. Counts are
        /// not recalculated until the next save.
        /// </summary>
        private void btnAddBadItems_Click(object s, MouseButtonEventArgs e)
        {
            ucBadItem uc = new ucBadItem( ) { Margin = new Thickness( 0, 0, 0, 0 ), Height = 60 };
            uc.btnClear.MouseLeftButtonUp += ( ss, ee ) =>
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show( "선택한 항목을 삭제하시겠습니까? 삭제 후에는 복구할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.Yes)
                {
                    // The control is only collapsed, not removed from _spBad. Removing it from
                    // badList is what drops it from sums, saves and renumbering.
                    uc.Visibility = Visibility.Collapsed;
                    badList.Remove( uc );
                    for (int i = 0; i < badList.Count; i++)
                    {
                        // Renumbering follows list order, so with rows inserted at the top the
                        // highest number sits at the top.
                        badList[i].lbNo.Content = (i + 1).ToString( );
                    }
                }
            };
            uc.lbNo.Content = (badList.Count + 1).ToString( );
            _spBad.Children.Insert( 0, uc );
            badList.Add( uc );
        }
        /// <summary>
        /// Produced quantity minus the sum of every listed bad row's quantity. For example, 100
        /// produced with bad rows of 3 and 5 gives bad 8 and OK 92. Any non-numeric label makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void CalcCount()
        {
            g_OkCnt = Convert.ToInt32( lbUpdateCount.Content );
            g_BadCnt = 0;
            foreach (var item in badList)
            {
                g_BadCnt += Convert.ToInt32( item.lbBadCount.Content.ToString( ) );
            }
            lbBadqty.Content = g_BadCnt.ToString( );
            g_OkCnt -= g_BadCnt;
            lbOkqty.Content = g_OkCnt.ToString( );
            lbRegOkCnt.Content = g_OkCnt.ToString( );
            lbRegBadCnt.Content = g_BadCnt.ToString( );
            if (g_OkCnt < 0)
            {
                // The labels are already written when this warns, so a negative OK count stays on
                // screen and in the register label; the dialog's answer is ignored.
                DevExpress.Xpf.Core.DXMessageBox.Show( "수량을 잘못 기입하였습니다. \n생산수량보다 불량수량이 많습니다", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question );
            }
        }

        /// <summary>
        /// Stored stops are deleted only when the list has rows; an empty list shows a message and
        /// leaves them alone.
        /// </summary>
        private void btnStopSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (unoperList.Count > 0)
                {
                    _fms.DelStop( _resOrder.wo_no, _resOrder.sPwNo ); //정지시간과 비가동 시간 삭제
                    foreach (var item in unoperList)
                    {
                        if (!item.bDeleted)
                        {
                            TimeSpan ts = item.deEndTime.DateTime - item.deStartTime.DateTime;
                            // The cast truncates toward zero: 90.5 minutes becomes 90, and −0.5
                            // becomes 0, which passes the check below.
                            int diffMin = (int)ts.TotalMinutes;
                            if (diffMin < 0)
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show( "시작시간과 종료시간을 잘못기입하였습니다.?\n다시 넣어주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand );
                                // Returning here leaves the stored rows already deleted and any
                                // earlier rows already written.
                                return;
                            }
                            XPCUNOPER uop = new XPCUNOPER( )
                            {
                                UOP_StopCd = "",
                                UOP_StopCdName = item.cbUnoperItems.Text,
                                UOP_StartDt = _util.lorratixDateTime( item.deStartTime.DateTime ),
                                UOP_EndDt = _util.lorratixDateTime( item.deEndTime.DateTime ),
                                UOP_WcCd = _resOrder.wc_cd,
                                UOP_FacCd = _resOrder.fac_cd,
                                UOP_DnBc = _resOrder.dn_bc,
                                UOP_WoNo = _resOrder.wo_no,
                                UOP_StopDt = _util.lorratixDate( DateTime.Now.ToString( ) ),
                                UOP_RegID = UserInfo.ID
                            };
                            _fms.SetStop( uop );
                        }
                    }
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show( "추가할 항목이 없습니다.?\n불량내역을 추가후 저장을 누르세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Question );
                }
            }
            catch
            {
            }
            finally
            {
                // This runs even after the early return or a swallowed exception, so the screen
                // always ends showing what is stored.
                GetStopInfo( );
            }
        }

        /// <summary>
        /// Stop rows are appended at the end of the panel, unlike bad rows, so their numbers ascend
        /// from the top.
        /// </summary>
        private void btnAddUnoperItems_Click(object sender, MouseButtonEventArgs e)
        {
            ucUnoperItem uc = new ucUnoperItem( ) { Margin = new Thickness( 0, 0, 0, 0 ), Height = 50 };
            uc.btnClear.MouseLeftButtonUp += ( ss, ee ) =>
            {
                if (DevExpress.Xpf.Core.DXMessageBox.Show( "선택한 항목을 삭제하시겠습니까? 삭제 후에는 복구할 수 없습니다.", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question ) == MessageBoxResult.Yes)
                {
                    uc.Visibility = Visibility.Collapsed;
                    // As with bad rows, the control stays collapsed in _spUnoper; only its removal
                    // from unoperList excludes it from saving.
                    unoperList.Remove( uc );
                    for (int i = 0; i < unoperList.Count; i++)
                    {
                        unoperList[i].lbNo.Content = (i + 1).ToString( );
                    }
                }
            };
            uc.lbNo.Content = (unoperList.Count + 1).ToString( );
            _spUnoper.Children.Add( uc );
            unoperList.Add( uc );
        }

        private void btnWorkFinishClose_Click(object sender, MouseButtonEventArgs e)
        {
            Window.GetWindow( this ).Close( );
        }

        private void btnBadSave_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Every row is checked before anything is deleted, so a row without a bad type
                // keeps the saved rows in place.
                if (badList.Exists( b => !b.bDeleted && !(b.cbBadItems.SelectedItem is ComboBoxEditItem) ))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show( "불량유형을 선택하여 주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning );
                    return;
                }
                // This is delete-then-rewrite, as for stops. The listed rows replace everything
                // saved for this order and work number, so removing every row clears them too.
                _fms.DelBad( lbOrderNum.Content.ToString( ), _resOrder.sPwNo );
                if (badList.Count > 0)
                {
                    foreach (var itm in badList)
                    {
                        if (!itm.bDeleted)
                        {
                            // Each kept row writes the bad type's name (Content), its code (Tag)
                            // and the quantity label, dated today.
                            _fms.SetBad(
                                _resOrder.wo_no
                              , DateTime.Now.ToString( "yyyy-MM-dd" )
                              , (itm.cbBadItems.SelectedItem as ComboBoxEditItem).Content.ToString( )
                              , (itm.cbBadItems.SelectedItem as ComboBoxEditItem).Tag.ToString( )
                              , Convert.ToInt32( itm.lbBadCount.Content.ToString( ) )
                              , _resOrder.fac_cd
                              , _resOrder.wc_cd
                              , _resOrder.sPwNo );
                        }
                    }
                    // The rebuild replaces badList with the stored rows before the recount, so
                    // rows skipped as deleted drop out of the totals.
                    GetBadInfo( );
                    CalcCount( );
                }
                else
                {
                    // With no rows, the stored rows were already deleted above, so the recount
                    // gives a bad total of 0 and OK equal to produced.
                    CalcCount( );
                    DevExpress.Xpf.Core.DXMessageBox.Show( "추가할 항목이 없습니다.?\n불량내역을 추가후 저장을 누르세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Question );
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show( "[불량저장] " + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Error );
            }
        }

        private void btnStopSave_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Every row is checked before anything is deleted, so a wrong time or a row
            // without a stop type keeps the saved rows in place.
            foreach (var item in unoperList)
            {
                // The time check runs before the bDeleted test, so a row marked deleted with a
                // reversed time still blocks the save.
                if ((int)(item.deEndTime.DateTime - item.deStartTime.DateTime).TotalMinutes < 0)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show( "시작시간과 종료시간을 잘못기입하였습니다.?\n다시 넣어주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand );
                    return;
                }
                if (!item.bDeleted && !(item.cbUnoperItems.SelectedItem is ComboBoxEditItem))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show( "비가동유형을 선택하여 주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning );
                    return;
                }
            }
            try
            {
                // All saved stop rows for this order are deleted first, then every row still
                // listed is written again. The on-screen list therefore becomes the full record,
                // and removing every row clears it.
                _fms.DelStop( _resOrder.wo_no, _resOrder.sPwNo ); //정지시간과 비가동 시간 삭제
                if (unoperList.Count > 0)
                {
                    foreach (var item in unoperList)
                    {
                        // The truncated minute difference is stored as UOP_StopMin for each kept
                        // row.
                        TimeSpan ts = item.deEndTime.DateTime - item.deStartTime.DateTime;
                        int diffMin = (int)ts.TotalMinutes;
                        if (!item.bDeleted)
                        {
                            XPCUNOPER uop = new XPCUNOPER( )
                            {
                                UOP_StartDt = _util.lorratixDateTime( item.deStartTime.DateTime ),
                                UOP_EndDt = _util.lorratixDateTime( item.deEndTime.DateTime ),
                                UOP_StopMin = diffMin,
                                UOP_StopCdName = (item.cbUnoperItems.SelectedItem as ComboBoxEditItem).Content.ToString( ),
                                UOP_StopCd = (item.cbUnoperItems.SelectedItem as ComboBoxEditItem).Tag.ToString( ),
                                UOP_WcCd = _resOrder.wc_cd,
                                UOP_FacCd = _resOrder.fac_cd,
                                UOP_DnBc = _resOrder.dn_bc,
                                UOP_WoNo = _resOrder.wo_no,
                                UOP_StopDt = _util.lorratixDate( DateTime.Now.ToString( ) ),
                                UOP_PwNo = _resOrder.sPwNo,
                                UOP_RegID = UserInfo.ID
                            };
                            _fms.SetStop( uop );
                        }
                    }
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show( "추가할 항목이 없습니다.?\n불량내역을 추가후 저장을 누르세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Question );
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show( "[정지저장] " + ex.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Error );
            }
            finally
            {
                // Reloads from storage whether the save succeeded, failed or showed the empty-list
                // message.
                GetStopInfo( );
            }
        }

        /// <summary>
        /// This button leads to forced completion, which marks the whole order complete.
        /// </summary>
        private void btnSaveAll_Click(object sender, RoutedEventArgs e)
        {
            SubulSaveForceComplete( );
        }

        /// <summary>
        /// This button leads to the normal completion path, whose status depends on the remaining
        /// quantity.
        /// </summary>
        private void btnPRdSave_Click(object sender, RoutedEventArgs e)
        {
            SubulSave();
        }
    }
}

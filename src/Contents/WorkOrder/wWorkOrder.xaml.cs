/*
 * Runs a work-order screen. The constructor fills the line, shift and factory combos from the
 * database, sets a one-month date range and starts a one-second clock. Searches pass the selected
 * combo tags and the two dates to SearchWorkOrder, which loads orders through FMyTMs, keeps those
 * dated inside the range and binds them to the grid. The grid's selected XMESWORKORDER feeds the
 * start, cancel, defect, stop and finish actions, each allowed only for certain stat_bc values.
 * Start and cancel rerun the search afterwards, and so do the finish dialogs when they unload. The
 * combos must be filled before any search runs, because every search casts their selected items.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using SOLMERIO.Contents.WorkFinish;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SOLMERIO.Contents.WorkOrder
{
    /// <summary>
    /// wWorkOrder.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class wWorkOrder : DXWindow
    {
        /// <summary>
        /// Shared by the three combo loaders for line, factory and common-code lookups.
        /// </summary>
        FromMs _lDb = new FromMs();
        /// <summary>
        /// Created in SetTimer; the Closed handler in the constructor reads it.
        /// </summary>
        DispatcherTimer timer;
        string g_factory = string.Empty;

        /// <summary>
        /// The combos are filled before the clock starts, so a database failure in a loader shows
        /// its message box before the window becomes interactive.
        /// </summary>
        public wWorkOrder()
        {            
            this.InitializeComponent();
            // The handler is attached before SetTimer creates the timer, but Closed can only fire
            // later, so timer is set by then. Hiding through btClose does not raise Closed, so the
            // clock keeps ticking while hidden.
            this.Closed += (s, e) =>
            {
                if (timer.IsEnabled) timer.Stop();
            };
            lbLoginName.Content = UserInfo.ID.ToString();
            GetInitDbinfo();
            SetTimer();
            StringBuilder sb = new StringBuilder(255);
            
            // Fills the two header labels from the FACTORY section of the local settings read by
            // Env.GetEnv.
            Env.GetEnv("FACTORY", "fac_nm", sb);
            fac_nm.Content = sb.ToString();
            Env.GetEnv("FACTORY", "wc_nm", sb);
            wc_nm.Content = sb.ToString();
        }

        #region 초기값 및 DB 정보가져오기
        /// <summary>
        /// Rebuilds the line combo: first a show-all entry, then one entry per line row, each
        /// tagged with its code, and selects index 0. That makes show-all the default filter.
        /// </summary>
        private void GetCbLine()
        {
            try
            {
                if (cbLine.Items.Count > 0)
                    cbLine.Items.Clear();

                var sl = _lDb.GetLineInfo();
                StringBuilder sb = new StringBuilder(255);
                Env.GetEnv("FACTORY", "wc_cd", sb);
                if (sl != null)
                {
                    // The show-all tag is the first three characters of the configured wc_cd. For
                    // example, "ABCDE" gives "ABC", and a value shorter than three characters is
                    // used whole. This prefix is what SearchWorkOrder receives as the line when
                    // nothing narrower is chosen.
                    cbLine.Items.Add(new ComboBoxEditItem()
                    {
                        Content = "- 전체보기 -",
                        Tag = sb.Length >= 3 ? sb.ToString().Substring(0, 3) : sb.ToString()
                    });
                    foreach (var a in sl)
                    {
                        cbLine.Items.Add(new ComboBoxEditItem()
                        {
                            Content = a.LIN_Name,
                            Tag = a.LIN_Cd
                        });
                    }

                    cbLine.SelectedIndex = 0;
                }
                else
                {
                    // A null result is treated as a configuration problem and leaves the combo
                    // empty. A later search would then fail on the null selected item.
                    DXMessageBox.Show("데이터베이스 설정을 확인하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
            }
            catch (Exception err) { MessageBox.Show("[GetCbLine] " + err.Message); }

        }

        /// <summary>
        /// Same pattern as GetCbLine for the day/night shift combo, loaded from common codes of
        /// group cDayNight. Its show-all entry carries an empty tag.
        /// </summary>
        private void GetCbDayNight()
        {
            try
            {
                if (cbJuya.Items.Count > 0)
                    cbJuya.Items.Clear();

                var sl = _lDb.GetCommonCd("cDayNight");
                if (sl != null)
                {
                    cbJuya.Items.Add(new ComboBoxEditItem()
                    {
                        Content = "- 전체보기 -",
                        Tag = ""
                    });
                    foreach (var a in sl)
                    {
                        cbJuya.Items.Add(new ComboBoxEditItem()
                        {
                            Content = a.COM_CodeName,
                            Tag = a.COM_Code
                        });
                    }

                    cbJuya.SelectedIndex = 0;
                }
                else
                {
                    DXMessageBox.Show("데이터베이스 설정을 확인하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
            }
            catch (Exception err) { MessageBox.Show("[GetCbDayNight] " + err.Message); }
        }

        private void GetFactory()
        {
            StringBuilder sb = new StringBuilder(255);
            Env.GetEnv("FACTORY", "fac_cd", sb);
            g_factory = sb.ToString();
            if (g_factory == "")
                g_factory = "H01";
        }

        private void GetCbFactory()
        {
            try
            {
                if (cbFactory.Items.Count > 0)
                    cbFactory.Items.Clear();

                var sl = _lDb.GetFactory();
                if(sl != null)
                {
                    foreach (var a in sl)
                    {
                        cbFactory.Items.Add(new ComboBoxEditItem()
                        {
                            Content = a.FAC_Name,
                            Tag = a.FAC_Cd
                        });
                    }

                    // There is no "show all" entry for factories. The factory chosen at login is
                    // selected, else index 0, the first factory returned. If the list is empty,
                    // SelectedItem stays null and the search casts below would throw.
                    StringBuilder sb = new StringBuilder(255);
                    Env.GetEnv("FACTORY", "fac_cd", sb);
                    // FindIndex returns -1 when the login factory code is not in the list, and
                    // Math.Max turns that into 0. A match at position 2 selects index 2.
                    cbFactory.SelectedIndex = Math.Max(0, sl.FindIndex(a => a.FAC_Cd == sb.ToString()));
                }
                else
                {
                    DXMessageBox.Show("데이터베이스 설정을 확인하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
            }
            catch (Exception err) { MessageBox.Show("[GetCbFactory] " + err.Message); }
        }

        /// <summary>
        /// Loader order does not matter to each other, but all three must run before any search
        /// handler, since those handlers cast the selected item of every combo. Each loader catches
        /// its own errors, so this outer catch only sees failures from setting the dates.
        /// </summary>
        public void GetInitDbinfo()
        {
            try
            {
                this.GetCbLine();
                this.GetCbDayNight();
                this.GetCbFactory();

                // The range defaults to one month back through today. AddMonths clamps the day, so
                // on a day that the earlier month lacks, the start date becomes that month's last
                // day.
                this.deStart.Text = DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd");
                this.deEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            catch(Exception err) { MessageBox.Show(err.Message); }
        }

        /// <summary>
        /// Updates the date and time labels once per second. DispatcherTimer raises Tick on the
        /// window's dispatcher thread, so the Invoke call runs synchronously there.
        /// </summary>
        void SetTimer()
        {
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Tick += (s, e) =>
            {
                try
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        lbDate.Content = DateTime.Now.ToString("yyyy-MM-dd");
                        lbTime.Content = DateTime.Now.ToString("HH:mm:ss");
                    });
                }
                catch
                {
                    // Stopping and starting again restarts the one-second interval after a failed
                    // update, so one exception does not end the clock.
                    timer.Stop();
                    timer.Start();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Hover colour for the menu borders, a darker blue than the one restored on mouse leave.
        /// The sender is assumed to be a Border.
        /// </summary>
        private void btnMenu_MouseEnter(object s, MouseEventArgs e)
        {
            (s as Border).Background = new SolidColorBrush(Color.FromRgb(60, 130, 230));
        }

        private void btnMenu_MouseLeave(object s, MouseEventArgs e)
        {
            (s as Border).Background = new SolidColorBrush(Color.FromRgb(74, 156, 255));
        }
        #endregion

        // 작업지시서 조회 클릭시
        private void btSearchWorkOrder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Reads the filters at click time: the factory, line and shift tags from the combos and
        /// both dates formatted as yyyy-MM-dd. SearchWorkOrder parses those dates back.
        /// </summary>
        private void btSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SearchWorkOrder(((ComboBoxEditItem)cbFactory.SelectedItem).Tag.ToString(), deStart.DateTime.ToString("yyyy-MM-dd"),
                deEnd.DateTime.ToString("yyyy-MM-dd"), ((ComboBoxEditItem)cbLine.SelectedItem).Tag.ToString(), ((ComboBoxEditItem)cbJuya.SelectedItem).Tag.ToString());
        }

        /// <summary>
        /// Clears the grid first, so an exception or an empty result never leaves the previous
        /// orders on screen.
        /// </summary>
        void SearchWorkOrder(string strFactory, string strStartDate, string strEndDate, string strLine, string strJuya)
        {
            try
            {
                _grid.ItemsSource = null;
                var mes = new FMyTMs();

                // Factory, line and shift come from the parameters, which the callers read from
                // the combos; the order date (wo_dt) must lie in the chosen range, both days
                // included.
                DateTime from = DateTime.Parse(strStartDate), to = DateTime.Parse(strEndDate);
                // The null-conditional leaves orders null when GetWorkOrder returns null. Rows
                // whose wo_dt does not parse are kept rather than dropped. Only the calendar day
                // is compared, so with a range of day 1 to day 10, an order stamped day 10 at
                // 23:00 is kept.
                var orders = mes.GetWorkOrder(strFactory, strLine, strJuya)?.FindAll(o => !DateTime.TryParse(o.wo_dt, out DateTime d) || (d.Date >= from && d.Date <= to));
                if (orders != null)
                {
                    // An empty filtered list shows the same warning as a null result, but the grid
                    // stays cleared either way.
                    if (orders.Count > 0)
                    {
                        _grid.ItemsSource = orders;
                    }
                    else
                    {
                        DXMessageBox.Show("정보가 없습니다. 관리자에게 문의하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    _grid.ItemsSource = null;
                    DXMessageBox.Show("정보가 없습니다. 관리자에게 문의하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception err)
            {
                DXMessageBox.Show("[SearchWorkOrder ERROR] " + err.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Hide keeps the window object, its combos and its timer alive, so it can be shown again
        /// with its last filters.
        /// </summary>
        private void btClose_Click(object sender, MouseButtonEventArgs e)
        {
            if (DXMessageBox.Show("창을 닫으시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Starts the selected order only when its stat_bc is "100". The finally block reruns the
        /// search with the current filters in every case, even after no selection or an error, so
        /// the grid reflects the state stored in the database.
        /// </summary>
        private void btnWork_Start(object sender, MouseButtonEventArgs e)
        {
            try
            {
                XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
                if (item != null)
                {
                    if (item.stat_bc == "100")
                    {
                        var wtm = new FMyTMs();
                        // An order that already has an open result row is not started again.
                        if (!wtm.SetWorkStart(item.wo_no))
                            DXMessageBox.Show("이미 시작된 작업지시입니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                    else
                    {
                        DXMessageBox.Show("작업지시 항목만 선택하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    }
                }
                else
                {
                    DXMessageBox.Show("작업지시 조회를 먼저 하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception err)
            {
                DXMessageBox.Show(err.Message, "btnWork_Start_ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                SearchWorkOrder(((ComboBoxEditItem)cbFactory.SelectedItem).Tag.ToString(), deStart.DateTime.ToString("yyyy-MM-dd"),
                    deEnd.DateTime.ToString("yyyy-MM-dd"), ((ComboBoxEditItem)cbLine.SelectedItem).Tag.ToString(), ((ComboBoxEditItem)cbJuya.SelectedItem).Tag.ToString());
            }
        }

        /// <summary>
        /// Cancels only an order whose stat_bc is "200", passing both its wo_no and sPwNo. As with
        /// start, the finally block always refreshes the grid.
        /// </summary>
        private void btnWork_Cancel(object sender, MouseButtonEventArgs e)
        {
            try
            {
                XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
                if (item != null)
                {
                    if (item.stat_bc == "200")
                    {
                        var wtm = new FMyTMs();
                        wtm.SetWorkCancel(item.wo_no, item.sPwNo);
                    }
                    else
                    {
                        DXMessageBox.Show("생산중인 항목만 선택하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    }
                }
                else
                {
                    DXMessageBox.Show("작업지시 조회를 먼저 하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception err)
            {
                DXMessageBox.Show(err.Message, "btnWork_Cancel_ERROR", MessageBoxButton.OK, MessageBoxImage.Question);
            }
            finally
            {
                SearchWorkOrder(((ComboBoxEditItem)cbFactory.SelectedItem).Tag.ToString(), deStart.DateTime.ToString("yyyy-MM-dd"),
                    deEnd.DateTime.ToString("yyyy-MM-dd"), ((ComboBoxEditItem)cbLine.SelectedItem).Tag.ToString(), ((ComboBoxEditItem)cbJuya.SelectedItem).Tag.ToString());
            }
        }

        // 불량덤 입력 클릭
        private void btRecordBad_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only an order with stat_bc "200" opens the defect-entry control. It receives the
                // selected item and is shown in a borderless 1200x900 modal window. The grid is
                // not refreshed when that window closes.
                XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
                if (item == null)
                {
                    DXMessageBox.Show("생산중인 작업지시서를 선택하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
                else if (item.stat_bc == "200")
                {
                    DXWindow win = new DXWindow()
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        WindowStyle = WindowStyle.None,
                        Width = 1200,
                        Height = 900,
                        Content = new ucKIOSKRecordBad(item)
                    };
                    win.ShowDialog();
                }
                else
                {
                    DXMessageBox.Show("생산중인 항목만 선택하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception err)
            {
                DXMessageBox.Show("[RecordBad ERROR] " + err.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // 비가동 입력 클릭
        private void btRecordStop_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same gate and window size as defect entry, hosting the stop-entry control
                // instead.
                XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
                if (item == null)
                {
                    DXMessageBox.Show("생산중인 작업지시서를 선택하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
                else if (item.stat_bc == "200")
                {
                    DXWindow win = new DXWindow()
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        WindowStyle = WindowStyle.None,
                        Width = 1200,
                        Height = 900,
                        Content = new ucKIOSKRecordStop(item)
                    };
                    win.ShowDialog();
                }
                else
                {
                    DXMessageBox.Show("생산중인 항목만 선택하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                }
            }
            catch (Exception err)
            {
                DXMessageBox.Show("[RecordStop ERROR] " + err.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // 비상 정지 버튼 클릭
        private void btEmergencyStop_Click(object sender, MouseButtonEventArgs e)
        {
            // Needs no grid selection. It opens ucEmgLogin in a small borderless modal window.
            DXWindow win = new DXWindow()
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                WindowStyle = WindowStyle.None,
                Width = 300,
                Height = 150,
                Content = new ucEmgLogin()
            };
            win.ShowDialog();
        }

        /// <summary>
        /// Attached to the finish controls' Unloaded event. Closing their dialog removes the
        /// content, which reruns the search so finished orders show their new status.
        /// </summary>
        private void Src_Unloaded(object sender, RoutedEventArgs e)
        {
            SearchWorkOrder(((ComboBoxEditItem)cbFactory.SelectedItem).Tag.ToString(), deStart.DateTime.ToString("yyyy-MM-dd"),
                deEnd.DateTime.ToString("yyyy-MM-dd"), ((ComboBoxEditItem)cbLine.SelectedItem).Tag.ToString(), ((ComboBoxEditItem)cbJuya.SelectedItem).Tag.ToString());
        }

        /// <summary>
        /// Only the wo_dt column is changed: its display text is cut to the first 10 characters.
        /// For example, "yyyy-MM-dd HH:mm:ss" shows as "yyyy-MM-dd". The bound value and the date
        /// filter are untouched.
        /// </summary>
        private void _grid_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "wo_dt")
            {
                string dtVal = e.DisplayText;
                if (dtVal.Length > 10)
                    dtVal = dtVal.Substring(0, 10);
                e.DisplayText = dtVal;
            }
        }

        private void _tv_CanSelectRow(object sender, CanSelectRowEventArgs e)
        {

        }

        private void _tv_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
            try
            {
                if (item != null)
                {
                    var tm = new FMyTMs();
                    var sr = tm.GetMonitoringInfo();
                    if (sr != null && item.wo_no != sr.wo_no && item.stat_bc == "300")
                    {
                        var sr2 = tm.GetProductResult(item.sPwNo);
                        if (sr2 != null)
                        {
                            foreach (var data in sr2)
                            {
                            }
                        }
                    }
                }
            }
            catch { }
        }

        private void frmWorkOrder_Closed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the label window modally, independent of the grid selection.
        /// </summary>
        private void btLabelPrint_Click(object sender, MouseButtonEventArgs e)
        {
            wWorkOrderLabel win = new wWorkOrderLabel();
            win.ShowDialog();
        }

        // 생산종료 클릭
        private void btnStopWork_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The stat_bc "200" check uses the grid row, which can be stale. GetAlreadyWork then
            // asks for the current state. "200" opens the finish dialog, "300" reports the order
            // as already finished and refreshes, and any other value does nothing.
            try
            {
                XMESWORKORDER item = _grid.SelectedItem as XMESWORKORDER;
                if (item == null)
                {
                    DXMessageBox.Show("생산중인 작업지시서를 선택하세요", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    return;
                }
                else
                {
                    if (item.stat_bc == "200")
                    {
                        var wtm = new FMyTMs();
                        string check = wtm.GetAlreadyWork(item.wo_no);
                        if (check == "200")
                        {
                            StringBuilder sb = new StringBuilder(255);
                            Env.GetEnv("FACTORY", "wc_cd", sb);

                            // The configured wc_cd picks the dialog. Exactly "ASY01" opens
                            // ucWorkFinish_ASSY, and every other value, including an empty one,
                            // opens ucWorkFinish. Both get the same size and Unloaded hook.
                            if (sb.ToString() == "ASY01")
                            {
                                ucWorkFinish_ASSY uc = new ucWorkFinish_ASSY(item);
                                // Hooked before ShowDialog so the grid refresh happens when the
                                // dialog's content unloads on close.
                                uc.Unloaded += Src_Unloaded;
                                DXWindow win = new DXWindow()
                                {
                                    Width = 1200,
                                    Height = 800,
                                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                    Content = uc
                                };
                                win.ShowDialog();
                            }
                            else
                            {
                                ucWorkFinish uc = new ucWorkFinish(item);
                                uc.Unloaded += Src_Unloaded;
                                DXWindow win = new DXWindow()
                                {
                                    Width = 1200,
                                    Height = 800,
                                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                                    Content = uc
                                };
                                win.ShowDialog();
                            }
                        }
                        else if (check == "300")
                        {
                            DXMessageBox.Show("이미 종료된 항목입니다. 다시 조회합니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Warning);
                            SearchWorkOrder(((ComboBoxEditItem)cbFactory.SelectedItem).Tag.ToString(), deStart.DateTime.ToString("yyyy-MM-dd"),
                                deEnd.DateTime.ToString("yyyy-MM-dd"), ((ComboBoxEditItem)cbLine.SelectedItem).Tag.ToString(), ((ComboBoxEditItem)cbJuya.SelectedItem).Tag.ToString());
                            return;
                        }
                    }
                    else
                    {
                        DXMessageBox.Show("생산중인 항목만 선택하세요!", "알림", MessageBoxButton.OK, MessageBoxImage.Question);
                    }
                }
                return;
            }
            catch(Exception err) { DXMessageBox.Show("[생산완료 ERROR] " + err.Message, "알림", MessageBoxButton.OK, MessageBoxImage.Warning); }
        }
    }
}

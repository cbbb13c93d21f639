/*
 * Manages user records in a tree-list grid. On Loaded, and after each search, save or delete,
 * GetData empties the grid, shows its loading panel and starts a BackgroundWorker that only waits.
 * Its completion handler then reads all users through XProc on the UI thread, numbers them and
 * binds them. Editing a cell checks its node. Save writes every checked node through the set
 * procedure, and delete sends checked nodes with a nonzero USR_Idx to the delete procedure; each
 * stops at the first result of 0. The search box filters the view, and the Excel button exports it
 * to an xlsx file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using SOLMERIO.Entities;
using SOLMERIO.LIB;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucSettingUser.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucSettingUser : UserControl
    {

        /// <summary>
        /// A single worker handles every load; GetData checks IsBusy so only one load runs at a
        /// time.
        /// </summary>
        BackgroundWorker bw;

        public ucSettingUser()
        {
            InitializeComponent();
            bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
            this.Loaded += ucSettingUser_Loaded;
        }

        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The wait is the only work done off the UI thread; the query itself runs in the
            // completion handler.
            Thread.Sleep(300);
        }

        /// <summary>
        /// RunWorkerAsync is called from the UI thread, so this handler runs there and can touch
        /// the grid directly.
        /// </summary>
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                //사용자 정보 조회
                List<XPCUSER> XUserList = XProc.GetProc<XPCUSER>(eSP.XPCUSER_GET, new XPCUSER());
                // No is a 1-based row number set after loading, so the first user shows "1".
                for (int i = 0; i < XUserList.Count; i++)
                {
                    XUserList[i].No = (i + 1).ToString();
                }

                _grid.ItemsSource = XUserList;

                _grid.ShowLoadingPanel = false;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("데이터 조회에 실패하였습니다.\n" +
                                                      "ERROR MSG: " + ex.Message, "ERROR",
                                                       MessageBoxButton.OK, MessageBoxImage.Error);
                // On failure the panel is hidden too, and the grid stays empty because GetData
                // cleared ItemsSource.
                _grid.ShowLoadingPanel = false;
            }
        }

        private void ucSettingUser_Loaded(object sender, RoutedEventArgs e)
        {
            GetData();
        }

        private void txtSearch_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Each edit replaces the view's search text, so the rows shown are filtered again on
            // every keystroke.
            _tv.SearchString = txtSearch.Text;
        }

        #region toolbar
        /// <summary>
        /// 데이터 조회
        /// </summary>
        private void GetData()
        {
            // A load still waiting in the worker reads the users when it completes, so a second
            // request is dropped.
            if (bw.IsBusy) return;
            _grid.ItemsSource = null;
            _grid.ShowLoadingPanel = true;
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// 추가
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The new node starts checked so that Save writes it. With five existing nodes its
                // No is "6", even though it is inserted at the top.
                TreeListNode node = new TreeListNode();

                node.IsChecked = true;
                node.Content = new XPCUSER()
                {
                    No = (_tv.Nodes.Count + 1).ToString()
                };
                _tv.Nodes.Insert(0, node);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 저장
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Moving the focus across rows and cells ends any open cell edit, so the typed
                // value is in the node content before the loop reads it.
                _tv.MoveFirstRow();
                _tv.MoveLastRow();
                _tv.MoveNextCell();
                _tv.MovePrevCell();

                for (int i = 0; i < _tv.Nodes.Count; i++)
                {
                    // IsChecked is compared with true, so unchecked and undetermined nodes are
                    // both skipped.
                    if (_tv.Nodes[i].IsChecked == true)
                    {
                        XPCUSER user = _tv.Nodes[i].Content as XPCUSER;
                        int ret = XProc.SetProc<XPCUSER>(eSP.XPCUSER_SET, user);
                        // A result of 0 counts as failure. Users saved before it stay saved, and
                        // the return skips the success message while finally still reloads.
                        if (ret == 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("데이터 저장에 실패했습니다.\n" +
                                                                "다시 시도하세요.\n" +
                                                                "문제가 지속되면 관리자에게 문의하세요.", "ERROR",
                                                                MessageBoxButton.OK, MessageBoxImage.Error);

                            return;
                        }
                    }
                }

                DevExpress.Xpf.Core.DXMessageBox.Show("정상적으로 저장 되었습니다!", "저장",
                                                      MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("데이터 저장에 실패했습니다.\n" +
                                                      "ERROR MSG: " + ex.Message, "ERROR",
                                                      MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // The reload runs after success, failure or exception, and it drops unsaved edits
                // and check marks.
                GetData();
            }
        }

        /// <summary>
        /// 삭제
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < _tv.Nodes.Count; i++)
                {
                    if (_tv.Nodes[i].IsChecked == true)
                    {
                        // Checked nodes whose USR_Idx is 0 are not sent to the delete procedure;
                        // the reload in finally simply drops them from the grid.
                        if ((_tv.Nodes[i].Content as XPCUSER).USR_Idx != 0)
                        {
                            XPCUSER user = _tv.Nodes[i].Content as XPCUSER;
                            int ret = XProc.SetProc<XPCUSER>(eSP.XPCUSER_DEL, user);
                            if (ret == 0)
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("데이터 삭제에 실패했습니다.\n" +
                                                                    "다시 시도하세요.\n" +
                                                                    "문제가 지속되면 관리자에게 문의하세요.", "ERROR",
                                                                    MessageBoxButton.OK, MessageBoxImage.Error);

                                // Stops at the first failed delete; users deleted before it stay
                                // deleted.
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                GetData();
            }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            //사용자 목록을 엑셀 파일로 저장
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog() { Filter = "Excel Workbook (*.xlsx)|*.xlsx", FileName = "사용자" };
            // ShowDialog returns a nullable bool, and the export runs only when the dialog is
            // confirmed.
            if (dialog.ShowDialog() == true)
            {
                _tv.ExportToXlsx(dialog.FileName);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            GetData();
        }
        #endregion

        private void _tv_CellValueChanging(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs e)
        {
            // Checking the edited node marks it for Save, so rows that were not touched are not
            // written again.
            e.Node.IsChecked = true;
        }
    }
}

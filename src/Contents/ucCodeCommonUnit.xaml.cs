/*
 * Shows the common codes in a DevExpress tree list where rows can be added, edited, deleted,
 * searched and exported. GetData clears the grid, shows its loading panel and starts a
 * BackgroundWorker whose completed handler fills the grid from XProc.GetProc; save, delete and
 * search all end by calling it. Editing a cell or adding a row checks that node, and the checked
 * nodes are what save and delete pass to XProc.SetProc.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using SOLMERIO.LIB;
using SOLMERIO.Entities;
using SOLMERIO.Controller;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Spreadsheet;

using System.Threading;
using System.ComponentModel;

namespace SOLMERIO.Contents
{
    public partial class ucCodeCommonUnit : UserControl
    {
        BackgroundWorker bw;

        public ucCodeCommonUnit()
        {
            InitializeComponent();
            // The worker is created and wired before GetData runs, since GetData starts it and
            // reads its IsBusy.
            bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;

            GetData();
        }

        /// <summary>
        /// Only waits; the query itself runs in the completed handler.
        /// </summary>
        private void Bw_DoWork(object sender, DoWorkEventArgs e) { Thread.Sleep(300); }
        /// <summary>
        /// Runs on the UI thread that started the worker, so it can set ItemsSource directly, and
        /// the query holds that thread while it runs. The loading panel is hidden on both the
        /// success and the failure path.
        /// </summary>
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                //공통코드 조회
                this._grid.ItemsSource = XProc.GetProc<XPCCODE>(eSP.XPCCODE_GET, new XPCCODE());
                this._grid.ShowLoadingPanel = false;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show("데이터 조회에 실패하였습니다.\nERROR MSG: " + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                this._grid.ShowLoadingPanel = false;
            }
        }

        /// <summary>
        /// Copying the text into the view's SearchString refilters the tree list on each change of
        /// the search box.
        /// </summary>
        private void txtSearch_EditValueChanged(object sender, EditValueChangedEventArgs e) { _tv.SearchString = this.txtSearch.Text; }

        private void GetData()
        {
            // A load still waiting in the worker reads the codes when it completes, so a second
            // request within the 300 ms wait is dropped.
            if (bw.IsBusy) return;
            this._grid.ItemsSource = null;
            this._grid.ShowLoadingPanel = true;
            bw.RunWorkerAsync();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new row is checked, so Save sends it.
            _tv.Nodes.Insert(0, new TreeListNode(new XPCCODE()) { IsChecked = true });
        }

        /// <summary>
        /// Stops at the first checked row whose save returns 0; rows before it stay saved. The
        /// finally reload runs after every path, including the early return and an exception the
        /// empty catch drops.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this._tv.MoveFirstRow();
                this._tv.MoveLastRow();
                this._tv.MoveNextCell();
                this._tv.MovePrevCell();

                // Checked nodes are the added and edited rows.
                for (int i = 0; i < _tv.Nodes.Count; i++)
                {
                    if (_tv.Nodes[i].IsChecked == true && XProc.SetProc<XPCCODE>(eSP.XPCCODE_SET, _tv.Nodes[i].Content as XPCCODE) == 0)
                    {
                        DXMessageBox.Show(DialogMessage.SaveErrorMsg, DialogCaption.SaveCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }
                DXMessageBox.Show(DialogMessage.SaveMsg, DialogCaption.SaveCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch { }
            finally { GetData(); }
        }

        /// <summary>
        /// Stops at the first delete that returns 0. With no checked rows bConfirm stays true, so
        /// the success message still shows; the reload runs in every case.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean bConfirm = true;
                for (int i=0; i < _tv.Nodes.Count; i++)
                {
                    if (_tv.Nodes[i].IsChecked == true)
                    {
                        // Checked rows with COM_Idx 0 are skipped; a Content that is not an
                        // XPCCODE makes this read throw, and the catch reports it.
                        if((_tv.Nodes[i].Content as XPCCODE).COM_Idx != 0)
                        {
                            XPCCODE code = _tv.Nodes[i].Content as XPCCODE;
                            if (XProc.SetProc<XPCCODE>(eSP.XPCCODE_DEL, code) == 0)
                            {
                                DXMessageBox.Show(DialogMessage.DeleteErrorMsg, DialogCaption.DeleteCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
                                bConfirm = false;
                                break;
                            }
                        }
                    }
                }

                if (bConfirm == true)
                {
                    DXMessageBox.Show(DialogMessage.DeleteMsg, DialogCaption.DeleteCaption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(DialogMessage.DeleteErrorMsg + "\nERROR MSG: " + ex.Message, DialogCaption.DeleteCaption, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            finally { GetData(); }
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            //공통코드 목록을 엑셀 파일로 저장
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog() { Filter = "Excel Workbook (*.xlsx)|*.xlsx", FileName = "공통코드" };
            // Cancelling the dialog writes nothing.
            if (dialog.ShowDialog() == true)
            {
                _tv.ExportToXlsx(dialog.FileName);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Any cell edit checks its node, so save sends edited rows without the user ticking them.
        /// </summary>
        private void _tv_CellValueChanging(object sender, DevExpress.Xpf.Grid.TreeList.TreeListCellValueChangedEventArgs e)
        {
            e.Node.IsChecked = true;
        }
    }
}

/*
 * Edits the device table in an editable tree grid. Each load first fills the equipment choices for
 * the EQU_No column, then lets a 300 ms background wait run out, and the completed handler reads
 * the devices and binds them. Rows are added in the grid only. Saving sends one delete call with a
 * blank entity and then writes every row, and deleting sends the selected row. Save and delete
 * both end by calling GetData, so the grid is reread whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace SOLMERIO.Contents.WorkCode
{
    /// <summary>
    /// ucComDevice.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucComDevice : UserControl
    {
        BackgroundWorker bw;
        Entities.FromMs _fms = new Entities.FromMs();

        public ucComDevice()
        {
            InitializeComponent();

            bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;

            GetData();
        }

        //장치 정보 조회
        private void GetData()
        {
            // A load still waiting in the worker reads the table when it completes, so a second
            // request is dropped.
            if (bw.IsBusy) return;
            _grid.ItemsSource = null;
            _grid.ShowLoadingPanel = true;

            //장치에서 설비 추가
            EQU_No.ItemsSource = LIB.XProc.GetProc<Entities.XPCIOT>(eSP.XPCEQUIP_GET, new Entities.XPCIOT());

            bw.RunWorkerAsync();
        }

        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                _grid.ItemsSource = null;

                List<Entities.XPCIOT> list = LIB.XProc.GetProc<Entities.XPCIOT>(eSP.XPCIOT_GET, new Entities.XPCIOT());

                _grid.ItemsSource = list;

                _grid.ShowLoadingPanel = false;
            }
            catch (Exception ex)
            {

                DXMessageBox.Show("데이터 조회에 실패하였습니다.\nERROR MSG: " + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                _grid.ShowLoadingPanel = false;
            }
        }

        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The wait is the only work done off the UI thread; both queries run on it.
            Thread.Sleep(300);
        }


        /// <summary>
        /// 장치 정보 검색
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            _tv.SearchString = txtSearch.Text;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            GetData();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Focus is walked to the last row and back across a cell before any node is read,
                // which takes it off the cell the user left it in.
                _tv.MoveFirstRow();
                _tv.MoveLastRow();
                _tv.MoveNextCell();
                _tv.MovePrevCell();
                bool failed = false;
                // The delete call is made only when there is at least one row. With an empty tree
                // nothing is sent and the save just reloads.
                if (_tv.Nodes.Count > 0)
                {
                    LIB.XProc.SetProc<Entities.XPCIOT>(eSP.XPCIOT_DEL, new Entities.XPCIOT());
                }

                // Rows are written in tree order, from the top.
                for (int i = 0; i < _tv.Nodes.Count; i++)
                {
                    Entities.XPCIOT item = _tv.Nodes[i].Content as Entities.XPCIOT;

                    // A result of 0 counts as failure. The other rows are still sent, so a failing
                    // row does not lose the rows after it.
                    if (LIB.XProc.SetProc<Entities.XPCIOT>(eSP.XPCIOT_SET, item) == 0)
                    {
                        failed = true;
                    }
                }
                if (failed)
                    DXMessageBox.Show("데이터 저장에 실패했습니다.\n다시 시도하세요.\n문제가 지속되면 관리자에게 문의하세요.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show("데이터 저장에 실패했습니다.\nERROR MSG: " + ex.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs after success, failure and exceptions alike. If a load is still waiting,
                // GetData returns without starting another.
                GetData();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new row exists only in the grid until Save writes it, and a reload before then
            // drops it.
            _tv.Nodes.Add(new TreeListNode(new Entities.XPCIOT()));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                Entities.XPCIOT data = _grid.SelectedItem as Entities.XPCIOT;

                // A result of 0 is reported as failure, and any other value shows the success
                // message.
                if (LIB.XProc.SetProc<Entities.XPCIOT>(eSP.XPCIOT_DEL, data) == 0)
                {
                    DXMessageBox.Show("데이터 삭제에 실패했습니다.\n다시 시도하세요.\n문제가 지속되면 관리자에게 문의하세요.", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                    DXMessageBox.Show("정상적으로 삭제 되었습니다!", "삭제", MessageBoxButton.OK, MessageBoxImage.Information);

            }
            catch
            {
            }
            finally
            {
                // An exception in the delete shows no message, but the grid is still reloaded.
                GetData();
            }
        }
    }
}

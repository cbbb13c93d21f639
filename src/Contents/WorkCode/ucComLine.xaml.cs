/*
 * Loads the line list into an editable tree grid with a search box. Construction starts a worker
 * that only waits 300 ms. Its completed handler queries the lines, renumbers them by position and
 * binds them. Editing a cell checks its row, and typing in the search box filters the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;

namespace SOLMERIO.Contents.WorkCode
{
    /// <summary>
    /// ucComLine.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucComLine : UserControl
    {
        BackgroundWorker bw;

        public ucComLine()
        {
            InitializeComponent();

            bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;

            GetData();
        }
        private void GetData()
        {
            _grid.ItemsSource = null;
            _grid.ShowLoadingPanel = true;
            bw.RunWorkerAsync();
        }
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Entities.XPCLINE data = new Entities.XPCLINE();
                data.LIN_Idx = 0;

                List<Entities.XPCLINE> list = LIB.XProc.GetProc<Entities.XPCLINE>(eSP.XPCLINE_GET, data);

                // Positions replace stored indices, so two returned rows get 0 and 1, and an empty
                // result leaves an empty grid.
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].LIN_Idx = i;
                }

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
            Thread.Sleep(300);
        }

        private void _tv_CellValueChanging(object sender, TreeListCellValueChangedEventArgs e)
        {
            // The row's checkbox is set by any cell edit, and nothing in this control unchecks it.
            e.Node.IsChecked = true;
        }

        private void txtSearch_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Every change of the text, clearing included, is passed to the tree's search string
            // at once.
            _tv.SearchString = txtSearch.Text;
        }
    }
}

/*
 * Loads the item list into a grid. Construction starts a worker that only waits 300 ms. Its
 * completed handler runs on the thread that started the worker, queries the items with index 0,
 * renumbers them by position and binds them. It clears the loading panel whether the query
 * succeeds or fails.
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
    /// ucComItem.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucComItem : UserControl
    {
        BackgroundWorker bw;

        public ucComItem()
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
            // RunWorkerAsync throws if the worker is still running, and in this control only the
            // constructor calls it.
            bw.RunWorkerAsync();
        }
        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                Entities.XPCITEM data = new Entities.XPCITEM();
                data.ITM_Idx = 0;

                List<Entities.XPCITEM> list = LIB.XProc.GetProc<Entities.XPCITEM>(eSP.XPCITEM_GET, data);

                // Stored indices are replaced by row position, so the first row becomes 0 and the
                // tenth becomes 9.
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].ITM_Idx = i;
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
        }
    }
}

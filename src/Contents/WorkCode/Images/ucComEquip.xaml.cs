/*
 * Shows the line list and, for the line picked, its equipment, and writes that equipment back.
 * Construction starts a background worker that only waits; its completed handler runs on the
 * thread that started the worker, queries the lines and binds them. A mouse press on the line tree
 * loads that line's equipment through the shared FromMs helper. The save button sends each
 * equipment row through the same helper and then reloads the line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;

namespace SOLMERIO.Contents.WorkCode.Images
{
    /// <summary>
    /// ucComEquip.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucComEquip : UserControl
    {
        BackgroundWorker bw;
        Entities.FromMs _fms = new Entities.FromMs();

        public ucComEquip()
        {
            InitializeComponent();

            bw = new BackgroundWorker();
            bw.DoWork += Bw_DoWork;
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;

            // Called after both handlers are attached, so the first completion reaches
            // Bw_RunWorkerCompleted.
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

                // The query is made with index 0, and each returned row then has its index
                // overwritten with its position. Three rows read 0, 1 and 2, whatever the database
                // held.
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
                // The panel is cleared on failure too, so the grid does not stay in its loading
                // state.
                _grid.ShowLoadingPanel = false;
            }
        }

        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker only waits 300 ms while the loading panel is shown; the query itself runs
            // afterwards in the completed handler, on the UI thread.
            Thread.Sleep(300);
        }


        /// <summary>
        /// 라인 정보 검색
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            _tvLine.SearchString = txtSearch.Text;
        }

        //설비 조회
        private void SearchFacility()
        {
            Entities.XPCLINE item = _grid.SelectedItem as Entities.XPCLINE;
            // With no line selected, the equipment grid is cleared rather than keeping the
            // previous line's rows.
            if (item == null)
            {
                _gridEquip.ItemsSource = null;
                return;
            }
            var list = _fms.GetEquipInfo(item.LIN_Cd);

            if (list != null)
            {
                _gridEquip.ItemsSource = list;
            }
            else
            {
                _gridEquip.ItemsSource = null;
            }
        }

        //라인별 설비 조회
        private void _tvLine_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Preview event: it runs before the grid handles the press, so the search waits until
            // the press has selected the clicked line.
            Dispatcher.BeginInvoke(new Action(SearchFacility), System.Windows.Threading.DispatcherPriority.Background);
        }

        //설비 정보 저장
        private void btnFacility_Click(object sender, EventArgs e)
        {
            // With no selected line (no equipment list) there is nothing to save.
            foreach (Entities.XPCEQUIP item in _gridEquip.ItemsSource as List<Entities.XPCEQUIP> ?? new List<Entities.XPCEQUIP>())
            {
                // Each row is copied into a fresh entity with index 0 and only the fields below,
                // so other fields on the row are not sent.
                Entities.XPCEQUIP data = new Entities.XPCEQUIP();
                data.EQU_Idx = 0;
                data.EQU_No = item.EQU_No;
                data.EQU_POP = item.EQU_POP;
                data.EQU_SPC = item.EQU_SPC;
                data.EQU_UseRemote = item.EQU_UseRemote;
                data.EQU_ValueRemote = item.EQU_ValueRemote;
                data.EQU_NgCnt = item.EQU_NgCnt;
                data.EQU_Sort = item.EQU_Sort;

                _fms.SetEquipUpdate(data);
            }

            // Reloads the selected line's equipment so the grid shows what was stored.
            SearchFacility();
        }

        private string FacilityCheck(string strChk)
        {
            // Exact, case-sensitive match: only "True" gives "1", while "true", null or any other
            // text gives "0".
            if (strChk == "True")
            {
                return "1";
            }
            return "0";
        }
    }
}

/*
 * Lets the user narrow a range chart down by line, process, model, item and spec, shows the chosen
 * spec's limits, and plots and lists Gugan_R values per record. The constructor fills the line and
 * model lists. The change handlers then cascade: line fills process, model fills item, item fills
 * spec, and spec fills the limit text boxes. DrawChart feeds both the chart series and the grid,
 * and the export button reads the grid's list back to open a spreadsheet window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;
using DevExpress.Utils;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using System.Linq;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisRChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisRChart : UserControl
    {
        public ucAnalysisRChart()
        {
            InitializeComponent();

            // Both period pickers start on today's date, written as yyyy-MM-dd text.
            deStart_DateTime.Text    = DateTime.Now.ToString("yyyy-MM-dd");
            deEnd_DateTime.Text      = DateTime.Now.ToString("yyyy-MM-dd");

            try
            {
                /////////////////////////////////////////////////////////////////////////////////////////////////////////////
                cbLine.ItemsSource    =XProc.GetProc<XPCLINE>(eSP.XPCLINE_GET, new XPCLINE());
                // Selecting the first line changes the combo's edit value, which fires
                // cbLine_EditValueChanged and loads that line's processes.
                cbLine.SelectedIndex  = 0;

                cbModel.ItemsSource   = XProc.GetProc<XPCMODEL>(eSP.XPCMODEL_GET, new XPCMODEL());

                // Picking the first model in the same way fires cbModel_EditValueChanged, which
                // loads the item list for that model.
                cbModel.SelectedIndex = 0;
                /////////////////////////////////////////////////////////////////////////////////////////////////////////////
            }
            catch (Exception ex)
            {
                // A failure in either lookup lands here and skips the rest of the try block, so a
                // failed line query also leaves the model list unfilled.
                DXMessageBox.Show($"데이터 조회에 실패하였습니다.\nERROR MSG: {ex.Message}", "ERROR", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // 측정값을 조회 순서대로 Group Count 개씩 묶어 구간별 최소, 최대, 범위(R)를 표시
            XPCSPEC spec = cbSpec.SelectedItem as XPCSPEC;
            int groupCount;
            if (spec == null || !int.TryParse(txtSPC_GroupCount.Text, out groupCount) || groupCount < 1)
            {
                DXMessageBox.Show("스펙과 Group Count(1 이상)를 입력하세요.", "알림", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            var list = new FromMs().GetChartData(spec, (cbEquip.SelectedItem as XPCEQUIP)?.EQU_Idx ?? 0, deStart_DateTime.DateTime, deEnd_DateTime.DateTime);
            _series.Points.Clear();
            _grid.ItemsSource = null;
            if (list == null)
            {
                DXMessageBox.Show("데이터가 존재하지 않습니다.", "알림", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            var ret = new List<XPCDATA_RCHART>();
            for (int i = 0; i < list.Count; i += groupCount)
            {
                var values = list.Skip(i).Take(groupCount).Select(m => m.DAT_Value1).ToList();
                ret.Add(new XPCDATA_RCHART
                {
                    No = (ret.Count + 1).ToString(),
                    Gugan = (ret.Count + 1).ToString(),
                    Gugan_Min = values.Min(),
                    Gugan_Max = values.Max(),
                    Gugan_R = values.Max() - values.Min(),
                    LCL = spec.SPC_LCL,
                    UCL = spec.SPC_UCL,
                    LSL = spec.SPC_LSL,
                    USL = spec.SPC_USL,
                });
            }
            LCLValue.Value = spec.SPC_LCL;
            UCLValue.Value = spec.SPC_UCL;
            CenterValue.Value = spec.SPC_Standard;
            LSLValue.Value = RangeValue.MinValue = spec.SPC_LSL;
            USLValue.Value = RangeValue.MaxValue = spec.SPC_USL;
            DrawChart(ret);
        }

        /// <summary>
        /// 조회된 데이터를 차트로 표시
        /// </summary>
        private void DrawChart(List<XPCDATA_RCHART> ret)
        {
            // An empty list makes Max() throw InvalidOperationException, which the catch shows;
            // the grid keeps its previous rows.
            try
            {
                // Each record becomes one point whose argument is its 1-based position as text,
                // e.g. the third record plots at "3" with its Gugan_R. The points of an earlier
                // drawing are dropped first.
                _series.Points.Clear();
                for (int i = 0; i < ret.Count; i++)
                {
                    var point = new SeriesPoint();
                    point.Argument = (i + 1).ToString();
                    point.Value = ret[i].Gugan_R;

                    _series.Points.Add(point);
                }

                /*
                 차트의 값이 LSL과 USL을 넘어갔으면
                 (차트의 값을 기준으로 USL과 LSL이 차트에서 보이도록 설정)
                */
                if (ret.Select(m => m.Gugan_R).Max() > Convert.ToDouble(this.USLValue.Value))
                {
                    // When the largest Gugan_R exceeds the USL line, the axis top is raised to it;
                    // e.g. USL 5 with values 2 and 7.2 gives MaxValue 7.2, and otherwise the range
                    // is left as it was.
                    this.RangeValue.MaxValue = ret.Select(m => m.Gugan_R).Max();
                }
                if (ret.Select(m => m.Gugan_R).Min() < Convert.ToDouble(this.LSLValue.Value))
                {
                    // The same rule applies at the bottom: a value below the LSL line becomes the
                    // axis minimum so that point stays visible.
                    this.RangeValue.MinValue = ret.Select(m => m.Gugan_R).Min();
                }

                // The grid is bound to this same list last, and btnExportToExcel_Click later reads
                // it back from ItemsSource.
                this._grid.ItemsSource = ret;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"차트 표시에 실패하였습니다.\nERROR MSG: {ex.Message}", "ERROR", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Export works only from the list DrawChart bound to the grid; with no bound
                // source there is nothing to copy.
                if (this._grid.ItemsSource == null)
                {
                    DXMessageBox.Show("내보내기 할 데이터가 존재하지 않습니다.", "알림", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }

                // The cast yields null if the grid holds anything other than a
                // List<XPCDATA_RCHART>, and the Count check then throws into the generic handler
                // below.
                var listdata = this._grid.ItemsSource as List<XPCDATA_RCHART>;
                if (listdata.Count == 0)
                {
                    DXMessageBox.Show("데이터가 존재하지 않습니다.\n데이터를 생성한 후에 다시 시도하세요.", "알림", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    return;
                }

                // The window is modeless and receives the same list instance the grid shows, not a
                // copy.
                DXWindow win = new DXWindow()
                {
                    Width = 1024,
                    Height = 768,
                    Content = new ucAnalysisRChart_ExportToExcel(listdata),
                    WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                    Title = "SPC R Chart - 엑셀 내보내기",
                };
                win.Show();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Exception : {ex.Message}");
            }
        }

        #region [ Get ComboBox List ]
        private void GetComboBoxListProcess()
        {
            try
            {
                // Clearing the source first drops the old processes even if the query below fails.
                this.cbProcess.ItemsSource = null;

                XPCPROCESS entity = new XPCPROCESS();
                // If no line is selected, the as-cast gives null and reading LIN_Idx throws; the
                // empty catch then leaves the process list empty.
                entity.LIN_Idx = (cbLine.SelectedItem as XPCLINE).LIN_Idx;
                this.cbProcess.ItemsSource = XProc.GetProc<XPCPROCESS>(eSP.XPCPROCESS_GET, entity);
                // Selecting the first process fires cbProcess_EditValueChanged.
                this.cbProcess.SelectedIndex = 0;
            }
            catch
            {

            }
        }
        private void GetComboBoxListEquip()
        {
            try
            {
                this.cbEquip.ItemsSource = null;
                this.cbEquip.ItemsSource = XProc.GetProc<XPCEQUIP>(eSP.XPCEQUIP_GET, new XPCEQUIP());
            }
            catch
            {

            }
        }
        private void GetComboBoxListItem()
        {
            try
            {
                this.cbItem.ItemsSource = null;

                XPCSPEC entity = new XPCSPEC();
                // Items come from the spec query filtered only by model. Unlike the process list,
                // no entry is selected here, so cbItem_EditValueChanged waits for the user's pick.
                entity.MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx;
                this.cbItem.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, entity);
            }
            catch
            {
                
            }
        }
        private void GetComboBoxListSpec()
        {
            try
            {
                this.cbSpec.ItemsSource = null;

                XPCSPEC entity = new XPCSPEC();
                entity.MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx;
                // The spec query is narrowed by both the current model and the current item. If
                // either selection is missing, the cast gives null and the read throws, and the
                // catch leaves cbSpec empty.
                entity.ITM_Idx = (cbItem.SelectedItem as XPCSPEC).ITM_Idx;
                this.cbSpec.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, entity);
            }
            catch { }
        }
        #endregion

        #region [ ComboBox Change Event ]
        private void cbLine_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            GetComboBoxListProcess();
        }
        private void cbProcess_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            GetComboBoxListEquip();
        }
        private void cbModel_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            GetComboBoxListItem();
        }
        private void cbItem_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            GetComboBoxListSpec();
        }
        private void cbSpec_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                XPCSPEC entity = new XPCSPEC();
                // The spec is fetched again by its own SPC_Idx, and only the first returned row
                // fills the five read-only limit boxes.
                entity.SPC_Idx = (cbSpec.SelectedItem as XPCSPEC).SPC_Idx;
                List<XPCSPEC> ret = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, entity);

                // An empty result makes ret[0] throw, and the catch then clears the limits.
                this.txtSPC_Standard.Text = ret[0].SPC_Standard.ToString();
                this.txtSPC_LCL.Text = ret[0].SPC_LCL.ToString();
                this.txtSPC_LSL.Text = ret[0].SPC_LSL.ToString();
                this.txtSPC_UCL.Text = ret[0].SPC_UCL.ToString();
                this.txtSPC_USL.Text = ret[0].SPC_USL.ToString();
            }
            catch
            {
                // No spec selected or no row for it: the boxes are cleared rather than keep another
                // spec's limits.
                txtSPC_Standard.Text = txtSPC_LCL.Text = txtSPC_LSL.Text = txtSPC_UCL.Text = txtSPC_USL.Text = "";
            }
        }
        #endregion
    }
}

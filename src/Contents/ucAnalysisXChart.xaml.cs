/*
 * Measurement lookups here run as a chain of selections, each filling the next combo box through
 * XProc.GetProc, which takes a stored-procedure key and a filter entity. Picking a line loads
 * processes, picking a model loads inspection items, and picking an item loads specs for that
 * model and item. Picking a spec queries it again and copies its standard, control limits and spec
 * limits into the text boxes. DrawChart numbers the measurements, plots them, widens the Y range
 * and binds them to the grid. The export handler reads that same list back from the grid, so the
 * grid's ItemsSource is the state the two share.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisXChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisXChart : UserControl
    {
        public ucAnalysisXChart()
        {
            InitializeComponent();

            // Both date editors start on today's date as yyyy-MM-dd text, so the default range
            // covers a single day.
            deStart_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
            deEnd_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");

            try
            {
                // The filter is a new XPCLINE with no properties assigned; selecting index 0
                // changes the edit value and so runs cbLine_EditValueChanged, which loads the
                // process list.
                cbLine.ItemsSource = XProc.GetProc<XPCLINE>(eSP.XPCLINE_GET, new XPCLINE());
                cbLine.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // If loading fails, the message is shown but construction still finishes, leaving
                // the line list empty.
                DXMessageBox.Show("데이터 조회에 실패하였습니다.\n" +
                                $"ERROR MSG: {ex.Message}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // 선택한 스펙의 기간 내 측정값을 조회하여 관리선과 함께 표시
            XPCSPEC spec = cbSpec.SelectedItem as XPCSPEC;
            if (spec == null)
            {
                DXMessageBox.Show("스펙을 선택하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var list = new FromMs().GetChartData(spec, (cbEquip.SelectedItem as XPCEQUIP)?.EQU_Idx ?? 0, deStart_DateTime.DateTime, deEnd_DateTime.DateTime);
            _series.Points.Clear();
            _grid.ItemsSource = null;
            if (list == null)
            {
                DXMessageBox.Show("데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            LCLValue.Value = spec.SPC_LCL;
            UCLValue.Value = spec.SPC_UCL;
            CenterValue.Value = spec.SPC_Standard;
            LSLValue.Value = RangeValue.MinValue = spec.SPC_LSL;
            USLValue.Value = RangeValue.MaxValue = spec.SPC_USL;
            DrawChart(list);
        }

        /// <summary>
        /// Plots each measurement's DAT_Value1 as a point and stretches the Y axis past the LSL/USL
        /// lines when needed, then binds the list to the grid.
        /// </summary>
        private void DrawChart(List<XPCDATA_CHART> list)
        {
            try
            {
                // The points of an earlier drawing are dropped first.
                _series.Points.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    SeriesPoint sp = new SeriesPoint();
                    // The argument is the 1-based position as text, so the X axis is ordered by
                    // sequence rather than by time: the third measurement is plotted at "3".
                    sp.Argument = (i + 1).ToString();
                    sp.Value = list[i].DAT_Value1;

                    // The same number is written back into No, so the grid row and export column A
                    // match the chart's X label.
                    list[i].No = (i + 1).ToString();

                    _series.Points.Add(sp);
                }

                // The range only grows: with USL at 10.0 and a largest value of 10.4, MaxValue
                // becomes 10.4; if nothing exceeds USL, the range is left unchanged. The lower
                // bound works the same way against LSL.
                if (list.Select(m => m.DAT_Value1).Max() > Convert.ToDouble(USLValue.Value))
                {
                    RangeValue.MaxValue = list.Select(m => m.DAT_Value1).Max();
                }
                if (list.Select(m => m.DAT_Value1).Min() < Convert.ToDouble(LSLValue.Value))
                {
                    RangeValue.MinValue = list.Select(m => m.DAT_Value1).Min();
                }

                // Binding comes last, so the grid and the export see the list only after every No
                // has been filled.
                _grid.ItemsSource = list;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"차트 표시에 실패하였습니다.\nERROR MSG: {ex.Message}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_grid.ItemsSource == null)
                {
                    DXMessageBox.Show("내보내기 할 데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // The cast recovers the list that DrawChart bound.
                List<XPCDATA_CHART> list = _grid.ItemsSource as List<XPCDATA_CHART>;

                if (list.Count == 0)
                {
                    DXMessageBox.Show("데이터가 존재하지 않습니다.\n데이터를 생성한 후에 다시 시도하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                DXWindow window = new DXWindow()
                {
                    Width = 1200,
                    Height = 768,
                    Title = "SPC X Chart - 엑셀 내보내기",
                    Content = new ucAnalysisXChart_ExportToExcel(list),
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

                // Show is non-modal, so this screen stays usable and each click opens another
                // export window.
                window.Show();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Exception : {ex.Message}");
            }
        }

        /// <summary>
        /// Loads the processes of the selected line, filtered by its LIN_Idx.
        /// </summary>
        private void GetComboBoxListProcess()
        {
            try
            {
                // Clearing first means that a failed query leaves the box empty rather than
                // showing the previous line's processes.
                cbProcess.ItemsSource = null;
                cbProcess.ItemsSource = XProc.GetProc<XPCPROCESS>(eSP.XPCPROCESS_GET, new XPCPROCESS()
                {
                    LIN_Idx = (cbLine.SelectedItem as XPCLINE).LIN_Idx
                });
                cbProcess.SelectedIndex = 0;
            }
            catch
            {

            }
        }
        private void GetComboBoxListEquip()
        {
            try
            {
                cbEquip.ItemsSource = null;
                cbEquip.ItemsSource = XProc.GetProc<XPCEQUIP>(eSP.XPCEQUIP_GET, new XPCEQUIP());
            }
            catch
            {

            }
        }
        private void GetComboBoxListItem()
        {
            try
            {
                cbItem.ItemsSource = null;
                // Items come back as XPCSPEC rows filtered by MDL_Idx alone; no index is
                // preselected, so the spec list loads only when the user picks an item.
                cbItem.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC()
                {
                    MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx
                });
            }
            catch
            {

            }
        }
        private void GetComboBoxListSpec()
        {
            try
            {
                cbSpec.ItemsSource = null;
                // Both a model and an item must be selected; a missing selection makes the cast
                // null, and the exception leaves cbSpec cleared.
                cbSpec.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC()
                {
                    MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx,
                    ITM_Idx = (cbItem.SelectedItem as XPCSPEC).ITM_Idx,
                });
            }
            catch
            {

            }
        }

        private void cbLine_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            GetComboBoxListProcess();
        }

        private void cbProcess_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            GetComboBoxListEquip();
        }

        private void cbModel_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            GetComboBoxListItem();
        }

        private void cbItem_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Choosing an item refreshes the spec list for the current model and item.
            GetComboBoxListSpec();
        }

        private void cbSpec_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                XPCSPEC xSPEC = new XPCSPEC();
                // The spec is re-queried by SPC_Idx alone to get its full set of limits.
                xSPEC.SPC_Idx = (cbSpec.SelectedItem as XPCSPEC).SPC_Idx;

                List<XPCSPEC> list = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, xSPEC);

                // Only the first returned row is used; an empty result throws, and the text boxes
                // are cleared.
                txtSPC_Standard.Text = list[0].SPC_Standard.ToString();
                txtSPC_LCL.Text = list[0].SPC_LCL.ToString();
                txtSPC_LSL.Text = list[0].SPC_LSL.ToString();
                txtSPC_UCL.Text = list[0].SPC_UCL.ToString();
                txtSPC_USL.Text = list[0].SPC_USL.ToString();
            }
            catch
            {
                // No spec selected or no row for it: the boxes are cleared rather than keep another
                // spec's limits.
                txtSPC_Standard.Text = txtSPC_LCL.Text = txtSPC_LSL.Text = txtSPC_UCL.Text = txtSPC_USL.Text = "";
            }
        }
    }
}

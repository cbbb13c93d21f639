/*
 * Drives the screen's selection chain and its two charts. Picking a line reloads the process list,
 * picking a model reloads the item list, picking an item reloads the spec list, and picking a spec
 * fetches that spec's standard value and limits into the read-only boxes. Every list is read
 * through LIB.XProc.GetProc with a procedure key and a filter entity whose set fields narrow the
 * query. DrawChartX and DrawChartR each plot XRList points into one series, widen that chart's Y
 * range for outliers and bind the same list to the neighbouring grid. The export handler reads
 * those grid lists back, so it only has data once the draw methods have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SOLMERIO.Entities;

namespace SOLMERIO.Contents
{
    /// <summary>
    /// ucAnalysisXRChart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucAnalysisXRChart : UserControl
    {
        /// <summary>
        /// Starts both date boxes on the current day and loads the line and model lists, selecting
        /// the first entry of each so their change handlers can fill the dependent lists.
        /// </summary>
        public ucAnalysisXRChart()
        {
            InitializeComponent();

            deStart_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
            deEnd_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");

            // If either query throws, the error text is shown and the constructor returns, so a
            // failed line query also leaves the model list unloaded.
            try
            {
                cbLine.ItemsSource = LIB.XProc.GetProc<XPCLINE>(eSP.XPCLINE_GET, new XPCLINE());
                cbLine.SelectedIndex = 0;

                cbModel.ItemsSource = LIB.XProc.GetProc<XPCMODEL>(eSP.XPCMODEL_GET, new XPCMODEL());
                cbModel.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(string.Format("데이터 조회에 실패하였습니다.\nERROR MSG: {0}", ex.Message), "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        #region Events

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // 측정값을 일자별로 묶어 평균(X)과 범위(R)를 표시
            XPCSPEC spec = cbSpec.SelectedItem as XPCSPEC;
            if (spec == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("스펙을 선택하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var list = new FromMs().GetChartData(spec, (cbEquip.SelectedItem as XPCEQUIP)?.EQU_Idx ?? 0, deStart_DateTime.DateTime, deEnd_DateTime.DateTime);
            _seriesX.Points.Clear();
            _seriesR.Points.Clear();
            _gridX.ItemsSource = null;
            _gridR.ItemsSource = null;
            if (list == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var days = list.GroupBy(m => Convert.ToDateTime(m.DAT_CreateDT).ToString("yyyy-MM-dd")).ToList();
            List<XRList> listX = days.Select((g, i) => new XRList { No = (i + 1).ToString(), Argument = g.Key, Value = g.Average(m => m.DAT_Value1), Count = g.Count() }).ToList();
            List<XRList> listR = days.Select((g, i) => new XRList { No = (i + 1).ToString(), Argument = g.Key, Value = g.Max(m => m.DAT_Value1) - g.Min(m => m.DAT_Value1), Count = g.Count() }).ToList();

            LCLValue.Value = spec.SPC_LCL;
            UCLValue.Value = spec.SPC_UCL;
            CenterValue.Value = spec.SPC_Standard;
            LSLValue.Value = RangeValue.MinValue = spec.SPC_LSL;
            USLValue.Value = RangeValue.MaxValue = spec.SPC_USL;
            CenterValueR.Value = listR.Average(m => m.Value);
            DrawChartX(listX);
            DrawChartR(listR);
        }

        /// <summary>
        /// Adds one point per entry, with an apostrophe put before the argument. It then widens the
        /// axis only past the spec lines. For example, with values 3 to 12, LSL 4 and USL 10, the
        /// range becomes 3 to 12, while values inside 4 to 10 leave the range untouched.
        /// </summary>
        private void DrawChartX(List<XRList> ret)
        {
            try
            {
                // The points of an earlier drawing are dropped first.
                _seriesX.Points.Clear();
                for (int i = 0; i < ret.Count; i++)
                {
                    DevExpress.Xpf.Charts.SeriesPoint sp = new DevExpress.Xpf.Charts.SeriesPoint();
                    sp.Argument = "'" + ret[i].Argument;
                    sp.Value = ret[i].Value;
                    _seriesX.Points.Add(sp);
                }

                if (ret.Select(m => m.Value).Max() > Convert.ToDouble(USLValue.Value)) { RangeValue.MaxValue = ret.Select(m => m.Value).Max(); }
                if (ret.Select(m => m.Value).Min() < Convert.ToDouble(LSLValue.Value)) { RangeValue.MinValue = ret.Select(m => m.Value).Min(); }

                _gridX.ItemsSource = ret;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show($"차트 표시에 실패하였습니다.\nERROR MSG: {ex.Message}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Does the same as DrawChartX against the R chart's series, spec lines, range and grid, so
        /// the two charts set their axes independently.
        /// </summary>
        private void DrawChartR(List<XRList> ret)
        {
            try
            {
                _seriesR.Points.Clear();
                for (int i = 0; i < ret.Count; i++)
                {
                    DevExpress.Xpf.Charts.SeriesPoint sp = new DevExpress.Xpf.Charts.SeriesPoint();
                    sp.Argument = "'" + ret[i].Argument;
                    sp.Value = ret[i].Value;
                    _seriesR.Points.Add(sp);
                }

                if (ret.Select(m => m.Value).Max() > Convert.ToDouble(USLValueR.Value)) { RangeValueR.MaxValue = ret.Select(m => m.Value).Max(); }
                if (ret.Select(m => m.Value).Min() < Convert.ToDouble(LSLValueR.Value)) { RangeValueR.MinValue = ret.Select(m => m.Value).Min(); }

                _gridR.ItemsSource = ret;
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show($"차트 표시에 실패하였습니다.\nERROR MSG: {ex.Message}", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Both grids must be bound to non-empty lists before a 1024×768 spreadsheet window is
        /// built from them. Show returns at once, so the window lives apart from this screen.
        /// </summary>
        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_gridX.ItemsSource == null || _gridR.ItemsSource == null)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("내보내기 할 데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                // The as-casts give null for any other source type, and the Count check below then
                // throws into the catch.
                List<XRList> listX = _gridX.ItemsSource as List<XRList>;
                List<XRList> listR = _gridR.ItemsSource as List<XRList>;

                if (listX.Count == 0 || listR.Count == 0)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("데이터가 존재하지 않습니다.\n데이터를 생성한 후에 다시 시도하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                DevExpress.Xpf.Core.DXWindow window = new DevExpress.Xpf.Core.DXWindow()
                {
                    Width = 1024,
                    Height = 768,
                    Title = "SPC X Bar R Chart - 엑셀 내보내기",
                    Content = new ucAnalysisXRChart_ExportToExcel(listX, listR),
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                };

                window.Show();
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(string.Format("Exception : {0}", ex.Message));
            }
        }
        #endregion

        #region Combobox Library

        /// <summary>
        /// Clears the list first, then queries processes for the selected line's LIN_Idx and
        /// selects the first one. With no line selected, the cast yields null, the access throws,
        /// and the empty catch leaves the list empty.
        /// </summary>
        private void GetComboBoxListProcess()
        {
            try
            {
                cbProcess.ItemsSource = null;
                cbProcess.ItemsSource = LIB.XProc.GetProc<XPCPROCESS>(eSP.XPCPROCESS_GET, new XPCPROCESS() { LIN_Idx = (cbLine.SelectedItem as XPCLINE).LIN_Idx });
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
                cbEquip.ItemsSource = LIB.XProc.GetProc<XPCEQUIP>(eSP.XPCEQUIP_GET, new XPCEQUIP());
            }
            catch
            {

            }
        }

        /// <summary>
        /// Items come from the spec query filtered only by the model's MDL_Idx, so cbItem holds
        /// XPCSPEC rows whose ITM_Idx GetComboBoxListSpec reads later. Nothing is preselected, so
        /// specs load only once the user picks an item.
        /// </summary>
        private void GetComboBoxListItem()
        {
            try
            {
                cbItem.ItemsSource = null;
                cbItem.ItemsSource = LIB.XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC() { MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx });
            }
            catch
            {

            }
        }

        /// <summary>
        /// Narrows the spec query by both the selected model and item. A missing selection on
        /// either throws inside the try and leaves the list cleared.
        /// </summary>
        private void GetComboBoxListSpec()
        {
            try
            {
                cbSpec.ItemsSource = null;
                cbSpec.ItemsSource = LIB.XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC() 
                                                                { MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx, 
                                                                  ITM_Idx = (cbItem.SelectedItem as XPCSPEC).ITM_Idx });

               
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
            GetComboBoxListSpec();
        }

        /// <summary>
        /// Queries again by SPC_Idx alone and copies the first row's standard, control and spec
        /// limits into the text boxes. No selection or an empty result throws before any box
        /// changes, and the boxes are cleared.
        /// </summary>
        private void cbSpec_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                XPCSPEC info = new XPCSPEC();
                info.SPC_Idx = (cbSpec.SelectedItem as XPCSPEC).SPC_Idx;

                List<XPCSPEC> ret = LIB.XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, info);

                txtSPC_Standard.Text = ret[0].SPC_Standard.ToString();
                txtSPC_LCL.Text = ret[0].SPC_LCL.ToString();
                txtSPC_LSL.Text = ret[0].SPC_LSL.ToString();
                txtSPC_UCL.Text = ret[0].SPC_UCL.ToString();
                txtSPC_USL.Text = ret[0].SPC_USL.ToString();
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

    /// <summary>
    /// One plotted point. No and Argument fill the grid's first two columns, and Value is both the
    /// Y coordinate and the third column. Count has no grid column.
    /// </summary>
    public class XRList
    {
        public string No { get; set; }
        public string Argument { get; set; }
        public double Value { get; set; }
        public Int32 Count { get; set; }
    }
}

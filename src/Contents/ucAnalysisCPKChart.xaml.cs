/*
 * Fills the Line and Model pickers from stored-procedure queries when the control is built, and
 * sets both date editors to today. The pickers form a chain: choosing a model reloads the items
 * for that model, choosing an item reloads the specs for that model and item, and choosing a spec
 * shows its standard, control limits and specification limits in read-only boxes. DrawChart takes
 * one SPCCPK result and writes its statistics to the labels. It then plots 25 histogram bins as
 * bars, with the normal-distribution values as a spline, and fills the grid with matching SPCList
 * rows. The export button passes that same row list to a spreadsheet window.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Core;
using SOLMERIO.Controller;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SOLMERIO.Contents
{
    public partial class ucAnalysisCPKChart : UserControl
    {
        public ucAnalysisCPKChart()
        {
            // InitializeComponent has to run first, because every named control used below only
            // exists after it.
            InitializeComponent();

            try
            {
                // The text is written in the same yyyy-MM-dd form as the editors' mask.
                deStart_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                deEnd_DateTime.Text = DateTime.Now.ToString("yyyy-MM-dd");

                cbLine.ItemsSource = XProc.GetProc<XPCLINE>(eSP.XPCLINE_GET, new XPCLINE());
                cbLine.SelectedIndex = 0;

                cbModel.ItemsSource = XProc.GetProc<XPCMODEL>(eSP.XPCMODEL_GET, new XPCMODEL());
                // Selecting the first model changes the edit value, which raises
                // cbModel_EditValueChanged and loads the item list straight away.
                cbModel.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                // Either query can fail here. The pickers after the failing call are then left
                // empty, and only the exception message is shown.
                DXMessageBox.Show("데이터 조회에 실패하였습니다.\nERROR MSG: " + e.Message, "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // 선택한 스펙의 기간 내 측정값으로 공정능력(Cpk) 계산
            XPCSPEC spec = cbSpec.SelectedItem as XPCSPEC;
            if (spec == null)
            {
                DXMessageBox.Show("스펙을 선택하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            var list = new FromMs().GetChartData(spec, (cbEquip.SelectedItem as XPCEQUIP)?.EQU_Idx ?? 0, deStart_DateTime.DateTime, deEnd_DateTime.DateTime);
            _seriesBar.Points.Clear();
            _seriesLine.Points.Clear();
            _grid.ItemsSource = null;
            if (list == null)
            {
                DXMessageBox.Show("데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            SPCCPK cpk = new SPCCPK();
            cpk.InsertData(list.Select(m => m.DAT_Value1).ToList());
            cpk.CalcCPK(ceIsUSL.IsChecked == true, ceIsLSL.IsChecked == true, spec.SPC_USL, spec.SPC_LSL);
            DrawChart(cpk);
        }

        // SPC CPK 생성
        private void DrawChart(SPCCPK cpk)
        {
            // Any exception stops drawing and is shown. A case is SIGRangeBegin with fewer than 6
            // entries, or the bin arrays with fewer than 25. Labels set before the failure keep
            // their new values.
            try
            {
                cpk_count.Content = cpk.COUNT.ToString();
                cpk_usl.Content = cpk.USL.ToString();
                cpk_lsl.Content = cpk.LSL.ToString();
                cpk_max.Content = cpk.MAX.ToString();
                cpk_min.Content = cpk.MIN.ToString();
                cpk_r.Content = cpk.R.ToString();
                cpk_cp.Content = cpk.CP.ToString();
                cpk_cpk.Content = cpk.CPK.ToString();
                cpk_class.Content = cpk.CPKClass;
                cpk_sig.Content = cpk.SIG.ToString();
                cpk_siglevel.Content = cpk.SIGLevel;
                // Index 0 to 5 of the begin and end arrays feed the 1σ to 6σ labels. N3 gives
                // three decimals, for example 1.2 becomes "1.200".
                cpk_sd1.Content = cpk.SIGRangeBegin[0].ToString("N3") + " ~ " + cpk.SIGRangeEnd[0].ToString("N3");
                cpk_sd2.Content = cpk.SIGRangeBegin[1].ToString("N3") + " ~ " + cpk.SIGRangeEnd[1].ToString("N3");
                cpk_sd3.Content = cpk.SIGRangeBegin[2].ToString("N3") + " ~ " + cpk.SIGRangeEnd[2].ToString("N3");
                cpk_sd4.Content = cpk.SIGRangeBegin[3].ToString("N3") + " ~ " + cpk.SIGRangeEnd[3].ToString("N3");
                cpk_sd5.Content = cpk.SIGRangeBegin[4].ToString("N3") + " ~ " + cpk.SIGRangeEnd[4].ToString("N3");
                cpk_sd6.Content = cpk.SIGRangeBegin[5].ToString("N3") + " ~ " + cpk.SIGRangeEnd[5].ToString("N3");
                cpk_partsall.Content = cpk.PartsAll.ToString();

                // The bar axis runs from the minimum of 0 set in XAML up to the largest bin
                // percentage, so the tallest bar reaches the top.
                RangeValue.MaxValue = cpk.HistoPer.Max();

                List<SPCList> spcData = new List<SPCList>();

                // There are 25 bins, and r - 12 labels them -12 to 12. For example, r = 0 gives
                // "-12", r = 12 gives "0" and r = 24 gives "12".
                for (int r = 0; r < 25; r++)
                {

                    SeriesPoint barPoint = new SeriesPoint();
                    barPoint.Argument = (r - 12).ToString();
                    barPoint.Value = cpk.HistoPer[r];

                    SeriesPoint linePoint = new SeriesPoint();
                    linePoint.Argument = (r - 12).ToString();
                    // The normal-distribution line is bound in XAML to the secondary axis axisy0,
                    // so its scale is independent of the percentage bars.
                    linePoint.Value = cpk.NormalDist[r];

                    _seriesBar.Points.Add(barPoint);
                    _seriesLine.Points.Add(linePoint);

                    // Each grid row carries the same bin label and values as the chart point,
                    // which keeps the table and chart aligned row for row.
                    spcData.Add(new SPCList
                    {
                        No = (r - 12).ToString(),
                        GuganBegin = cpk.GuganBegin[r],
                        GuganCenter = cpk.GuganCenter[r],
                        GuganEnd = cpk.GuganEnd[r],
                        NormalDist = cpk.NormalDist[r],
                        HistoCnt = cpk.HistoCnt[r],
                        HistoPer = cpk.HistoPer[r]
                    });
                }

                // The export handler reads this list back with an as cast, so ItemsSource must
                // stay a List<SPCList>.
                _grid.ItemsSource = spcData;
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
                // A null source means nothing has been drawn yet.
                if (_grid.ItemsSource == null)
                {
                    DXMessageBox.Show("내보내기 할 데이터가 존재하지 않습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // If the source is some other type, list is null and list.Count throws. The catch
                // below then shows the message.
                var list = _grid.ItemsSource as List<SPCList>;

                if (list.Count == 0)
                {
                    DXMessageBox.Show("데이터가 존재하지 않습니다.\n데이터를 생성한 후에 다시 시도하세요.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Show opens the window without blocking this one, and the export control gets the
                // same list instance.
                new DXWindow
                {
                    Width = 1024,
                    Height = 768,
                    Title = "SPC CPK Chart - 엑셀 내보내기",
                    Content = new ucAnalysisCPKChart_ExportToExcel(list),
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                }.Show();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show($"Exception : {ex.Message}");
            }
        }

        private void GetComboBoxListProcess()
        {
            try
            {
                cbProcess.ItemsSource = null;
                cbProcess.ItemsSource = XProc.GetProc<XPCPROCESS>(eSP.XPCPROCESS_GET, new XPCPROCESS { LIN_Idx = (cbLine.SelectedItem as XPCLINE).LIN_Idx });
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
                // The source is cleared first, so a failed query leaves the picker empty rather
                // than showing the previous model's items.
                cbItem.ItemsSource = null;
                cbItem.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC
                {
                    MDL_Idx = (cbModel.SelectedItem as XPCMODEL).MDL_Idx,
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
                // Specs are filtered by both model and item, so an item change reloads only the
                // specs that belong to both.
                cbSpec.ItemsSource = null;
                cbSpec.ItemsSource = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, new XPCSPEC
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
            GetComboBoxListSpec();
        }

        private void cbSpec_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                // Only SPC_Idx is sent, and the first returned row is shown. An empty result
                // throws on spec[0], and the boxes are cleared.
                var param = new XPCSPEC { SPC_Idx = (cbSpec.SelectedItem as XPCSPEC).SPC_Idx };
                var spec = XProc.GetProc<XPCSPEC>(eSP.XPCSPEC_GET, param);

                txtSPC_Standard.Text = spec[0].SPC_Standard.ToString();
                txtSPC_LCL.Text = spec[0].SPC_LCL.ToString();
                txtSPC_LSL.Text = spec[0].SPC_LSL.ToString();
                txtSPC_UCL.Text = spec[0].SPC_UCL.ToString();
                txtSPC_USL.Text = spec[0].SPC_USL.ToString();
            }
            catch
            {
                // No spec selected or no row for it: the boxes are cleared rather than keep another
                // spec's limits.
                txtSPC_Standard.Text = txtSPC_LCL.Text = txtSPC_LSL.Text = txtSPC_UCL.Text = txtSPC_USL.Text = "";
            }
        }
    }

    // GridControl 데이터 스키마 생성
    internal class SPCList
    {
        /// <summary>
        /// One row per histogram bin; each property name matches a FieldName in the grid's columns
        /// and is read by the spreadsheet export.
        /// </summary>
        public string No { get; set; }

        public double GuganBegin { get; set; }

        public double GuganCenter { get; set; }

        public double GuganEnd { get; set; }

        public double NormalDist { get; set; }

        public int HistoCnt { get; set; }

        public double HistoPer { get; set; }
    }
}

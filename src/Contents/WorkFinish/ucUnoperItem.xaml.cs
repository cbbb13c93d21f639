/*
 * A removable non-operation row. Building it fills cbUnoperItems from the common code group
 * "cNonWork", with the code in Tag and the name in Content, and sets both time editors to the
 * current minute. As in the defect row, deleting only sets bDeleted and collapses the control
 * after a Yes answer. CalcUnTime shows an error when the end time is earlier than the start.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using SOLMERIO.Controller;



namespace SOLMERIO.Contents.WorkFinish
{
	/// <summary>
	/// ucUnoperItem.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class ucUnoperItem : UserControl
	{
        public bool bDeleted = false;
        FromMs _fms = new FromMs();

        public ucUnoperItem()
		{
			InitializeComponent();
            GetStopCode();

            // Both editors start on the same minute, so the span is zero until one of them is
            // changed. The format keeps the minutes and drops the seconds.
            deStartTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
            deEndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        }

        private void GetStopCode()
        {
            if (cbUnoperItems.Items.Count > 0)
                cbUnoperItems.Items.Clear();

            /* 비가동사유 */
            List<XPCCODE> lstItem = _fms.GetCommonCd("cNonWork");
            foreach (XPCCODE item in lstItem)
            {
                ComboBoxEditItem ComboItem = new ComboBoxEditItem();
                ComboItem.Tag = item.COM_Code;
                ComboItem.Content = item.COM_CodeName;
                cbUnoperItems.Items.Add(ComboItem);
            }

            cbUnoperItems.SelectedIndex = 0;
        }

        private void btnClear_Click(object sender, MouseButtonEventArgs e)
        {
            if (DXMessageBox.Show("선택한 항목을 삭제하시겠습니까?", "알림", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
            {
                bDeleted = true;
                this.Visibility = Visibility.Collapsed;
            }
        }

        private int CalcUnTime()
        {
          
                // The span is cut to whole minutes before the sign test. An end 30 seconds before
                // the start gives (int)-0.5 = 0, which passes, so only a gap of a full minute or
                // more raises the error.
                if ((int)(deEndTime.DateTime - deStartTime.DateTime).TotalMinutes  < 0 )
                {
                    DXMessageBox.Show("시작시간과 종료시간을 잘못기입하였습니다.?\n다시 넣어주시기 바랍니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Error);
                    return 0;
                }


            
            return 0;
        }

        private void deStartTime_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            
        }

        private void deEndTime_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
           
           
        }
    }
}

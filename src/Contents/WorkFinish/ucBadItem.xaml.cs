/*
 * A removable defect-entry row: building it fills cbBadItems from the common code group
 * "cBadCode", and the touch-pad button puts the entered count into lbBadCount. Deleting does not
 * remove the control. After a Yes answer it sets bDeleted and collapses itself, so code that
 * gathers these rows has to skip any row with bDeleted set.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using SOLMERIO.Entities;
using SOLMERIO.LIB;
using SOLMERIO.Controller;
using System.Windows.Input;



namespace SOLMERIO.Contents.WorkFinish
{
    /// <summary>
    /// ucBadItem.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucBadItem : UserControl
    {
        public bool bDeleted = false;
        FromMs _fms = new FromMs();

        public ucBadItem()
        {
            InitializeComponent();
            GetBadCode();
        }

        private void GetBadCode()
        {
            // Clearing first keeps a repeat call from adding the codes twice.
            if (cbBadItems.Items.Count > 0)
                cbBadItems.Items.Clear();

            /* 불량사유 */
            List<XPCCODE> lstItem = _fms.GetCommonCd("cBadCode");
            foreach (XPCCODE item in lstItem)
            {
                ComboBoxEditItem ComboItem = new ComboBoxEditItem();
                // The code goes in Tag and the display name in Content, so whoever reads the
                // selection takes the code from Tag.
                ComboItem.Tag = item.COM_Code;
                ComboItem.Content = item.COM_CodeName;
                cbBadItems.Items.Add(ComboItem);
            }

            cbBadItems.SelectedIndex = 0;
        }

        private void btnClear_Delete(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (DXMessageBox.Show("선택한 항목을 삭제하시겠습니까?", "알림", MessageBoxButton.YesNo,MessageBoxImage.Exclamation) == MessageBoxResult.Yes )
            {
                bDeleted = true;
                this.Visibility = Visibility.Collapsed;
            }
        }

        private void btnShowTouchPad_Click(object sender, RoutedEventArgs  e)
        {
            lbBadCount.Content = TouchPadControl.GetValue().ToString();
        }



    }
}

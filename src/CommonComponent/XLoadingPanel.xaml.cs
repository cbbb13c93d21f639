using System.Windows;
using System.Windows.Controls;

namespace SOLMERIO.CommonComponent
{
    /// <summary>
    /// XLoadingPanel.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class XLoadingPanel : UserControl
    {
        public XLoadingPanel()
        {
            // Loads the XAML; bdLoading1 stays null until this runs.
            InitializeComponent();
        }
    }
}

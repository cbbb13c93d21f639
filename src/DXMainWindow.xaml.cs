using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;

using System.ComponentModel;
using SOLMERIO.LIB;
using SOLMERIO.Entities;
using SOLMERIO.Controller;
using SOLMERIO.Contents.WorkOrder;

namespace SOLMERIO
{
    /// <summary>
    /// DXMainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DXMainWindow : DXWindow
    {
        #region 전역변수 (Variables)
        /// <summary>
        /// 버튼 리스트
        /// </summary>
        private List<Border> _menuButtonList;

        /// <summary>
        /// 로딩패널 객체
        /// </summary>
        public static Grid _loadingPanel;

        /// <summary>
        /// DocumentGroup (분리창 구분을 위함)
        /// </summary>
        public static DocumentGroup _documentGroup = new DocumentGroup();

        /// <summary>
        /// 환경설정의 공장정보
        /// </summary>
        private string g_Factory = string.Empty;

        /// <summary>
        /// [MainForm] 이 최초 실행인지를 알려주기 위함
        /// </summary>
        private bool g_isFirst;
        #endregion 전역변수

        #region 필드 (Fields)

        /// <summary>
        /// 작업 입력 창
        /// </summary>
        private Contents.WorkOrder.wWorkOrder _wWorkOrder;

        /// <summary>
        /// 기준 데이터 조회 객체
        /// </summary>
        private FMyTMs _fmm = new FMyTMs();

        /// <summary>
        /// 오늘 실행된 적이 있는지 확인
        /// </summary>
        private bool isUpdate;

        /// <summary>
        /// 마우스 오버 버튼의 색상
        /// </summary>
        private SolidColorBrush _enterColor = new SolidColorBrush(Color.FromRgb(40, 40, 40));

        /// <summary>
        /// 버튼의 기본 색상
        /// </summary>
        private SolidColorBrush _leaveColor = new SolidColorBrush(Color.FromRgb(55, 55, 55));

        /// <summary>
        /// 비활성 버튼 색상
        /// </summary>
        private SolidColorBrush _clickColor = new SolidColorBrush(Color.FromRgb(30, 30, 30));
        #endregion 필드

        #region 생성자 (MainWindow())

        /** <summary>
        *  기본생성자
        */
        public DXMainWindow(bool isFirst = false)
        {
            InitializeComponent();
            // This static copy of the named panel can only be taken after InitializeComponent has
            // created it.
            _loadingPanel = this.loadingPanel;
            XNavControl.SetBackgroundWorker();
            var worker = new BackgroundWorker();
            DevExpress.Utils.Localization.XtraLocalizer<DXMessageBoxStringId>.Active = new MyDXMessageBoxLocalizer();
            _menuButtonList = new List<Border>(){
                btnCode,
                btnAnalysis,
                btnSetting,
            };
            // Each main window gets its own group, which starts with one collapsed panel, so it is
            // never empty when it is added to the layout.
            _documentGroup = new DocumentGroup();
            DocumentPanel _pnl = new DocumentPanel() { Visibility = Visibility.Collapsed };
            _documentGroup.Add(_pnl);
            _layoutGroup.Items.Add(_documentGroup);
            // The factory code and both flags must be set before RunWorkerAsync, because DoWork
            // reads g_Factory, g_isFirst and isUpdate.
            GetFactory();
            this.g_isFirst = isFirst;   // 로그인 페이지에서 최초 실행됨을 알려줌
            // IsUpdate also records today's date, so it reports false only on the first
            // construction of the day.
            IsUpdate(); //오늘 실행된 적이 있는지 확인합니다.
            worker.DoWork += BackgroundWorker_DoWork;
            worker.RunWorkerAsync();
        }
        #endregion 생성자

        #region 메서드 (Methods)

        private void GetFactory()
        {
            StringBuilder env_fac = new StringBuilder(255);
            Env.GetEnv("FACTORY", "fac_cd", env_fac);
            g_Factory = env_fac.ToString();
        }

        /** <summary>
        * 백그라운드 작업
        */
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reference data is skipped only when this window came from the login page and today's
            // date was already recorded; every other case reloads all seven sets.
            if (!g_isFirst || !isUpdate)
            {
                _fmm.GetLineInfo(g_Factory);
                _fmm.GetCommonCode();
                _fmm.GetEmployeeInfo();
                _fmm.GetFacilityInfo();
                _fmm.GetNWorkInfo();
                _fmm.GetFactoryInfo();
                _fmm.GetSystemUser();
            }
        }

        /** <summary>
        *  오늘 실행된 적이 있는지
        *  @Return 오늘 실행 여부
        */
        private bool IsUpdate()
        {
            StringBuilder sbDt = new StringBuilder(255);
            Env.GetEnv("IS_UPDATE", "DATE", sbDt);
            // The stored date is compared as plain "yyyy-MM-dd" text. An empty or differently
            // formatted value never matches, so it is overwritten with today.
            if (sbDt.ToString() == DateTime.Now.ToString("yyyy-MM-dd"))
            {
                isUpdate = true;
            }
            else
            {
                Env.SetEnv("IS_UPDATE", "DATE", DateTime.Now.ToString("yyyy-MM-dd")); //오늘 날짜 기록
                isUpdate = false;
            }
            return isUpdate;
        }

        #region 메뉴 처리
        /** <summary>
        *  작업 입력 클릭
        */
        private void btnWorkOrder_Click(object s, MouseButtonEventArgs e)
        {
            try
            {
                // Every click opens a new window; MainClose closes all of them.
                _wWorkOrder = new Contents.WorkOrder.wWorkOrder();
                _wWorkOrder.Show();
            }
            catch (Exception err)
            {
                MessageBox.Show("btnWorkOrder_Click" + err.Message);
            }
        }

        /** <summary>
        *   기준정보 버튼 클릭
        */
        private void btnCode_Click(object s, MouseButtonEventArgs e)
        {
            // The clicked Border is passed so AuthCheck can highlight it; an authority of 0 blocks
            // the menu.
            if (AuthCheck(true, UserInfo.Auth, s as Border))
            {
                // 코드 관리
                Menu.MenuControl menu = new Menu.MenuControl("코드 관리", "Code");
                menu.AddMenu("기준 정보 관리");
                menu.AddSubMenu("라인 정보", new Contents.WorkCode.ucComLine());
                menu.AddSubMenu("설비 정보", new Contents.WorkCode.Images.ucComEquip());
                menu.AddSubMenu("IOT 장비 정보", new Contents.WorkCode.ucComDevice());
                menu.AddSubMenu("품목 정보", new Contents.WorkCode.ucComItem());
                menu.AddSubMenu("공통 코드", new Contents.ucCodeCommonUnit());
                // The navigation column holds one menu at a time, so the previous menu is removed
                // before the new one is added.
                _Navigation.Children.Clear();
                _Navigation.Children.Add(menu);
            }
        }
        /** <summary>
        *   분석 버튼 클릭
        */
        private void btnAnalysis_Click(object s, MouseButtonEventArgs e)
        {
            if (AuthCheck(true, UserInfo.Auth, s as Border))
            {
                // 차트 분석
                Menu.MenuControl menu = new Menu.MenuControl("차트 분석", "Control Chart Analysis");
                menu.AddMenu("관리도");
                menu.AddSubMenu("X 관리도", new Contents.ucAnalysisXChart());
                menu.AddSubMenu("R 관리도", new Contents.ucAnalysisRChart());
                menu.AddSubMenu("X-R 관리도", new Contents.ucAnalysisXRChart());
                menu.AddSubMenu("공정능력(Cpk)", new Contents.ucAnalysisCPKChart());
                _Navigation.Children.Clear();
                _Navigation.Children.Add(menu);
            }
        }

        /** <summary>
        *   설정 버튼 클릭
        */
        private void btnSetting_Click(object s, MouseButtonEventArgs e)
        {
            if (AuthCheck(true, UserInfo.Auth, s as Border))
            {
                // 설정
                Menu.MenuControl menu = new Menu.MenuControl("관리자", "Setting");
                menu.AddMenu("시스템 관리");
                menu.AddSubMenu("데이터베이스 관리", new Contents.ucSettingDatabase());
                menu.AddSubMenu("사용자 관리", new Contents.ucSettingUser());
                _Navigation.Children.Clear();
                _Navigation.Children.Add(menu);
            }
        }
        #endregion 메뉴 처리

        /** <summary>
        *   버튼 마우스 올리면 색 변경
        */
        private void btnMenu_MouseEnter(object s, MouseEventArgs e)
        {
            // Brushes compare by reference, so only the _clickColor instance that ResetMenu
            // assigns marks a button as selected and keeps its colour fixed on hover.
            if ((s as Border).Background != this._clickColor)
            {
                (s as Border).Background = this._enterColor;
            }
        }

        /** <summary>
        *   버튼 마우스 내리면 색 변경
        */
        private void btnMenu_MouseLeave(object s, MouseEventArgs e)
        {
            if ((s as Border).Background != this._clickColor)
            {
                (s as Border).Background = this._leaveColor;
            }
        }

        /** <summary>
        *   권한 체크 함수
        */
        private bool AuthCheck(bool isCheck, int auth, Border bd)
        {
            // With isCheck false, the authority check is skipped and the button is simply
            // highlighted.
            if (isCheck)
            {
                //모니터링을 제외한 나머지 메뉴에 대한 권한
                if (auth == 0) // 권한이 없을 시
                {
                    DXMessageBox.Show("접근 권한이 없습니다.", "알림", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                // The close button is never highlighted, and returning false leaves the navigation
                // column unchanged.
                if (bd == btnClose) // 종료 버튼이면
                {
                    return false;
                }
                ResetMenu(bd);
                return true;
            }
            ResetMenu(bd);
            return true;
        }

        /** <summary>
        *   버튼 초기화 함수
        */
        private void ResetMenu(Border bd)
        {
            // Only the buttons in _menuButtonList are reset; the passed Border is highlighted even
            // if it is not in that list.
            foreach (Border item in this._menuButtonList)
            {
                item.Background = _leaveColor;
            }
            bd.Background = _clickColor;
        }
        /** <summary>
        *   메인 창 종료 함수
        */
        private void MainClose()
        {
            // Every work-order window opened from the menu is closed, not only the latest.
            foreach (Window w in Application.Current.Windows)
            {
                if (w is wWorkOrder) w.Close();
            }
            Close();
        }

        /** <summary>
        *   종료 버튼 클릭
        */
        private void btnClose_Click(object s, MouseButtonEventArgs e)
        {
            MainClose();
        }
        #region 모니터링
        /** <summary>
        *   모니터링 창을 켜는 역할을 합니다.
        */
        private void ShowMonitor()
        {
            Window child = new Contents.Monitoring.ucMonitoring();
            // Each call opens a separate, maximized monitoring window.
            child.WindowState = WindowState.Maximized;
            child.Show();
        }
        private void btnMonitor_Click(object sender, MouseButtonEventArgs e)
        {
            ShowMonitor();
        }

        private void frmMain_Closed(object sender, EventArgs e)
        {
            MainClose();
        }

        private void frmMain_Loaded(object sender, RoutedEventArgs e)
        {
            StringBuilder sbShow = new StringBuilder(255);
            Env.GetEnv("IS_MONITOR", "SHOW", sbShow);
            // Only the exact text "1" opens monitoring on load; an empty or any other value skips
            // it.
            if (sbShow.ToString() == "1")
            {
                ShowMonitor();
            }
        }
        #endregion
        #endregion 메서드
    }
}

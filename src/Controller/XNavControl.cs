/*
 * Opens a screen as a tab in the main window's document group after a one-second background delay,
 * showing a loading panel until the tab is ready, and also toggles expand/collapse sections of the
 * navigation menu. ContentClick stores the requested caption and content in shared static fields
 * and starts the worker. The completion handler reads those fields on the UI dispatcher and either
 * selects a matching tab or adds a new one. SetBackgroundWorker must run before ContentClick,
 * because ContentClick reads bw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Docking;

namespace SOLMERIO.Controller
{
    /// <summary>
    /// DXMainWindow에 있는 프로퍼티 / 메소드 활용용도
    /// {XNavControl.SetBackgroundWorker();} 최초사용 선언
    /// </summary>
    public static class XNavControl
    {
        /// <summary>
        /// This single worker is shared by every caller, so its IsBusy flag limits the class to one
        /// open request at a time.
        /// </summary>
        public static BackgroundWorker bw;

        //문장이 길어서 처리
        public static string _name;
        /// <summary>
        /// Set by ContentClick and read by the completion handler. The name doubles as the tab
        /// caption used to find an already open tab.
        /// </summary>
        public static object _content;
       
       
        #region[BackgroundWorker] 시스템코드
        public static void SetBackgroundWorker()
        {
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a worker thread and only waits one second, which gives the loading panel time to
        /// appear before the tab work starts.
        /// </summary>
        private static void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            //delay
            System.Threading.Thread.Sleep(1000);
        }

        private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The tab work is queued on the UI dispatcher. An exception inside this lambda is
                // raised later on the dispatcher and is not caught by the surrounding try.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    DocumentGroup docGroup = DXMainWindow._documentGroup;

                    //최초 searchPanel             
                    for (int i = 1; i < docGroup.Items.Count; i++)
                    {
                        // The search starts at index 1, so the first panel is never matched. A
                        // matching caption selects that tab and hides the loader without adding a
                        // panel, so each name gets at most one tab.
                        if ((docGroup.Items[i] as DocumentPanel).Caption.ToString() == _name)
                        {
                            docGroup.SelectedTabIndex = i;
                            DXMainWindow._loadingPanel.Visibility = Visibility.Hidden;                        
                            return;
                        }
                    }

                    // A new closable panel is appended, then selected through its index, which is
                    // the last one.
                    DocumentPanel docPanel = new DocumentPanel();
                    docPanel.Caption = _name;
                    docPanel.Content = _content;
                    docPanel.ShowCloseButton = true;

                    docGroup.Items.Add(docPanel);
                    docGroup.SelectedTabIndex = docGroup.Items.Count - 1;
                    DXMainWindow._loadingPanel.Visibility = Visibility.Hidden;
                }));
            }
            catch
            {
            }
        }

        #endregion[BackgroundWorker] 시스템코드


        #region NavEvent
        /// <summary>
        /// Expects the border to sit in a StackPanel whose second child is the section body, and
        /// its Grid's second child to be a Border holding a Label that shows "-" when open and "+"
        /// when closed.
        /// </summary>
        public static void Open(Border border)
        {
            ((border.Parent as StackPanel).Children[1]).Visibility = Visibility.Visible;
            ((((border.Child as Grid).Children[1] as Border).Child as Label).Content) = "-";
        }

        public static void Close(Border border)
        {
            ((border.Parent as StackPanel).Children[1]).Visibility = Visibility.Collapsed;
            ((((border.Child as Grid).Children[1] as Border).Child as Label).Content) = "+";
        }

        public static Boolean IsOpen(Border border)
        {
            // Uses the same second child's visibility that Open and Close set.
            if ((border.Parent as StackPanel).Children[1].Visibility == Visibility.Visible)
                return true;
            else
                return false;
        }
        #endregion NavEvent

        /// <summary>
        /// 해당 패널 띄우기
        /// </summary>
        /// <param name="name"></param>
        /// <param name="content"></param>
        public static void ContentClick(string name, object content)
        {
            try
            {
                // A second click while the worker is busy is dropped, so the screen already
                // requested opens as asked.
                if (bw.IsBusy) return;

                //로딩화면 활성화 
                DXMainWindow._loadingPanel.Visibility = Visibility.Visible;

                //문장이 길어서 처리
                _name = name;
                _content = content;

                // The fields are assigned before the worker starts, so the completion handler sees
                // this request's values.
                bw.RunWorkerAsync();
            }
            catch
            {
            }
        }

    }//public static class XNavControl

}

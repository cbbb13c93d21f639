/*
 * Polls real-time state on a background thread every five seconds and rebuilds a stack of item
 * views on the UI thread from each result, while a one-second dispatcher timer refreshes a
 * date-time label. The constructor starts both the thread and the timer. Closing the window clears
 * isPolling to end the loop, and unloading stops the timer.
 */
using SOLMERIO.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

namespace SOLMERIO.Contents.Monitoring
{
    /// <summary>
    /// ucMonitoring.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ucMonitoring : DevExpress.Xpf.Core.DXWindow
    {
        List<ucMonitorItem> _mItem = new List<ucMonitorItem>();
        FMyTMs _fmt = new FMyTMs();
        /// <summary>
        /// Shared flag: set to false on closing and read by the polling loop to decide whether to
        /// poll again.
        /// </summary>
        bool isPolling;
        DispatcherTimer timer;
        public ucMonitoring()
        {
            InitializeComponent();


            isPolling = true;
            Thread thread = new Thread(RunMonitor);
            thread.Start();
            timer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 1) };
            timer.Tick += Timer_Tick;
            timer.Start();

            this.Unloaded += UcMonitoring_Unloaded;
        }

        private void UcMonitoring_Unloaded(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            timer = null;
        }


        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                lbDateTime.Content = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception )
            {
            }
        }

        private void ShowState(List<XMESREAL> _ltData)
        {
            // Clears every existing view first, so each poll replaces the display rather than
            // appending to it.
            if (_spMonitor.Children.Count > 0) _spMonitor.Children.Clear();
             
            foreach(XMESREAL real in _ltData)
            {
                ucMonitorItem view = new ucMonitorItem(real);
                view.Height = 100;
                // Inserting at index 0 reverses the order: for data A, B, C the panel shows C, B,
                // A from the top.
                _spMonitor.Children.Insert(0, view);
            }
        }

        private void RunMonitor()
        {
            while(isPolling)
            {
                try
                {
                    List<XMESREAL> ltRealData = _fmt.GetRealState();
                    // BeginInvoke queues the update without waiting, because the panel may only be
                    // touched from the UI thread.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(() => {
                            if (ltRealData != null) ShowState(ltRealData);
                        }));  
                }
                catch 
                {
                   // A failed fetch skips this round, and the finally block still sleeps before
                   // the next attempt.
                   continue;
                }
                finally
                {
                    // Sets the five-second poll interval; the loop checks isPolling only after this
                    // sleep, so polling can run one more round after closing.
                    Thread.Sleep(5000);
                }
            }
        }

        private void bdLogo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_Closing(object sender, CancelEventArgs e)
        {
            isPolling = false;
        }
    }
}

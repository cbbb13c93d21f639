/*
 * Shows a modal touch-pad dialog for numeric input and returns the value left in the pad control's
 * Tag, or 0 when reading it fails.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using SOLMERIO.CommonComponent;


namespace SOLMERIO.Controller
{
    public static class TouchPadControl
    {
        public static double GetValue()
        {
            try
            {
                double ScreenWidth = SystemParameters.PrimaryScreenWidth;
                double ScreenHeight = SystemParameters.PrimaryScreenHeight;

                XTouchPad xUserControl = new XTouchPad();
                // The window's top-left corner sits at half the primary screen width and a third
                // of its height, which is 960 and 360 on a 1920x1080 screen.
                var dxWindow = new DXWindow
                {
                    Title = "값 입력 터치패드",
                    WindowStyle = WindowStyle.SingleBorderWindow,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    Left = ScreenWidth / 2,
                    Top = ScreenHeight / 3,
                    Width = 420,
                    Height = 600,
                    Content = xUserControl
                };
                dxWindow.ShowDialog();

                // This runs only after the dialog closes. A null Tag converts to 0, and a
                // non-numeric Tag throws and is caught below.
                return Convert.ToDouble(xUserControl.Tag);
            }
            catch
            {
                return 0;
            }
        }
    }

}

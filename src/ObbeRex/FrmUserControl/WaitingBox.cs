using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// A small modal window that shows a text while an action runs on a worker thread, and closes
    /// when the action ends. The UI thread stays free, so the action may Invoke onto it.
    /// </summary>
    public class WaitingBox : Window
    {
        private WaitingBox(string text)
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            MinWidth = 200;
            MinHeight = 60;
            Content = new TextBlock { Text = text, Margin = new Thickness(20), VerticalAlignment = VerticalAlignment.Center };
        }

        /// <summary>
        /// Runs action on a worker thread behind the window; an exception of the action is thrown
        /// again here.
        /// </summary>
        public static void Show(Action action, string text)
        {
            WaitingBox box = new WaitingBox(text);
            Exception error = null;
            box.Loaded += (sender, e) => Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                box.Dispatcher.BeginInvoke(new Action(box.Close));
            });
            box.ShowDialog();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }
    }
}

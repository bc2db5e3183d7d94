using System;
using System.Windows;
using System.Windows.Threading;
using ObbeRex.Entity;
using System.Threading;

namespace BrivoLor
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        static Mutex mutex = null;
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.ToString());
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //检查是否程序已经运行
            mutex = new Mutex(true, DeviceData.SoftwareName);
            // Owning the mutex at creation and then waiting on it makes two holds. The release
            // below drops one, so a later copy fails this zero-timeout wait.
            if (!mutex.WaitOne(0, false))//不等待，立即返回
            {
                //通知已运行的程序显示窗口
                FileIO.PostMessage(FileIO.FindWindow(null, DeviceData.SoftwareName), 1125, 0, 0x65);
                this.Shutdown();
                return;
            }
            mutex.ReleaseMutex();
        }
    }
}

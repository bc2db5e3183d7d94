/*
 * Shows a message window whose label names a key read from row 0 of DeviceData.KeyConvent and says
 * whether recording starts or stops, or asks for a key to add to a macro. Both constructors fill
 * the label once, before any caller can set IsState, so they always show the StopRecording text. A
 * caller that sets IsState or Key afterwards has to call ActionMacro again. Alt+F4 and Alt+Space
 * are suppressed so the window can't be closed or have its system menu opened from the keyboard.
 */
using BrivoLor;
using BrivoLor.Help;
using ObbeRex.Entity;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Forms = System.Windows.Forms;

namespace ObbeRex.Msg
{
    /// <summary>
    /// Interaction logic for FrmHotKey.xaml
    /// </summary>
    public partial class FrmHotKey : Window
    {
        public string START = " を押すとレコーディングをストップします。";
        public string END = " を押すとレコーディングをスタートします。";
        public string NewAction="マクロに追加するキーを押してください";
        /// <summary>
        /// Key whose label is shown. The parameterless constructor leaves it at zero, so the lookup
        /// uses the column CODE_00.
        /// </summary>
        public Forms.Keys Key;
        /// <summary>
        /// True selects the StartRecording text and false the StopRecording text.
        /// </summary>
        public Boolean IsState;
        public FrmHotKey()
        {
            InitializeComponent();
            labHot.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
            ActionMacro();
        }

        public FrmHotKey(Forms.Keys Keys)
        {
            InitializeComponent();
            Key = Keys;
            labHot.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
            ActionMacro();
        }

        public void ActionMacro()
        {
            // Only the low byte of the key is kept, written as two uppercase hex digits: Keys.F9
            // (0x78) gives "78", so the column is CODE_78. Modifier bits are dropped.
            string key = String.Format("{0:X2}", (byte)Key);
            if (IsState)
            {
                labHot.Text = MainWindow.myCurrentLang.StartRecording.Replace("#", DeviceData.KeyConvent.Rows[0]["CODE_" + key].ToString());
            }
            else
            {
                labHot.Text = MainWindow.myCurrentLang.StopRecording.Replace("#", DeviceData.KeyConvent.Rows[0]["CODE_" + key].ToString());
            }
        }

        /// <summary>
        /// 新建动作
        /// </summary>
        public void InsertNewAction()
        {
            // For every other language the Japanese default in NewAction is shown as it is.
            if (DeviceData.DefaultLan == "English")
            {
                NewAction = MainWindow.myCurrentLang.WaitAction;
            }
            labHot.Text = NewAction;

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyStates == Keyboard.GetKeyStates(System.Windows.Input.Key.F4) && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                e.Handled = true;
            }

            //禁止系统快捷键
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.SystemKey == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}

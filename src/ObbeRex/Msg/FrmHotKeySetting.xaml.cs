/*
 * Waits for the user to press one key and stores it as the hotkey. The constructor installs a
 * global keyboard hook, so every key press goes to OnKeyPress while the window is open. On key
 * down, NotHotkey only updates the label. On key up, eleven fixed vkCode/scanCode pairs are
 * refused and leave the window and hook in place. Any other released key is saved through
 * SQLManage.HotKeySetting, then the hook is removed and the window closes. Every path sets handle
 * to false.
 */
using BrivoLor;
using BrivoLor.Help;
using ObbeRex.Help;
using System.Windows;
using System.Windows.Controls;
using Forms = System.Windows.Forms;

namespace ObbeRex.Msg
{
    /// <summary>
    /// Interaction logic for FrmHotKeySetting.xaml
    /// </summary>
    public partial class FrmHotKeySetting : Window
    {
        /// <summary>
        /// Stays installed until a key is accepted. Closing the window by another route leaves this
        /// hook in place.
        /// </summary>
        public KeyboardHookLib _keyboardHook;
        public FrmHotKeySetting()
        {
            InitializeComponent();
            FontSetting();
            InitHook();
        }

        public void FontSetting()
        {
            this.labHot.Text = MainWindow.myCurrentLang.SetHot;

            BrivoLor.Help.BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labHot, TextBlock.FontFamilyProperty);
        }


        /// <summary>
        /// 初始化注册钩子
        /// </summary>
        public void InitHook()
        {
            _keyboardHook = new KeyboardHookLib();
            // From this call on, OnKeyPress runs for keys pressed in any window, not just this
            // one.
            _keyboardHook.InstallHook(this.OnKeyPress);
        }

        /// <summary>
        /// 处理钩子回调的方法
        /// </summary>
        /// <param name="hookStruct"></param>
        /// <param name="handle"></param>
        /// <param name="MyKey"></param>
        public void OnKeyPress(KeyboardHookLib.HookStruct hookStruct, out bool handle, KeyboardHookLib.KeyAction MyKey)
        {
            // The hook's vkCode is read as a Windows Forms key value so it can be saved as a byte
            // later.
            Forms.Keys getKeycode = (Forms.Keys)hookStruct.vkCode;
            if (KeyboardHookLib.KeyAction.KeyDown == MyKey)
            {
                // Key down only changes the label. Nothing is saved until the key is released.
                NotHotkey(hookStruct);
            }
            if ((KeyboardHookLib.KeyAction.KeyUp == MyKey))
            {
                // This can become true only when the released key is NumLock itself. Every other
                // key always goes through the filter below.
                bool isNumLock = false;

                // A non-zero key state is treated as NumLock on, which skips the filter below.
                if (hookStruct.vkCode == (int)Forms.Keys.NumLock)//判断NumLock虚拟键码值
                {
                    isNumLock = FileIO.GetKeyState(hookStruct.vkCode) != 0;

                }
                if (!isNumLock)
                {
                    // Each refused pair is matched only with flags equal to 128 here. The same
                    // pair with any other flags is saved as a hotkey.
                    if (hookStruct.vkCode == 45 && hookStruct.scanCode == 82 && hookStruct.flags == 128)
                    {
                        // Only this first pair also resets the label on release. The other refused
                        // pairs keep the text that NotHotkey set on key down.
                        this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 35 && hookStruct.scanCode == 79 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 40 && hookStruct.scanCode == 80 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 34 && hookStruct.scanCode == 81 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 37 && hookStruct.scanCode == 75 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 12 && hookStruct.scanCode == 76 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 39 && hookStruct.scanCode == 77 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 36 && hookStruct.scanCode == 71 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 38 && hookStruct.scanCode == 72 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 33 && hookStruct.scanCode == 73 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                    else if (hookStruct.vkCode == 46 && hookStruct.scanCode == 83 && hookStruct.flags == 128)
                    {
                        handle = false;
                        return;
                    }
                }
                // The cast keeps the low 8 bits of the key code; a code of 145 is stored as the
                // byte 145.
                SQLManage.HotKeySetting((byte)getKeycode);
                // The hook is removed before Close. Otherwise a later key press could call back
                // into a closed window.
                _keyboardHook.UninstallHook();
                this.Close();
               
            }
            // Also covers key down and any other action, so the out parameter is set on every
            // path.
            handle = false;
        }

        /// <summary>
        /// Matches the same eleven vkCode/scanCode pairs as the key-up filter, but with flags 0. A
        /// match shows HotKeyNot. Any other key, including a refused pair with other flags, puts
        /// the SetHot prompt back.
        /// </summary>
        private void NotHotkey(KeyboardHookLib.HookStruct hookStruct)
        {
            if (hookStruct.vkCode == 45 && hookStruct.scanCode == 82 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 35 && hookStruct.scanCode == 79 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 40 && hookStruct.scanCode == 80 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 34 && hookStruct.scanCode == 81 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 37 && hookStruct.scanCode == 75 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 12 && hookStruct.scanCode == 76 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 39 && hookStruct.scanCode == 77 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 36 && hookStruct.scanCode == 71 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 38 && hookStruct.scanCode == 72 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 33 && hookStruct.scanCode == 73 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else if (hookStruct.vkCode == 46 && hookStruct.scanCode == 83 && hookStruct.flags == 0)
            {
                this.labHot.Text = MainWindow.myCurrentLang.HotKeyNot;
            }
            else
            {
                this.labHot.Text = MainWindow.myCurrentLang.SetHot;
            }
        }
    }
}

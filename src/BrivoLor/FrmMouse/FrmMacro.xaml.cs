/*
 * Records, edits, stores and reloads device macros made of key, mouse-button, wheel, cursor-point
 * and delay rows. All of them are held as LayerItem rows in the shared DeviceData.MacroLayers
 * collection, and a trailing "end" row always stays last. Recording starts from the start button,
 * which shows FrmHotKey and installs a keyboard hook. Releasing the hotkey arms the recording and
 * also installs a mouse hook. Each hooked event then becomes a row inserted just before "end",
 * while Len tracks the encoded byte size and recording stops near the 256-byte limit. ConventBuff
 * encodes a macro and hands it to Cmd. The two HID events bound in InitHook bring back the stored
 * size, which updates DeviceData.MacroNameList, and raw macro bytes, which ConventItem decodes
 * back into rows. Drag-swapping, inserting actions, editing delays, XML import and export,
 * deleting and renaming also keep DeviceData.KeyBtnList in step. Window_Closing stops the hooks
 * and unbinds both HID events.
 */
using ObbeRex;
using ObbeRex.Entity;
using ObbeRex.FrmMouse;
using ObbeRex.FrmUserControl;
using ObbeRex.Help;
using ObbeRex.Msg;
using ObbeRex.UserControl;
using BrivoLor.Entity;
using BrivoLor.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Cursor = System.Windows.Forms.Cursor;
using DragEventArgs = System.Windows.DragEventArgs;
using GiveFeedbackEventArgs = System.Windows.GiveFeedbackEventArgs;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
using MessageBox = System.Windows.MessageBox;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseEventHandler = System.Windows.Input.MouseEventHandler;
using Point = System.Drawing.Point;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;

namespace BrivoLor.FrmMouse
{
    /// <summary>
    /// FrmMacro.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMacro : Window
    {
        /// <summary>
        /// Fills TempPoint with the live cursor position. MousePointRec calls it when a cursor move
        /// has waited long enough to be kept.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out Point pt);
        /// <summary>
        /// Called once, from Window_Closing, on the handle of MyNoDropCursor.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
        /// <summary>
        /// Category of a record's code byte as FindEvent classifies it. GetItemType switches on it
        /// to choose the row's EventType and how many bytes the record spans. FindEvent never
        /// returns 延时.
        /// </summary>
        public enum ItemType
        {
            键盘按键,
            鼠标按键,
            滚轮,
            绝对坐标,
            相对坐标,
            延时
        }

        /// <summary>
        /// ChooseRecord sets CurrentRecordType to one of the first four values from the two point
        /// checkboxes. PointCalc and MovePointCalc then decide from it whether clicks or cursor
        /// moves also produce point rows.
        /// </summary>
        public enum RecordSetting
        {
            普通动作记录,
            点击位移记录,
            光标位移记录,
            All,
            FileSizePriority
        }

        /// <summary>
        /// The duplicate-name notice that btnInMacro_Click shows when an imported file's MacroName
        /// is already in the list.
        /// </summary>
        public ObbeRex.FrmUserControl.FrmLeftButtonTip Tip;
        /// <summary>
        /// Set only at the end of InsertNewAction. NewInsertMouseKey ignores every mouse event
        /// until it is true, and clears it after inserting a button-up or a wheel row.
        /// </summary>
        public bool IsDownNewAction = false;
        /// <summary>
        /// Row index where insert-mode rows go. InsertMouseItemAdd and the point insert advance it
        /// after each row, so a button down followed by its up lands in order.
        /// </summary>
        public int NewInsertPoint;
        /// <summary>
        /// Tells MyHID_BindMacroName_Event how to treat the device's answer. True adds New to the
        /// name list as a new entry; false only updates the size of the entry with the answered
        /// MacroID.
        /// </summary>
        public bool SaveType = false;
        /// <summary>
        /// Holds the slot number GetMacroID found for the macro being sent from btnOut_click_1.
        /// </summary>
        public int ID;
        /// <summary>
        /// Last click position in click-point mode, or the start position in cursor modes. (0,0)
        /// counts as not yet set, and btnClear_Click and import reset it to that.
        /// </summary>
        public System.Windows.Point absolutePoint = new System.Windows.Point();
        /// <summary>
        /// Running encoded size of the macro in bytes; an empty macro is 4. Key and mouse rows add
        /// 2, point rows add 6, and delays above 127 ms add 4 (see AddByteLen). Recording and
        /// inserting stop at or before 256, and UpdateMacroDataItem trims rows when the size is
        /// above 256.
        /// </summary>
        public int Len = 4;
        public RecordSetting CurrentRecordType;
        /// <summary>
        /// The recording prompt window. Its IsVisible and IsState drive OnKeyPress's state machine
        /// and decide whether StopAllMacro has anything to tear down.
        /// </summary>
        public FrmHotKey hot;
        /// <summary>
        /// Num given to the next new row. InitMacroDataNo and ConventItem reset it, each added row
        /// increments it, and DropSot renumbers all rows after edits.
        /// </summary>
        public int Number;
        public LayerItem TempLayerItem = null;
        /// <summary>
        /// Time of the last recorded event, used to compute delays in milliseconds. A default
        /// DateTime (Ticks 0) means no event yet, so the next delay check only stamps the time.
        /// </summary>
        public DateTime CurrentDelay;
        public KeyboardHookLib _keyboardHook;
        public MouseHookLib _mouseHook;
        public Keys HotKey;
        /// <summary>
        /// True while a recording is armed. It mirrors hot.IsState after the hotkey is released and
        /// decides which half of OnKeyPress runs.
        /// </summary>
        public bool State = false;
        /// <summary>
        /// The existing list entry being overwritten or renamed; set from the current selection in
        /// btnOut_click_1 and MyMacroNameList_MouseDoubleClick.
        /// </summary>
        public ObbeRex.Entity.Macro Copy;
        /// <summary>
        /// Macro built for a new slot or read from an XML file. It waits here until
        /// MyHID_BindMacroName_Event inserts it into DeviceData.MacroNameList.
        /// </summary>
        public ObbeRex.Entity.Macro New;

        /// <summary>
        /// Cursor shown during row drags by MyMacroDataList_PreviewGiveFeedback.
        /// </summary>
        private Cursor MyNoDropCursor;
        /// <summary>
        /// Buffer for GetCursorPos, in screen pixels.
        /// </summary>
        public Point TempPoint = new Point();
        /// <summary>
        /// Current point in cursor and click recording; AddMovePont and AddMovePontClick subtract
        /// TempPointA from it to get a relative step.
        /// </summary>
        private System.Windows.Point TempPointB = new System.Windows.Point();
        /// <summary>
        /// Last point written as a row. Relative point rows are deltas from it, and it is moved
        /// forward after each one.
        /// </summary>
        private System.Windows.Point TempPointA = new System.Windows.Point();

        /// <summary>
        /// The steps run in order: controls must exist before the language bindings and the
        /// ItemsSource assignments touch them. InitHook creates the hook objects that the start and
        /// insert buttons rely on.
        /// </summary>
        public FrmMacro()
        {
            InitializeComponent();
            InitHook();
            InitMacroNameControl();
            // Guarantees the trailing "end" row exists before any row is inserted at Items.Count -
            // 1.
            AddItemEnd();
            FontSetting();
            FontStyleSetting();
            // GetHicon creates a new icon handle; Window_Closing releases it.
            MyNoDropCursor = new Cursor(ObbeRex.Properties.Resources.MyNoDropCursor.GetHicon());
        }

        #region 切换语言
        /// <summary>
        /// Only for English does it bind texts and fonts to MainWindow.myCurrentLang properties;
        /// for any other DefaultLan the XAML values stay as they are.
        /// </summary>
        public void FontSetting()
        {
            string CurrentLang = DeviceData.DefaultLan;
            if (CurrentLang == "English")
            {
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MacroSetsScreen", this, TitleProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MacroSetsScreen", labTitle, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "EditMacro", labEditMacro, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SaveMacro", labSaveMacro, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "RecordingSet", labMacroType, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "StartMacro", btnStrat, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "ClearEditor", btnClear, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SetHotkey", btnHotSetting, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "ReadFromFile", btnInMacro, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SaveToFile", btnSaveMacro, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "DeleteMacro", btnDel, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MacroDelay", checkTime, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MacroPoint", checkClickPoint, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MacroMovePoint", checkMousePoint, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "PrecisionPriority", raAccurate, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FileSizePriority", raContent, ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "btnMacroMode", btnMacroMode, TextBlock.TextProperty);
                // These three are assigned once rather than bound, so they are not updated if the
                // language object changes afterwards.
                labTotSize.Text = MainWindow.myCurrentLang.CurrentMacroTotalByte;
                labCurrentSize.Text = MainWindow.myCurrentLang.CurrentMacroCmdByte;
                labMacroMode.Text = MainWindow.myCurrentLang.MacroNoramelModel;
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", MyMacroDataList, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labTotSize, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labCurrentSize, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labMacroMode, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labTitle, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labEditMacro, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labSaveMacro, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labMacroType, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnStrat, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnClear, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnHotSetting, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnInMacro, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnSaveMacro, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnDel, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", checkTime, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", checkClickPoint, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", checkMousePoint, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", raAccurate, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", raContent, FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnMacroMode, TextBlock.FontFamilyProperty);

            }

        }
        /// <summary>
        /// Widens both precision radio buttons and moves the second one to the right so the longer
        /// English labels fit; other languages keep the XAML layout.
        /// </summary>
        public void FontStyleSetting()
        {
            string CurrentLang = DeviceData.DefaultLan;
            if (CurrentLang == "English")
            {
                raAccurate.Width = 120;
                raContent.Width = 120;
                Canvas.SetLeft(raContent, 161);
            }

        }


        /// <summary>
        /// Creates fresh hook objects and subscribes to the device's macro-name and macro-data
        /// events.
        /// </summary>
        public void InitHook()
        {
            _keyboardHook = new KeyboardHookLib();
            _mouseHook = new MouseHookLib();
            // Removing before adding keeps the handlers from being subscribed twice if InitHook
            // runs again on the same window.
            DeviceData.MyHID.BindMacroName_Event -= new global::HIDCommonClass.BindMacroName(MyHID_BindMacroName_Event);
            DeviceData.MyHID.BindMacroDatalist_Event -= new global::HIDCommonClass.BindMacroDatalist(MyHID_BindMacroDatalist_Event);
            DeviceData.MyHID.BindMacroName_Event += new global::HIDCommonClass.BindMacroName(MyHID_BindMacroName_Event);
            DeviceData.MyHID.BindMacroDatalist_Event += new global::HIDCommonClass.BindMacroDatalist(MyHID_BindMacroDatalist_Event);
        }
        #endregion

        #region MacroName 绑定
        /// <summary>
        /// Binds the name list to the shared collection, then shows the free space on the device.
        /// </summary>
        public void InitMacroNameControl()
        {
            MyMacroNameList.ItemsSource = DeviceData.MacroNameList;
            MacroNameList_CollectionChanged();

        }
        /// <summary>
        /// Computes the device space left for macros as 256 bytes per free slot out of 60, not
        /// counting the list's trailing entry.
        /// </summary>
        private void MacroNameList_CollectionChanged()
        {

            int count = DeviceData.MacroNameList.Count - 1;
            // Example: three entries, one of them the trailing entry, give count 2, so (60 - 2) *
            // 256 = 14848 bytes are shown as free.
            int tempSzie = (60 - count) * 256;
            labTotSize.Text = MainWindow.myCurrentLang.CurrentMacroTotalByteStr + tempSzie + " Bytes";
        }
        #endregion
        #region 添加后置“end”
        /// <summary>
        /// Adds the sentinel "end" row only when the row collection is empty, then (re)binds the
        /// data list. Callers clear the collection first when they want a fresh macro.
        /// </summary>
        public void AddItemEnd()
        {
            if (DeviceData.MacroLayers.Count <= 0)
            {
                ObbeRex.Entity.LayerItem li = new LayerItem();
                li.Content = "end";
                li.MyContent = "end";
                // EventType 0 marks the sentinel. Drops onto it are refused, and selecting it
                // jumps to the row above.
                li.EventType = 0;
                li.Num = 1;
                li.Delay = 0;
                DeviceData.MacroLayers.Add(li);

            }
            MyMacroDataList.ItemsSource = DeviceData.MacroLayers;
        }

        #endregion

        #region 获取原始HotKEY
        /// <summary>
        /// Reloads the stored recording hotkey so that OnKeyPress compares against the current
        /// setting.
        /// </summary>
        public void GetHotKey()
        {

            HotKey = (Keys)SQLManage.GetHotKey();
        }
        #endregion

        #region 切换记录点
        /// <summary>
        /// Maps the click-point and cursor-point checkboxes to CurrentRecordType. Both unchecked,
        /// click only, both, or cursor only give the four recording modes.
        /// </summary>
        public void ChooseRecord()
        {

            if (checkClickPoint.IsChecked == false && checkMousePoint.IsChecked == false)
            {
                CurrentRecordType = RecordSetting.普通动作记录;
            }
            else if (checkClickPoint.IsChecked == true && checkMousePoint.IsChecked == false)
            {
                CurrentRecordType = RecordSetting.点击位移记录;
            }
            else if (checkClickPoint.IsChecked == true && checkMousePoint.IsChecked == true)
            {
                CurrentRecordType = RecordSetting.All;
            }
            else if (checkClickPoint.IsChecked == false && checkMousePoint.IsChecked == true)
            {
                CurrentRecordType = RecordSetting.光标位移记录;
            }
        }

        #endregion

        #region 开始/停止录制
        /// <summary>
        /// Toggles recording. While Len is under 256, the first click opens the hotkey window and
        /// the next click, while it is visible, closes it. InsertHotKey then starts or stops
        /// according to whether the window ended up visible.
        /// </summary>
        private void btnStrat_Click(object sender, RoutedEventArgs e)
        {
            if (Len < 256)
            {
                //读取当前StateHotKey
                GetHotKey();

                //开始或者关闭录制快捷
                if (hot == null)
                {
                    // A new FrmHotKey is created each time it is shown, because a closed window
                    // cannot be shown again.
                    hot = new FrmHotKey(HotKey);
                    hot.Owner = this;
                    hot.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    hot.Show();
                }
                else if (hot.IsVisible)
                {
                    StopAllMacro();
                    hot.Close();

                }
                else //初始化录制
                {
                    hot = new FrmHotKey(HotKey);
                    hot.Owner = this;
                    hot.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    hot.Show();

                }
                // Checked after the branch, so a click that just closed the window passes false
                // and only re-enables the controls.
                InsertHotKey(hot.IsVisible);
            }
            else
            {
                MessageBox.Show("Lack of space !!");
            }
        }
        #endregion


        #region 监听HotKey+数据处理
        /// <summary>
        /// Only the keyboard hook is started here; the mouse hook waits until OnKeyPress sees the
        /// hotkey released.
        /// </summary>
        public void InsertHotKey(bool Strat)
        {
            if (Strat) //Start
            {
                StratMacro();
            }
            else
            {
                StopAllMacro();
            }
        }
        private void StratMacro()
        {
            // Recording is not armed until the hotkey is released, so key events before that only
            // refresh the prompt.
            State = false;
            ChooseRecord();
            // Resets the delay timer so the first recorded event doesn't produce a delay measured
            // from an earlier session.
            CurrentDelay = new DateTime();
            //键盘
            _keyboardHook.InstallHook(this.OnKeyPress);


        }

        /// <summary>
        /// 第二次录制时Num需要接着改变
        /// </summary>
        private void InitMacroDataNo()
        {
            // Continues numbering after rows already in the list. Example: four rows plus "end"
            // give Items.Count 5, so the next row is numbered 5; a list holding only "end" starts
            // at 1.
            if (MyMacroDataList.Items.Count > 1)
            {
                Number = MyMacroDataList.Items.Count;
            }
            else
            {
                Number = 1;//初始值 1
            }
        }

        /// <summary>
        /// Installs the mouse hook and resets the delay timer again, since key presses before
        /// arming may have stamped it.
        /// </summary>
        public void StratMouseMacro()
        {
            CurrentDelay = new DateTime();
            //鼠标
            _mouseHook.InstallHook(this.OnMousePress);

        }
        /// <summary>
        /// The uninstall is queued on the window's dispatcher rather than run inline, so it happens
        /// after the current handler returns.
        /// </summary>
        public void Uninsall()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _mouseHook.UninstallHook();
                _keyboardHook.UninstallHook();

            }));

        }
        /// <summary>
        /// Always re-enables the controls. Hooks are removed and the prompt closed only while the
        /// prompt is still visible, so a second call is harmless.
        /// </summary>
        private void StopAllMacro()
        {
            ControlEnabled(true);
            if (hot != null && hot.IsVisible)
            {
                Uninsall();
                hot.Close();


            }
        }
        /// <summary>
        /// Trims rows from the end until Len is 256 or less. Called before sending so the encoded
        /// macro fits.
        /// </summary>
        private void UpdateMacroDataItem()
        {
            if (Len > 256)
            {
                //剪切256长度以内最大值
                for (int i = MyMacroDataList.Items.Count - 2; i > 0; i--)
                {
                    // The loop starts at Count - 2, the last row before "end", and stops at index
                    // 1, so the first row and "end" are never removed.
                    LayerItem tempLayerItem = MyMacroDataList.Items[i] as LayerItem;
                    switch (tempLayerItem.EventType)
                    {
                        case 1:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            // A delay row costs 4 bytes only above 127 ms, matching AddByteLen(1);
                            // shorter delays were never counted, so removing them frees nothing.
                            if (tempLayerItem.Delay > 127)
                            {
                                Len -= 4;
                            }
                            break;
                        case 2:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 3:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 4:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 5:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 8:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 9:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            Len -= 2;
                            break;
                        case 10:
                            DeviceData.MacroLayers.Remove(tempLayerItem);
                            // Point rows (EventType 10) cost 6 bytes, matching AddByteLen(2).
                            Len -= 6;
                            break;
                    }
                    // Stops as soon as the size fits, so only the fewest trailing rows are
                    // dropped. Example: Len 262 after removing one point row becomes 256 and the
                    // loop ends.
                    if (Len <= 256)
                    {
                        break;
                    }
                }
                labHookSize.Text = Len + " Bytes";
            }

        }
        private void StopKeyMacro()
        {
            State = false;
            _mouseHook.UninstallHook();
        }
        #endregion

        #region 插入动作
        /// <summary>
        /// Mouse handler while inserting a single action. A button down inserts a row and waits;
        /// the up, or one wheel step, inserts and ends the session. Button ids come from
        /// InsertMouseItemAdd.
        /// </summary>
        public void NewInsertMouseKey(MouseEventArgs MyMouse, ButtonAction btnAction)
        {
            if (IsDownNewAction)
            {
                switch (btnAction)
                {
                    case ButtonAction.ButtonDown:
                        InsertMouseItemAdd(MyMouse, 4);
                        break;
                    case ButtonAction.ButtonUp:
                        InsertMouseItemAdd(MyMouse, 5);
                        IsDownNewAction = false;
                        break;
                    case ButtonAction.WheelUP:
                        InsertMouseItemAdd(MyMouse, 8);
                        IsDownNewAction = false;
                        break;
                    case ButtonAction.WheelDown:
                        InsertMouseItemAdd(MyMouse, 9);
                        IsDownNewAction = false;
                        break;
                    case ButtonAction.None:
                        break;
                }
                // The teardown is queued on the dispatcher, then renumbers rows, closes the
                // prompt, removes both hooks and re-enables the controls.
                if (IsDownNewAction == false)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DropSot();
                        hot.Close();
                        _keyboardHook.UninstallHook();
                        _mouseHook.UninstallHook();
                        ControlEnabled(true);
                    }));

                }
            }
        }
        /// <summary>
        /// Mouse handler during recording. Button and wheel events become rows through
        /// MouseItemAdd, and plain moves (ButtonAction.None) go to MovePointCalc, which records
        /// them only in the cursor modes.
        /// </summary>
        public void OnMousePress(MouseEventArgs MyMouse, ButtonAction btnAction)
        {
            try
            {
                switch (btnAction)
                {
                    case ButtonAction.ButtonDown:
                        MouseItemAdd(MyMouse, 4);
                        break;
                    case ButtonAction.ButtonUp:
                        MouseItemAdd(MyMouse, 5);
                        break;
                    case ButtonAction.WheelUP:
                        MouseItemAdd(MyMouse, 8);
                        break;
                    case ButtonAction.WheelDown:
                        MouseItemAdd(MyMouse, 9);
                        break;
                    case ButtonAction.None:
                        MovePointCalc(MyMouse, 0);
                        break;
                }
            }
            catch (Exception)
            {

                // Any exception is rethrown unchanged to the hook's caller.
                throw;
            }

        }

        #region InsertNewActoin

        /// <summary>
        /// Keyboard handler while inserting a single action. Key down goes in at NewInsertPoint and
        /// key up right after it, so a pair stays adjacent. The key-up ends the session.
        /// </summary>
        public void OnInsertNewKeyPress(KeyboardHookLib.HookStruct hookStruct, out bool handle, KeyboardHookLib.KeyAction MyKey)
        {
            // handle is set to false on every call.
            handle = false;
            //insert down
            if (MyKey == KeyboardHookLib.KeyAction.KeyDown)
            {
                Keys MyDownKey = (Keys)hookStruct.vkCode;
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)MyDownKey;
                li.MyContent = MyDownKey.ToString();
                li.EventType = 2;
                li.Num = Number;
                li.Delay = 1;
                DeviceData.MacroLayers.Insert(NewInsertPoint, li);
                MyMacroDataList.SelectedIndex = NewInsertPoint;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[NewInsertPoint]);
                // Each key row adds 2 bytes.
                AddByteLen(0);
            }
            //insert up
            if (MyKey == KeyboardHookLib.KeyAction.KeyUp)
            {
                Keys MyUpKey = (Keys)hookStruct.vkCode;
                LayerItem li1 = new LayerItem();
                li1.KeyValue = (byte)MyUpKey;
                li1.MyContent = MyUpKey.ToString();
                li1.EventType = 3;
                li1.Num = Number;
                li1.Delay = 1;
                DeviceData.MacroLayers.Insert(NewInsertPoint + 1, li1);
                MyMacroDataList.SelectedIndex = NewInsertPoint + 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[NewInsertPoint + 1]);
                AddByteLen(0);
                // Same queued teardown as in NewInsertMouseKey, run once the key is released.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    DropSot();
                    hot.Close();
                    _keyboardHook.UninstallHook();
                    _mouseHook.UninstallHook();
                    ControlEnabled(true);
                }));
            }

        }
        #endregion

        /// <summary>
        /// Keyboard handler for recording, a two-state machine. Before arming, only releasing the
        /// hotkey matters; after arming, releasing the hotkey ends the recording and every other
        /// key is recorded. The hotkey's own presses are never recorded, because its key-down
        /// events fall into the hotkey branches, which act only on key-up.
        /// </summary>
        public void OnKeyPress(KeyboardHookLib.HookStruct hookStruct, out bool handle, KeyboardHookLib.KeyAction MyKey)
        {
            //正常情况下，按下屏幕录制确认状态= false
            handle = false;
            if (State == false)
            {
                //按下 hotKey HotAction TRUE
                if (hookStruct.vkCode == (int)HotKey && hot.IsState == false && hot.IsVisible == true)
                {
                    // Arms on release rather than on press, so the hotkey's own key-up is not seen
                    // as a recorded event.
                    if (MyKey == KeyboardHookLib.KeyAction.KeyUp)
                    {
                        ControlEnabled(false);
                        hot.IsState = true;
                        State = hot.IsState;
                        // The row number is fixed before the mouse hook can add rows.
                        InitMacroDataNo();
                        StratMouseMacro();
                        hot.ActionMacro();
                    }
                }
                else//按下任意键, 显示HotAction
                {
                    // Any other key before arming keeps the prompt in its not-armed display.
                    hot.IsState = false;
                    hot.ActionMacro();
                }
            }
            else//末级处理
            {

                //HotKey 处理
                if (hookStruct.vkCode == (int)HotKey && hot.IsState == true)
                {
                    // Ending on release mirrors arming; the controls are enabled again before
                    // StopAllMacro closes the prompt.
                    if (MyKey == KeyboardHookLib.KeyAction.KeyUp)
                    {
                        ControlEnabled(true);
                        hot.IsState = false;
                        //MARK END  录制结束
                        StopAllMacro();
                        hot.ActionMacro();
                        hot.Close();
                        // If no macro name is selected, it selects the last name entry so the
                        // recording can be sent to it. Any exception in that selection is ignored.
                        if (MyMacroNameList.SelectedItem == null)
                        {
                            try
                            {

                                if (MyMacroNameList.Items.Count >= 1)
                                {
                                    MyMacroNameList.SelectedIndex = MyMacroNameList.Items.Count - 1;
                                    MyMacroNameList.ScrollIntoView(DeviceData.MacroNameList[DeviceData.MacroNameList.Count - 1]);
                                }

                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                }
                else
                {
                    //去掉HotKey值
                    if (hot.IsVisible && hot.IsState)
                    {
                        // Each event goes to both helpers, but KeyBoradDown acts only on key-down
                        // and KeyBoradUp only on key-up, so one row is written per event.
                        Keys MyKeyValue = (Keys)hookStruct.vkCode;
                        KeyBoradDown(MyKeyValue, MyKey);
                        KeyBoradUp(MyKeyValue, MyKey);
                        StopHoot();
                    }

                }
            }

        }

        /// <summary>
        /// Locks or unlocks every editing control. It is called with false while recording or
        /// inserting so the list cannot be changed under the hooks.
        /// </summary>
        public void ControlEnabled(bool IEnabled)
        {
            btnOut.IsEnabled = IEnabled;
            btnIn.IsEnabled = IEnabled;
            btnClose.IsEnabled = IEnabled;
            btnMin.IsEnabled = IEnabled;
            btnDel.IsEnabled = IEnabled;
            CanvAction.IsEnabled = IEnabled;
            btnStrat.IsEnabled = IEnabled;
            btnClear.IsEnabled = IEnabled;
            btnHotSetting.IsEnabled = IEnabled;
            btnInMacro.IsEnabled = IEnabled;
            btnSaveMacro.IsEnabled = IEnabled;
            btnAddDelay.IsEnabled = IEnabled;
            btnInserNewKey.IsEnabled = IEnabled;
            btnInsertPoint.IsEnabled = IEnabled;
            btnMacroMode.IsEnabled = IEnabled;
            MyMacroNameList.IsEnabled = IEnabled;
            MyMacroDataList.IsEnabled = IEnabled;


        }
        /// <summary>
        /// Ends recording once the byte budget is full. Called after each recorded key.
        /// </summary>
        private void StopHoot()
        {
            if (Len >= 256)
            {
                StopAllMacro();
            }
        }
        /// <summary>
        /// Records a key-down row (EventType 2); other key actions are ignored here.
        /// </summary>
        public void KeyBoradDown(Keys DownKey, KeyboardHookLib.KeyAction MyKey)
        {
            //键盘按下  

            if (MyKey == KeyboardHookLib.KeyAction.KeyDown)
            {
                KeyItemAdd(DownKey, 2);
            }


        }
        /// <summary>
        /// Adds the byte cost of a new row to Len: type 0 is a key, mouse or wheel row (2 bytes),
        /// type 1 a delay above 127 ms (4), type 2 a point row (6). Other values leave Len as it is
        /// but still refresh the label.
        /// </summary>
        public void AddByteLen(int type)
        {
            switch (type)
            {
                case 0:
                    Len += 2;
                    break;
                case 1:
                    Len += 4;
                    break;
                case 2:
                    Len += 6;
                    break;
            }
            // The label update is sent through the dispatcher because this is also reached from
            // the hook and device handlers.
            this.Dispatcher.Invoke(new Action(() =>
            {
                labHookSize.Text = Len + " Bytes";
            }));

        }

        /// <summary>
        /// Records a key-up row (EventType 3); other key actions are ignored here.
        /// </summary>
        public void KeyBoradUp(Keys UpKey, KeyboardHookLib.KeyAction MyKey)
        {
            //键盘抬起
            if (MyKey == KeyboardHookLib.KeyAction.KeyUp)
            {
                KeyItemAdd(UpKey, 3);
            }



        }
        /// <summary>
        /// Writes any pending delay first, then the key row, so the delay sits between the previous
        /// action and this one. If Len is above 254 a 2-byte row would pass 256, so recording stops
        /// instead.
        /// </summary>
        private void KeyItemAdd(Keys DownKey, int evenType)
        {

            // May add a delay row and up to 4 bytes before the size check below.
            CompDelay();
            if (Len > 254)
            {
                StopAllMacro();
            }
            else
            {
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)DownKey;
                li.MyContent = DownKey.ToString();
                li.EventType = evenType;
                li.Num = Number;
                li.Delay = 1;
                // Inserting at Items.Count - 1 places the row just before "end".
                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                AddByteLen(0);
                Number++;
            }
        }
        /// <summary>
        /// Key row builder used by ConventItem, which may run off the UI thread. The whole insert
        /// goes through Dispatcher.Invoke, and no size check is made because the data comes from
        /// the device.
        /// </summary>
        private void ContentItem(Keys DownKey, int evenType)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)DownKey;
                li.MyContent = DownKey.ToString();
                li.EventType = evenType;
                li.Num = Number;
                li.Delay = 1;
                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                AddByteLen(0);
                Number++;
            }));

        }

        /// <summary>
        /// Mouse or wheel row builder for ConventItem. The byte code is stored as KeyValue and str
        /// is the display text from EventStr.
        /// </summary>
        private void ContentMouseItem(int Keyvalue, string str, int evenType)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)Keyvalue;
                li.MyContent = str;
                li.EventType = evenType;
                li.Num = Number;
                li.Delay = 1;
                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                AddByteLen(0);
                Number++;
            }));

        }

        /// <summary>
        /// Builds a mouse row for insert mode at NewInsertPoint and moves the point forward, so the
        /// matching button-up goes directly after the down.
        /// </summary>
        private void InsertMouseItemAdd(MouseEventArgs MyMouse, int evenType)
        {
            int KeyValue = 0;

            switch (MyMouse.Button)
            {
                case MouseButtons.Left:
                    KeyValue = 0xf1;
                    break;
                case MouseButtons.Middle:
                    KeyValue = 0xf3;
                    break;
                case MouseButtons.None:
                    // With no button, Clicks 7 is taken as one wheel direction (0xf6) and any
                    // other value as the other (0xf7). FindEvent and GetItemType read the same two
                    // codes back as 滚轮.
                    if (MyMouse.Clicks == 7)
                    {
                        KeyValue = 0xf6;
                    }
                    else
                    {
                        KeyValue = 0xf7;
                    }
                    break;
                case MouseButtons.Right:
                    KeyValue = 0xf2;
                    break;
                case MouseButtons.XButton1:
                    KeyValue = 0xf5;
                    break;
                case MouseButtons.XButton2:
                    KeyValue = 0xf4;
                    break;
            }

            // Unlike MouseItemAdd, the display text here is the MouseButtons name, not a localized
            // function name.
            var li = new LayerItem { KeyValue = (byte)KeyValue, MyContent = MyMouse.Button.ToString(), EventType = evenType, Num = Number, Delay = 1 };

            DeviceData.MacroLayers.Insert(NewInsertPoint, li);

            MyMacroDataList.SelectedIndex = NewInsertPoint;
            MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[NewInsertPoint]);
            AddByteLen(0);
            NewInsertPoint++;
            Number++;
        }


        #region MouseDATA 处理
        /// <summary>
        /// Records a mouse button or wheel event. Any delay goes first, then the row with the
        /// button code, then a point row if the recording mode wants one for presses.
        /// </summary>
        private void MouseItemAdd(MouseEventArgs MyMouse, int evenType)
        {
            CompDelay();
            int KeyValue = 0;
            string str = string.Empty;
            switch (MyMouse.Button)
            {
                case MouseButtons.Left:
                    KeyValue = 0xf1;
                    str = FunctionClass.SelectedFunctionName[2];
                    break;
                case MouseButtons.Middle:
                    KeyValue = 0xf3;
                    str = FunctionClass.SelectedFunctionName[3];
                    break;
                case MouseButtons.None:
                    if (MyMouse.Clicks == 7)
                    {
                        KeyValue = 0xf6;
                        str = FunctionClass.SelectedFunctionName[10];
                    }
                    else
                    {
                        KeyValue = 0xf7;
                        str = FunctionClass.SelectedFunctionName[11];
                    }
                    break;
                case MouseButtons.Right:
                    KeyValue = 0xf2;
                    str = FunctionClass.SelectedFunctionName[1];
                    break;
                case MouseButtons.XButton1:
                    KeyValue = 0xf5;
                    str = FunctionClass.SelectedFunctionName[5];
                    break;
                case MouseButtons.XButton2:
                    KeyValue = 0xf4;
                    str = FunctionClass.SelectedFunctionName[4];
                    break;
            }
            // A 2-byte row fits only while Len is at most 254; otherwise recording stops.
            if (Len <= 254)
            {
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)KeyValue;
                li.MyContent = str;
                li.EventType = evenType;
                li.Num = Number;
                li.Delay = 1;
                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                AddByteLen(0);
                Number++;
                // Called after the button row, so a point row follows its press row.
                PointCalc(MyMouse, evenType);
            }
            else
            {
                StopAllMacro();
            }
        }
        /// <summary>
        /// 鼠标绝对位移
        /// </summary>
        /// <param name="MyMouse"></param>
        /// <param name="evenType"></param>
        public void MovePointCalc(MouseEventArgs MyMouse, int evenType)
        {
            // Handles only plain moves (evenType 0), and only in the All and 光标位移记录 modes.
            if (evenType == 0)
            {
                if (CurrentRecordType == RecordSetting.All || CurrentRecordType == RecordSetting.光标位移记录)
                {
                    // The first move records an absolute start point. Later moves pass the
                    // absolute cursor position, and AddMovePont turns it into a step from
                    // TempPointA.
                    if (absolutePoint.X == 0 && absolutePoint.Y == 0)
                    {
                        absolutePoint = new System.Windows.Point() { X = MyMouse.X, Y = MyMouse.Y };
                        MousePointItemAdd(absolutePoint, (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE);//start Point

                    }
                    else
                    {
                        System.Windows.Point tempPoint = new System.Windows.Point() { X = MyMouse.X, Y = MyMouse.Y };
                        MousePointItemAdd(tempPoint, (int)EmPOINTTYPE.POINT_TYPE_RELATIVE);
                    }
                }
            }
        }
        /// <summary>
        /// Adds point rows for button presses (evenType 4). Releases and wheel steps never create
        /// points.
        /// </summary>
        private void PointCalc(MouseEventArgs MyMouse, int evenType)
        {
            //点击位移模式，第一次，其他点击时保存差量
            if (evenType == 4 && CurrentRecordType == RecordSetting.点击位移记录)
            {
                // First press in click-point mode: the absolute position is stored and becomes the
                // base for later steps.
                if (absolutePoint.X == 0 && absolutePoint.Y == 0)
                {
                    absolutePoint = new System.Windows.Point() { X = MyMouse.X, Y = MyMouse.Y };

                    PointItemAdd(absolutePoint, (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE);//start Point

                }
                else
                {
                    // Later presses store the step from the previous press, then move the base.
                    // Example: a press at (500,300) followed by one at (520,280) writes a relative
                    // row (20,-20), and the base becomes (520,280).
                    int Y = MyMouse.Y - (int)absolutePoint.Y;
                    int X = MyMouse.X - (int)absolutePoint.X;
                    System.Windows.Point tempPoint = new System.Windows.Point() { X = X, Y = Y };
                    PointItemAdd(tempPoint, (int)EmPOINTTYPE.POINT_TYPE_RELATIVE);
                    absolutePoint.X = MyMouse.X;
                    absolutePoint.Y = MyMouse.Y;
                }

            }
            //全记录模式
            if (evenType == 4 && CurrentRecordType == RecordSetting.All)
            {
                // All mode writes its first press as an absolute point directly, and also seeds
                // TempPointA so cursor-move and click steps share one base.
                if (absolutePoint.X == 0 && absolutePoint.Y == 0)
                {
                    absolutePoint = new System.Windows.Point() { X = MyMouse.X, Y = MyMouse.Y };
                    TempPointA.X = absolutePoint.X;
                    TempPointA.Y = absolutePoint.Y;
                    LayerItem li = new LayerItem();
                    li.KeyValue = (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE;
                    li.PointX = (int)TempPointA.X;
                    li.PointY = (int)TempPointA.Y;
                    li.EventType = 10;
                    li.Num = Number;
                    li.Delay = 1;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                    MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    AddByteLen(2);
                    Number++;
                }
                else
                {
                    // A press at the same spot as the last written point adds no row.
                    if (TempPointA.X != MyMouse.X || TempPointA.Y != MyMouse.Y)
                    {
                        System.Windows.Point tempPoint = new System.Windows.Point() { X = MyMouse.X, Y = MyMouse.Y };
                        MousePointItemAddClick(tempPoint, (int)EmPOINTTYPE.POINT_TYPE_RELATIVE);
                    }
                }

            }


        }
        /// <summary>
        /// Appends a 6-byte point row with the given command and coordinates through the
        /// dispatcher. Used both by recording and by ConventItem. Above 250 bytes, another 6 would
        /// pass 256, so recording stops instead.
        /// </summary>
        public void PointItemAdd(System.Windows.Point myPoint, int Cmd)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (Len > 250)
                {
                    StopAllMacro();
                }
                else
                {
                    LayerItem li = new LayerItem();
                    li.KeyValue = (byte)Cmd;
                    li.PointX = (int)myPoint.X;
                    li.PointY = (int)myPoint.Y;
                    li.EventType = 10;
                    li.Num = Number;
                    li.Delay = 1;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                    MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    AddByteLen(2);
                    Number++;

                }

            }));

        }
        /// <summary>
        /// Both checkbox branches measure the wait since the last kept point. The flag only decides
        /// whether AddMovePont also writes that wait as a delay row.
        /// </summary>
        public void MousePointItemAdd(System.Windows.Point myPoint, int Cmd)
        {
            int delay = 0;
            bool isPoint = false;
            if (checkTime.IsChecked == true)
            {
                MousePointRec(ref delay, ref isPoint);
                AddMovePont(myPoint, Cmd, delay, isPoint, true);
            }
            else
            {
                MousePointRec(ref delay, ref isPoint);
                AddMovePont(myPoint, Cmd, delay, isPoint, false);
            }
        }
        /// <summary>
        /// Writes a click step with no delay row, whatever the delay checkbox says.
        /// </summary>
        public void MousePointItemAddClick(System.Windows.Point myPoint, int Cmd)
        {
            int delay = 0;
            if (checkTime.IsChecked == true)
            {
                AddMovePontClick(myPoint, Cmd, delay);
            }
            else
            {
                AddMovePontClick(myPoint, Cmd, delay);
            }
        }
        /// <summary>
        /// Writes the step from TempPointA to myPoint as a relative row, then makes myPoint the new
        /// base and restarts the delay timer.
        /// </summary>
        private void AddMovePontClick(System.Windows.Point myPoint, int Cmd, int Delay)
        {
            if (Len > 250)
            {
                StopAllMacro();
            }
            else
            {
                TempPointB.X = myPoint.X;
                TempPointB.Y = myPoint.Y;
                // Example: base (100,100) and click at (130,90) give a row with PointX 30 and
                // PointY -10.
                int X = (int)(TempPointB.X - TempPointA.X);
                int Y = (int)(TempPointB.Y - TempPointA.Y);
                LayerItem li = new LayerItem();
                li.KeyValue = (byte)Cmd;
                li.PointX = X;
                li.PointY = Y;
                li.EventType = 10;
                li.Num = Number;
                li.Delay = 1;
                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                AddByteLen(2);
                Number++;
                CurrentDelay = DateTime.Now;
                TempPointA.X = TempPointB.X;
                TempPointA.Y = TempPointB.Y;
            }
        }
        /// <summary>
        /// Writes cursor-move rows. On the first row of a macro it writes an absolute start point.
        /// After that it writes a relative step only when MousePointRec judged the pause long
        /// enough, optionally preceded by a delay row.
        /// </summary>
        private void AddMovePont(System.Windows.Point myPoint, int Cmd, int Delay, bool isPoint, bool AddType)
        {

            // Count 1 means only "end" is present, so this is the first row and it is written as
            // an absolute point.
            if (DeviceData.MacroLayers.Count == 1)
            {
                if (Len > 252)
                {
                    StopAllMacro();
                }
                else
                {
                    TempPointA.X = myPoint.X;
                    TempPointA.Y = myPoint.Y;
                    LayerItem li = new LayerItem();
                    li.KeyValue = (byte)Cmd;
                    li.PointX = (int)myPoint.X;
                    li.PointY = (int)myPoint.Y;
                    li.EventType = 10;
                    li.Num = Number;
                    li.Delay = 1;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                    MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    AddByteLen(2);
                    Number++;
                }
            }

            // Moves shorter than the threshold set no isPoint, so most hook move events are
            // dropped and only pauses leave rows.
            if (isPoint == true)
            {
                if (AddType) //Add Delay
                {
                    // A delay above 127 ms costs 4 bytes and needs room first; shorter ones are
                    // free.
                    if (Delay > 127)
                    {
                        if (Len > 252)
                        {
                            StopAllMacro();
                            return;
                        }
                        AddByteLen(1);
                    }
                    LayerItem li = new LayerItem();
                    li.KeyValue = 0;
                    li.MyContent = Delay.ToString();
                    li.EventType = 1;
                    li.Num = Number;
                    li.Delay = Delay;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    Number++;
                }

                // Room for the 6-byte step is checked separately from the delay, so a delay row
                // can be written even when the step that follows is refused.
                if (Len > 250)
                {
                    StopAllMacro();
                }
                else
                {
                    TempPointB.X = myPoint.X;
                    TempPointB.Y = myPoint.Y;
                    // Example: base (100,100), cursor now (130,90) after a 200 ms pause; with the
                    // delay box on, this adds a 200 ms delay row (4 bytes, since 200 > 127) and a
                    // (30,-10) step (6 bytes).
                    int X = (int)(TempPointB.X - TempPointA.X);
                    int Y = (int)(TempPointB.Y - TempPointA.Y);
                    LayerItem li1 = new LayerItem();
                    li1.KeyValue = (byte)Cmd;
                    li1.PointX = X;
                    li1.PointY = Y;
                    li1.EventType = 10;
                    li1.Num = Number;
                    li1.Delay = 1;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li1);
                    MyMacroDataList.SelectedIndex = DeviceData.MacroLayers.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    AddByteLen(2);
                    Number++;
                    CurrentDelay = DateTime.Now;
                    TempPointA.X = TempPointB.X;
                    TempPointA.Y = TempPointB.Y;
                }
            }
        }

        private void MousePointRecClick(ref int Delay)
        {
            if (CurrentDelay.Ticks == 0)
            {
                CurrentDelay = DateTime.Now;
            }
            else
            {
                Delay = (int)((DateTime.Now.Ticks - CurrentDelay.Ticks) / 10000);
            }
        }
        /// <summary>
        /// Measures the milliseconds since CurrentDelay (100-ns ticks divided by 10000). If the
        /// wait is over the threshold in the Tag of the checked precision radio button, it marks
        /// the move to be kept and reads the cursor position. The very first call only starts the
        /// timer.
        /// </summary>
        private void MousePointRec(ref int Delay, ref bool isPoint)
        {
            if (CurrentDelay.Ticks == 0)
            {
                CurrentDelay = DateTime.Now;
            }
            else
            {
                // Example: 2,500,000 ticks since the last kept point make 250 ms.
                Delay = (int)((DateTime.Now.Ticks - CurrentDelay.Ticks) / 10000);

                if (raAccurate.IsChecked == true)
                {
                    if (Delay > Convert.ToInt16(raAccurate.Tag))
                    {
                        isPoint = true;
                        GetCursorPos(out TempPoint);
                        TempPointB.X = TempPoint.X;
                        TempPointB.Y = TempPoint.Y;
                    }
                }
                else
                {
                    if (Delay > Convert.ToInt16(raContent.Tag))
                    {
                        isPoint = true;
                        GetCursorPos(out TempPoint);
                        TempPointB.X = TempPoint.X;
                        TempPointB.Y = TempPoint.Y;
                    }
                }
            }
        }


        #endregion

        #region 增加延时计算
        /// <summary>
        /// Inserts the time since the previous recorded action as a delay row, only while the delay
        /// checkbox is on. The first call only starts the timer, and each later call restarts it so
        /// delays never overlap.
        /// </summary>
        public void CompDelay()
        {
            if (checkTime.IsChecked == true)
            {
                if (CurrentDelay.Ticks == 0)
                {
                    CurrentDelay = DateTime.Now;
                }
                else
                {
                    // Ticks are 100 ns, so dividing by 10000 gives milliseconds; 0.3 s gives 300.
                    int Delay = (int)((DateTime.Now.Ticks - CurrentDelay.Ticks) / 10000);

                    // Delays up to 127 ms add no bytes here, which matches ConventItem reading
                    // short delays from the low 7 bits of a record's first byte.
                    if (Delay > 127)
                    {
                        if (Len > 252)
                        {
                            StopAllMacro();
                            return;
                        }
                        AddByteLen(1);



                    }
                    LayerItem li = new LayerItem();
                    li.KeyValue = 0;
                    li.MyContent = Delay.ToString();
                    li.EventType = 1;
                    li.Num = Number;
                    li.Delay = Delay;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li);
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    Number++;
                    CurrentDelay = DateTime.Now;
                }

            }

        }
        #endregion

        #endregion

        #region Out
        /// <summary>
        /// Sends the edited rows to the device. With the trailing name entry (MacroID 0) selected,
        /// it asks for a name and fills a free slot. With a real entry selected, it confirms and
        /// overwrites that entry. Nothing happens unless a name is selected and at least two rows
        /// precede "end".
        /// </summary>
        private void btnOut_click_1(object sender, EventArgs e)
        {
            if (hot != null && hot.IsVisible)
            {
                StopAllMacro();
                hot.Close();
            }
            if (MyMacroNameList.SelectedItem != null && MyMacroDataList.Items.Count > 2)
            {
                if (DeviceData.MacroLayers.Count > 1)
                {
                    // MacroID 0 marks the list's trailing entry, which stands for "save as a new
                    // macro".
                    if ((MyMacroNameList.SelectedItem as Macro).MacroID == 0)
                    {
                        // Items.Count - 1 is the number of real macros; 60 is the slot limit also
                        // used by MacroNameList_CollectionChanged.
                        if (MyMacroNameList.Items.Count - 1 < 60)
                        {
                            //初始化
                            FrmCreateMacroName fmy = new FrmCreateMacroName();
                            fmy.Owner = this;
                            fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            if (fmy.ShowDialog() == true)
                            {
                                // Rows are trimmed to 256 bytes before the slot is chosen and the
                                // buffer is built.
                                UpdateMacroDataItem();
                                SaveType = true;
                                // GetMacroID needs the name list sorted by MacroID, which
                                // MyHID_BindMacroName_Event keeps.
                                ID = GetMacroID();
                                New = new ObbeRex.Entity.Macro();
                                New.MacroName = fmy.MacroName;
                                New.IsNewMacro = true;
                                New.MacroItemData = new ObbeRex.Entity.MacroDatas()
                                {
                                    MacroLayers = DeviceData.MacroLayers
                                };
                                New.MacroID = ID;
                                ConventBuff(New); //更新T-84 MacroName     
                            }

                        }
                        else
                        {
                            MessageBox.Show("Lack of space !!");
                            return;
                        }

                    }
                    else
                    {
                        Copy = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
                        FrmMacroCopyShow fmp = new FrmMacroCopyShow(Copy.MacroName);
                        fmp.Owner = this;
                        fmp.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        if (fmp.ShowDialog() == true)
                        {
                            // An entry still waiting for the device's answer (IsNewMacro true) is
                            // not overwritten.
                            if (Copy.IsNewMacro == false)
                            {
                                UpdateMacroDataItem();
                                SaveType = false;
                                Copy.MacroItemData = new ObbeRex.Entity.MacroDatas()
                                {
                                    MacroLayers = DeviceData.MacroLayers
                                };
                                ConventBuff(Copy);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles the device's answer to a sent macro; add false means the device had no room. A
        /// new macro is listed only if no entry already holds that MacroID, so a repeated answer
        /// doesn't add it twice. It goes in where its MacroID belongs, so that the list stays sorted
        /// by MacroID with the trailing entry last, as GetMacroID expects. For an overwrite, only
        /// the size of the matching entry changes.
        /// </summary>
        public void MyHID_BindMacroName_Event(bool add, Byte Size, Byte MacroID)
        {
            if (add) //成功接收数据MacroNameList
            {
                if (SaveType)
                {
                    // The name list is bound to the UI, so the check and the insert run on the
                    // dispatcher.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        bool Add = true;
                        foreach (ObbeRex.Entity.Macro tempMacro in DeviceData.MacroNameList)
                        {
                            if (tempMacro.MacroID == MacroID)
                            {
                                Add = false;
                                break;
                            }

                        }

                        if (Add)
                        {
                            New.IsNewMacro = false;
                            New.MacroSize = Size.ToString();
                            DeviceData.MacroNameList.Insert(DeviceData.MacroNameList.Count(m => m.MacroID > 0 && m.MacroID < MacroID), New);
                            MyMacroNameList.SelectedItem = New;
                            MyMacroNameList.ScrollIntoView(DeviceData.MacroNameList[DeviceData.MacroNameList.Count - 1]);
                            MacroNameList_CollectionChanged();
                        }

                    }));

                }
                else
                {
                    //修改
                    foreach (ObbeRex.Entity.Macro tempMacro in DeviceData.MacroNameList)
                    {
                        // Size changes for an overwrite are made in place without going through
                        // the dispatcher.
                        if (tempMacro.MacroID == MacroID)
                        {
                            tempMacro.MacroSize = Size.ToString();
                            break;
                        }
                    }
                }

            }
            else
            {
                // add false: the device refused the macro; only a message is shown.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("Lack of space！");
                }));
            }
        }

        /// <summary>
        /// Decodes macro bytes delivered by the device event into rows.
        /// </summary>
        public void MyHID_BindMacroDatalist_Event(List<byte> MacroData, int size)
        {
            ConventItem(MacroData, size);

        }
        /// <summary>
        /// Rebuilds the rows from a device byte list. Byte 0 is the mode and records start at index
        /// 2. Each record starts with a flag/delay byte (bit 0x80 set means release, the low 7 bits
        /// a short delay) and a code byte, and is followed by a long delay or coordinates as
        /// GetItemType decides. The UI updates go through the dispatcher so this can run on the
        /// device event's thread.
        /// </summary>
        public void ConventItem(List<byte> MacroData, int size)
        {
            int i = 2; //mode  0x00--出厂
            // The byte count restarts at the empty-macro size; only long delays read back add to
            // it here.
            Len = 4;
            try
            {
                Number = 1;//初始值  1
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Clears the rows only if any exist beyond "end", then puts the sentinel back.
                    if (DeviceData.MacroLayers.Count > 1)
                    {
                        DeviceData.MacroLayers.Clear();
                        AddItemEnd();
                    }
                    btnMacroMode.Tag = MacroData[0];
                    ChoseModeShow(Convert.ToInt16(btnMacroMode.Tag));
                }));

                // Bytes past the end of the list read as 0, so a record cut short at the tail is
                // padded with zeros.
                while (i < (MacroData.Count))
                {
                    byte data1 = 0;
                    byte data2 = 0;
                    byte data3 = 0;
                    byte data4 = 0;
                    byte data7 = 0;
                    byte data8 = 0;
                    if (i < (MacroData.Count))
                    {
                        data1 = MacroData[i];
                    }
                    if ((i + 1) < (MacroData.Count))
                    {
                        data2 = MacroData[i + 1];
                    }
                    if ((i + 2) < (MacroData.Count))
                    {
                        data3 = MacroData[i + 2];
                    }
                    if ((i + 3) < (MacroData.Count))
                    {
                        data4 = MacroData[i + 3];
                    }
                    if ((i + 6) < (MacroData.Count))
                    {
                        data7 = MacroData[i + 6];
                    }
                    if ((i + 7) < (MacroData.Count))
                    {
                        data8 = MacroData[i + 7];
                    }

                    // A zero flag byte with a zero code ends the macro.
                    if (data1 == 0 && data2 == 0)
                    {
                        break;
                    }
                    // The pair 0x00 0x01 is skipped as padding.
                    if (data1 == 0 && data2 == 1) //字节对齐
                    {
                        i += 2;
                        continue;
                    }

                    // A point record with no short delay and bytes 6..7 equal to 0x00 0x01 carries
                    // a long delay in bytes 8..9 and spans 10 bytes, handled by
                    // PointLongDelayItem.
                    if ((data1 & 0x7f) == 0 && ((data2 == (byte)EmPOINTTYPE.POINT_TYPE_ABSOLUTE) || (data2 == (byte)EmPOINTTYPE.POINT_TYPE_RELATIVE))
                        && data7 == 0 && data8 == 1) //去掉PackeH
                    {
                        GetItemType(data2, 0, ref i, MacroData, true);//绝对坐标进度
                        continue;
                    }
                    //延时   //按下抬起交替 0x02--0x08--0x04
                    if ((data1 & 0x7f) == 0 && (data3 == 0) && (data4 == 1))  //去掉Unpressed
                    {
                        // A key or mouse record with no short delay and bytes 2..3 equal to 0x00
                        // 0x01 carries a 16-bit delay in bytes 4..5 and spans 6 bytes. Bit 0x80
                        // still chooses press or release.
                        if ((data1 & 0x80) == 0)
                        {
                            GetItemType(data2, 0, ref i, MacroData, true);
                        }
                        else
                        {
                            GetItemType(data2, 1, ref i, MacroData, true);
                        }

                    }
                    else
                    {
                        // A plain record is written first, and then its short delay is added after
                        // it.
                        if ((data1 & 0x80) == 0)
                        {
                            GetItemType(data2, 0, ref i, MacroData, false);

                        }
                        else
                        {
                            GetItemType(data2, 1, ref i, MacroData, false);
                        }
                        int delay = data1 & 0x7f;
                        // Short delays under 10 ms are dropped. Example: flag byte 0x8C means a
                        // release with a 12 ms delay, so a 12 ms row follows the release row.
                        if (delay >= 10)  //比10小不计入
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // Cannot be true after masking with 0x7f, so short delays never
                                // change Len.
                                if (delay > 127)
                                {
                                    AddByteLen(1);
                                }
                                LayerItem li1 = new LayerItem();
                                li1.KeyValue = 0;
                                li1.MyContent = delay.ToString();
                                li1.EventType = 1;
                                li1.Num = Number;
                                li1.Delay = delay;
                                DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li1);
                                MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 1;
                                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                                Number++;
                            }));

                        }
                    }
                }
                // Leaves the last real row selected, not "end".
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 2;
                }));

            }
            catch (Exception)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Any exception while decoding ends the loop, and rows already added remain.
                    // Size 255 then sets the label to a full 256 bytes.
                    if (size == 255)
                    {
                        labHookSize.Text = "256 Bytes";
                    }
                }));
            }


        }
        /// <summary>
        /// Adds the row for one record and returns, through i, the index of the next record.
        /// eventitem 0 means press and 1 release. longDelay says a 16-bit delay follows the record.
        /// </summary>
        private void GetItemType(byte data2, int eventitem, ref int i, List<byte> temp, bool longDelay)
        {
            int eventType = 0;
            int hexX = 0, hexY = 0;
            short X = 0, Y = 0;
            System.Windows.Point tempPoint = new System.Windows.Point();

            ItemType tp = this.FindEvent(data2);
            switch (tp)
            {
                case ItemType.键盘按键:
                    if (eventitem == 0) //down
                    {
                        eventType = 2;
                    }
                    else            //up
                    {
                        eventType = 3;
                    }
                    // Key codes are converted by KeyAscII.Dekey before being cast to Keys.
                    ContentItem((Keys)KeyAscII.Dekey(data2), eventType);
                    i = LongDelayItem(i, temp, longDelay);
                    break;
                case ItemType.鼠标按键:
                    if (eventitem == 0) //down
                    {
                        eventType = 4;
                    }
                    else            //up
                    {
                        eventType = 5;
                    }
                    ContentMouseItem(data2, EventStr(data2), eventType);
                    i = LongDelayItem(i, temp, longDelay);
                    break;

                case ItemType.滚轮:
                    // 0xf6 maps to EventType 8 and 0xf7 to 9, matching the codes that MouseItemAdd
                    // records.
                    if (data2 == 0xf6)
                    {
                        eventType = 8;
                    }
                    else
                    {
                        eventType = 9;
                    }
                    ContentMouseItem(data2, EventStr(data2), eventType);
                    i = LongDelayItem(i, temp, longDelay);
                    break;
                case ItemType.绝对坐标:
                    // Coordinates are big-endian 16-bit values at offsets 2..3 (X) and 4..5 (Y).
                    hexX = (temp[i + 2] << 8) | (temp[i + 3]);
                    hexY = (temp[i + 4] << 8) | (temp[i + 5]);
                    // Parsing the hex text as Int16 reads the value as signed: 0xFFF6 becomes -10,
                    // so negative relative steps survive.
                    X = Convert.ToInt16(hexX.ToString("X2"), 16);
                    Y = Convert.ToInt16(hexY.ToString("X2"), 16);
                    tempPoint = new System.Windows.Point(X, Y);
                    PointItemAdd(tempPoint, (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE);
                    i = PointLongDelayItem(i, temp, longDelay);
                    break;
                case ItemType.相对坐标:
                    hexX = (temp[i + 2] << 8) | (temp[i + 3]);
                    hexY = (temp[i + 4] << 8) | (temp[i + 5]);
                    X = Convert.ToInt16(hexX.ToString("X2"), 16);//x
                    Y = Convert.ToInt16(hexY.ToString("X2"), 16);//y
                    tempPoint = new System.Windows.Point(X, Y);
                    PointItemAdd(tempPoint, (int)EmPOINTTYPE.POINT_TYPE_RELATIVE);
                    i = PointLongDelayItem(i, temp, longDelay);
                    break;
                case ItemType.延时:
                    break;
            }

        }

        private static int HexStringToNegative(string strNumber)
        {
            int intRes = 0;

            int intNum = Convert.ToInt32(strNumber, 16);
            if (intNum > 127)
            {
                intRes = -Convert.ToInt32((Convert.ToString((short)~(intNum - 1), 2)).PadLeft(16, '0'), 2);
            }
            return intRes;
        }


        //延时判断位长度2or4
        private int LongDelayItem(int i, List<byte> temp, bool longDelay)
        {
            // Advances past a key or mouse record: 2 bytes when no long delay follows. Otherwise 6
            // bytes, after adding a delay row from the big-endian value in bytes 4..5.
            if (!longDelay)
            {
                i += 2;
            }
            else
            {

                byte data1 = temp[i + 4];
                byte data2 = temp[i + 5];
                // Example: bytes 0x01 0x2C give 300 ms, above 127, so Len grows by 4.
                int Time = (data1 << 8) | (data2);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (Time > 127)
                    {
                        AddByteLen(1);
                    }
                    LayerItem li1 = new LayerItem();
                    li1.KeyValue = 0;
                    li1.MyContent = Time.ToString();
                    li1.EventType = 1;
                    li1.Num = Number;
                    li1.Delay = Time;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li1);
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    Number++;
                }));
                i += 6;
            }
            return i;
        }
        /// <summary>
        /// Same as LongDelayItem for point records, which are 6 bytes long, or 10 with the long
        /// delay read from bytes 8..9.
        /// </summary>
        private int PointLongDelayItem(int i, List<byte> temp, bool longDelay)
        {
            if (!longDelay)
            {
                i += 6;
            }
            else
            {
                byte data1 = temp[i + 8];
                byte data2 = temp[i + 9];
                int Time = (data1 << 8) | (data2);
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (Time > 127)
                    {
                        AddByteLen(1);
                    }
                    LayerItem li1 = new LayerItem();
                    li1.KeyValue = 0;
                    li1.MyContent = Time.ToString();
                    li1.EventType = 1;
                    li1.Num = Number;
                    li1.Delay = Time;
                    DeviceData.MacroLayers.Insert(MyMacroDataList.Items.Count - 1, li1);
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 1;
                    MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[DeviceData.MacroLayers.Count - 1]);
                    Number++;
                }));
                i += 10;
            }
            return i;
        }

        /// <summary>
        /// Classifies a code byte. The default is 键盘按键; 0xF1-0xF5 give 鼠标按键 and 0xF6-0xF7 give 滚轮.
        /// The two point-type values are checked last, so they win over any earlier match.
        /// </summary>
        public ItemType FindEvent(byte data2)
        {
            ItemType tp = ItemType.键盘按键;
            if (data2 >= 0xF1 && data2 <= 0xf5)    //鼠标按键
            {
                tp = ItemType.鼠标按键;
            }
            if (data2 >= 0xf6 && data2 <= 0xf7)     //滚轮
            {
                tp = ItemType.滚轮;
            }
            if (data2 == (byte)EmPOINTTYPE.POINT_TYPE_RELATIVE)
            {
                tp = ItemType.相对坐标;
            }
            if (data2 == (byte)EmPOINTTYPE.POINT_TYPE_ABSOLUTE)
            {
                tp = ItemType.绝对坐标;
            }
            return tp;
        }
        /// <summary>
        /// Display text for a mouse, wheel or point code. The button codes take the same
        /// SelectedFunctionName indices as MouseItemAdd. Any other byte gives an empty string.
        /// </summary>
        public string EventStr(byte data2)
        {
            string str = string.Empty;
            switch (data2)
            {
                case 0xf1:
                    str = FunctionClass.SelectedFunctionName[2];
                    break;
                case 0xf2:
                    str = FunctionClass.SelectedFunctionName[1];
                    break;
                case 0xf3:
                    str = FunctionClass.SelectedFunctionName[3];
                    break;
                case 0xf4:
                    str = FunctionClass.SelectedFunctionName[4];
                    break;
                case 0xf5:
                    str = FunctionClass.SelectedFunctionName[5];
                    break;
                case 0xf6:
                    str = FunctionClass.SelectedFunctionName[10];
                    break;
                case 0xf7:
                    str = FunctionClass.SelectedFunctionName[11];
                    break;
                case (byte)EmPOINTTYPE.POINT_TYPE_RELATIVE:
                    str = "相対座標";
                    break;
                case (byte)EmPOINTTYPE.POINT_TYPE_ABSOLUTE:
                    str = "絶対座標";
                    break;
            }
            return str;
        }
        #endregion


        #region Save

        /// <summary>
        /// Finds the lowest free slot number from 1 to 104 by walking the name list in step with
        /// the candidate. That only works while the list is sorted by MacroID. Example: IDs
        /// [1,2,4,0] give 3, and [1,2,0] also give 3 because the trailing 0 differs. It returns 0
        /// if the walk reaches the end of the list without a mismatch.
        /// </summary>
        public int GetMacroID()
        {
            int ID = 0;
            int i_Index = 1;
            int ff_index = 0;
            for (; i_Index <= 104; i_Index++)
            {
                for (int j = ff_index; j < DeviceData.MacroNameList.Count; j++)
                {
                    // ff_index advances on both a match and a mismatch, so each entry is compared
                    // against one candidate only.
                    if (i_Index != DeviceData.MacroNameList[j].MacroID)
                    {
                        ff_index++;
                        ID = i_Index;

                        break;
                    }
                    else
                    {
                        ff_index++;
                        if (i_Index == DeviceData.MacroNameList[j].MacroID)
                        {
                            break;
                        }
                    }
                }
                if (ID != 0)
                {
                    break;
                }
            }
            return ID;
        }
        /// <summary>
        /// Encodes the macro with the current mode byte from btnMacroMode.Tag and sends it. The
        /// result comes back through MyHID_BindMacroName_Event.
        /// </summary>
        public void ConventBuff(ObbeRex.Entity.Macro M)
        {
            byte[] tempBuff = Cmd.MacroItemToBuff(M, Convert.ToByte(btnMacroMode.Tag));
            Cmd.SendMacroData(tempBuff);
        }

        #endregion

        #region 清空
        /// <summary>
        /// Starts an empty macro: byte count back to 4, point base unset, and the rows replaced by
        /// a lone "end".
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Len = 4;
            labHookSize.Text = "0 Bytes";
            absolutePoint.X = 0;
            absolutePoint.Y = 0;
            DeviceData.MacroLayers.Clear();
            AddItemEnd();
        }
        #endregion

        #region 切换录制模式
        /// <summary>
        /// Cycles the mode stored in the button's Tag, 0 to 1 to 2 and back to 0. ConventBuff sends
        /// this value and ConventItem restores it from byte 0.
        /// </summary>
        private void btnMacroMode_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            switch (Convert.ToInt16(btnMacroMode.Tag))
            {
                case 0:
                    btnMacroMode.Tag = 1;  //for 
                    break;
                case 1:
                    btnMacroMode.Tag = 2;  //for-down
                    break;
                case 2:
                    btnMacroMode.Tag = 0;  //normal
                    break;
            }
            ChoseModeShow(Convert.ToInt16(btnMacroMode.Tag));
        }
        /// <summary>
        /// Shows the mode name for the value in btnMacroMode.Tag; the tag argument is not read.
        /// </summary>
        public void ChoseModeShow(int tag)
        {
            switch (Convert.ToInt16(btnMacroMode.Tag))
            {
                case 0:
                    labMacroMode.Text = MainWindow.myCurrentLang.MacroNoramelModel;
                    break;
                case 1:
                    labMacroMode.Text = MainWindow.myCurrentLang.MacroForModel;
                    break;
                case 2:
                    labMacroMode.Text = MainWindow.myCurrentLang.MacroDownModel;
                    break;
            }
        }
        #endregion

        #region  HotKey设置

        /// <summary>
        /// Opens the hotkey settings owned by the main window. The new key is picked up by
        /// GetHotKey on the next start.
        /// </summary>
        private void btnHotSetting_Click(object sender, RoutedEventArgs e)
        {
            FrmHotKeySetting sf = new FrmHotKeySetting();
            sf.Owner = System.Windows.Application.Current.MainWindow;
            sf.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            sf.ShowDialog();
        }

        #endregion

        #region Del T-84 MACRONAME

        /// <summary>
        /// Deletes the selected device macro after confirmation. Only entries with a MacroID that
        /// the device has confirmed (IsNewMacro false) can be deleted.
        /// </summary>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            if (MyMacroNameList.SelectedItem != null)
            {
                ObbeRex.Entity.Macro tempMacro = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
                //Delete MacroID
                if (tempMacro.MacroID > 0)
                {
                    if (tempMacro.IsNewMacro == false)
                    {
                        FrmDelMacroMsg fmy = new FrmDelMacroMsg(tempMacro.MacroName);
                        fmy.Owner = this;
                        fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        if (fmy.ShowDialog() == true)
                        {
                            // The list and key bindings change only if the device call returns
                            // true.
                            if (Cmd.DeleteMacro(tempMacro.MacroID))
                            {
                                DelMacroName(tempMacro);
                                // Keeping the old index lets the next entry slide into the
                                // selection after the removal.
                                int index = MyMacroNameList.SelectedIndex;
                                DeviceData.MacroNameList.Remove(tempMacro);
                                DeviceData.MacroLayers.Clear();
                                Len = 4;
                                MyMacroNameList.SelectedIndex = index; //Set Back index
                                MyMacroNameList.ScrollIntoView(MyMacroNameList.SelectedItem);
                                AddItemEnd();
                                MacroNameList_CollectionChanged();
                                labHookSize.Text = "0 Bytes";

                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Resets every button bound to this macro, matched by the source byte KeyFrom.MySelf, the
        /// slot ID and the name. Each one goes back to the entry at the same index in
        /// FunctionClass.ResetKeyData and is marked unset.
        /// </summary>
        public void DelMacroName(ObbeRex.Entity.Macro M)
        {
            for (int i = 0; i < DeviceData.KeyBtnList.Count; i++)
            {
                if ((DeviceData.KeyBtnList[i].KeyData[0] == (byte)KeyFrom.MySelf) && (DeviceData.KeyBtnList[i].KeyData[1] == M.MacroID) && (DeviceData.KeyBtnList[i].Name == M.MacroName))
                {
                    DeviceData.KeyBtnList[i].ID = 0;
                    DeviceData.KeyBtnList[i].SettingMacro = FunctionClass.ResetKeyData[i].data;
                    DeviceData.KeyBtnList[i].IsSet = false;
                }
            }
        }

        #endregion

        #region In
        /// <summary>
        /// Asks the device for the selected macro's bytes. The trailing entry (MacroID 0) and no
        /// selection are ignored.
        /// </summary>
        private void btnIn_click(object sender, EventArgs e)
        {
            if (MyMacroNameList.SelectedItem != null)
            {
                int MacroID = (MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro).MacroID;
                if (MacroID > 0)
                {
                    Cmd.GetMacroData(MacroID);
                }
            }
        }
        #endregion

        #region 拖动
        /// <summary>
        /// Lets the window be dragged by its background, except while the prompt is visible.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((hot != null) && (hot.IsVisible == true))
            {
                e.Handled = false;
            }
            if (hot != null)
            {
                if (!hot.IsVisible)
                {
                    DragMove();
                }
            }
            if (hot == null)
            {
                DragMove();
            }
        }
        /// <summary>
        /// Marks the press handled so it doesn't reach Window_MouseLeftButtonDown and start a
        /// window drag.
        /// </summary>
        private void btnIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void btnClose_click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Drops one row on another. Nothing happens on the row itself or on "end" (EventType 0);
        /// otherwise Move may swap the two.
        /// </summary>
        private void ListBoxItem_Drop(Object sender, DragEventArgs e)
        {
            if (sender is ListBoxItem)
            {
                LayerItem sourceItem = e.Data.GetData(typeof(LayerItem)) as LayerItem;
                LayerItem targetigItem = ((ListBoxItem)sender).DataContext as LayerItem;
                if (sourceItem == targetigItem)
                    return;
                if (targetigItem.EventType > 0)
                {
                    int sourceIndex = MyMacroDataList.Items.IndexOf(sourceItem);
                    int targetigIndex = MyMacroDataList.Items.IndexOf(targetigItem);

                    Move(sourceItem, sourceIndex, targetigIndex);
                }

            }

        }



        /// <summary>
        /// Swaps the dragged row with the target row. A delay swaps only with another delay, and
        /// any other row only with a non-delay. The four-step insert/remove sequence is
        /// index-sensitive. Example: [A,B,C,D] with A dropped on C becomes [C,B,A,D], and C dropped
        /// on A gives the same.
        /// </summary>
        private void Move(LayerItem source,
                            int sourceIndex, int targetIndex)
        {
            if (sourceIndex < targetIndex)
            {
                if (DeviceData.MacroLayers != null)
                {
                    int tempSourceType = source.EventType;
                    int targetType = DeviceData.MacroLayers[targetIndex].EventType;
                    if (tempSourceType == 1) //延时
                    {
                        if (targetType == tempSourceType)
                        {
                            // LalNew is made visible on the moved row.
                            source.LalNew = Visibility.Visible;
                            // Inserting after the target before removing the source keeps
                            // targetIndex valid for the next steps; reordering these calls would
                            // move the wrong rows.
                            DeviceData.MacroLayers.Insert(targetIndex + 1, source);
                            DeviceData.MacroLayers.RemoveAt(sourceIndex);
                            LayerItem target1 = DeviceData.MacroLayers[targetIndex - 1];
                            DeviceData.MacroLayers.RemoveAt(targetIndex - 1);
                            DeviceData.MacroLayers.Insert(sourceIndex, target1);
                            DropSot();
                        }


                    }
                    else
                    {
                        if (targetType != 1)
                        {
                            source.LalNew = Visibility.Visible;
                            DeviceData.MacroLayers.Insert(targetIndex + 1, source);
                            DeviceData.MacroLayers.RemoveAt(sourceIndex);
                            LayerItem target1 = DeviceData.MacroLayers[targetIndex - 1];
                            DeviceData.MacroLayers.RemoveAt(targetIndex - 1);
                            DeviceData.MacroLayers.Insert(sourceIndex, target1);
                            DropSot();
                        }


                    }
                }


            }
            else
            {
                //低位切换高位
                if (DeviceData.MacroLayers != null)
                {
                    // SubIndex is where the source sits after inserting a copy in front of it.
                    int SubIndex = sourceIndex + 1;
                    if ((DeviceData.MacroLayers.Count + 1) > SubIndex)
                    {
                        int tempSourceType = source.EventType;
                        int targetType = DeviceData.MacroLayers[targetIndex].EventType;
                        if (tempSourceType == 1)
                        {
                            if (tempSourceType == targetType)
                            {
                                source.LalNew = Visibility.Visible;
                                // Inserting at the target pushes the target and source down by
                                // one, which is why the target is read back at targetIndex + 1.
                                DeviceData.MacroLayers.Insert(targetIndex, source);
                                DeviceData.MacroLayers.RemoveAt(SubIndex);
                                LayerItem target2 = DeviceData.MacroLayers[targetIndex + 1];
                                DeviceData.MacroLayers.RemoveAt(targetIndex + 1);
                                DeviceData.MacroLayers.Insert(SubIndex - 1, target2);
                                DropSot();
                            }


                        }
                        else
                        {
                            if (targetType != 1)    //除去交替为延时情况  暂不考虑延时间隔计算
                            {
                                source.LalNew = Visibility.Visible;
                                DeviceData.MacroLayers.Insert(targetIndex, source);
                                DeviceData.MacroLayers.RemoveAt(SubIndex);
                                LayerItem target2 = DeviceData.MacroLayers[targetIndex + 1];
                                DeviceData.MacroLayers.RemoveAt(targetIndex + 1);
                                DeviceData.MacroLayers.Insert(SubIndex - 1, target2);
                                DropSot();

                            }

                        }
                    }

                }
            }
        }
        /// <summary>
        /// Renumbers every row, "end" included, from 1 in list order after inserts and moves.
        /// </summary>
        private static void DropSot()
        {
            //ReSet Sort
            for (int i = 0; i < DeviceData.MacroLayers.Count; i++)
            {
                DeviceData.MacroLayers[i].Num = (i + 1);
            }

        }

        /// <summary>
        /// Replaces the drag cursor with MyNoDropCursor for every drag over the data list.
        /// </summary>
        private void MyMacroDataList_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            System.Windows.Forms.Cursor.Current = MyNoDropCursor;
            e.UseDefaultCursors = false;
            e.Handled = true;
        }

        #region 添加+更多动作


        private void btnInserNewKey_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            InsertNewAction(1);
        }

        private void btnAddDelay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            InsertNewAction(0);
        }
        private void btnInsertPoint_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            InsertNewAction(2);
        }
        /// <summary>
        /// 添加+动作类型
        /// </summary>
        /// <param name="Index"></param>
        private void InsertNewAction(int Index)
        {
            // All three insert actions place their row relative to the selected row, so nothing
            // happens without a selection.
            if (MyMacroDataList.SelectedItem == null)
            {
                return;
            }
            if (Len >= 256)
            {
                MessageBox.Show("Lack of space !!");
                return;
            }

            switch (Index)
            {
                // A delay is inserted right after the selected row. Only delays above 127 ms need
                // 4 more bytes of room; shorter ones are always accepted.
                case 0://AddDelay
                    if (hot == null || hot.IsVisible == false)
                    {
                        if (MyMacroDataList.Items.Count > 1)
                        {
                            FrmAddMacroDelay fmy = new FrmAddMacroDelay(MyMacroDataList, MyMacroDataList.SelectedIndex);
                            fmy.Owner = this;
                            fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            if (fmy.ShowDialog() == true)
                            {
                                int AddTime = fmy.Delay;
                                //在list SelectIndex之后添加一个LayerItem 
                                if (AddTime > 127)
                                {
                                    if (Len + 4 > 256)
                                    {
                                        MessageBox.Show("Lack of space !!");
                                        return;
                                    }
                                }
                                int InsertIndex = MyMacroDataList.SelectedIndex + 1;
                                LayerItem li1 = new LayerItem();
                                li1.KeyValue = 0;
                                li1.MyContent = AddTime.ToString();
                                li1.EventType = 1;
                                li1.Num = Number;
                                li1.Delay = AddTime;
                                DeviceData.MacroLayers.Insert(InsertIndex, li1);
                                MyMacroDataList.SelectedIndex = InsertIndex;
                                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[InsertIndex]);
                                if (AddTime > 127)
                                {
                                    AddByteLen(1);
                                }
                                DropSot();
                            }

                        }
                    }
                    break;
                case 1:
                    // Key or mouse insert: the room check uses 4 bytes, enough for a down and up
                    // pair of 2 bytes each.
                    if (Len + 4 > 256)
                    {
                        MessageBox.Show("Lack of space !!");
                        return;
                    }
                    if (hot == null || hot.IsVisible == false)
                    {
                        if (MyMacroDataList.Items.Count > 1)
                        {
                            // Controls stay locked until the insert handlers' queued teardown
                            // re-enables them.
                            ControlEnabled(false);
                            hot = new FrmHotKey(HotKey);
                            hot.Owner = this;
                            hot.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            hot.InsertNewAction();
                            hot.Show();
                            // The hooks are installed with the insert handlers, not the recording
                            // ones, so events go to NewInsertPoint instead of before "end".
                            NewInsertPoint = MyMacroDataList.SelectedIndex;
                            _keyboardHook.InstallHook(this.OnInsertNewKeyPress);
                            _mouseHook.InstallHook(this.NewInsertMouseKey);
                        }
                    }
                    break;
                case 2:
                    // A point row needs 6 bytes. It is inserted at the selected index, pushing the
                    // selected row down.
                    if (Len + 6 > 256)
                    {
                        MessageBox.Show("Lack of space !!");
                        return;
                    }
                    if (hot == null || hot.IsVisible == false)
                    {
                        if (MyMacroDataList.Items.Count > 1)
                        {
                            FrmMacroPointEdit fmy = new FrmMacroPointEdit();
                            fmy.Owner = this;
                            fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            NewInsertPoint = MyMacroDataList.SelectedIndex;
                            if (fmy.ShowDialog() == true)
                            {
                                LayerItem li1 = new LayerItem();
                                li1.KeyValue = (byte)fmy.PointType;
                                li1.PointX = fmy.X;
                                li1.PointY = fmy.Y;
                                li1.EventType = 10;
                                li1.Num = Number;
                                li1.Delay = 1;
                                DeviceData.MacroLayers.Insert(NewInsertPoint, li1);
                                MyMacroDataList.SelectedIndex = NewInsertPoint;
                                MyMacroDataList.ScrollIntoView(DeviceData.MacroLayers[NewInsertPoint]);
                                AddByteLen(2);
                                NewInsertPoint++;
                                DropSot();
                            }
                        }
                    }
                    break;


            }

            // Set after every branch that doesn't return early, including the delay and point
            // inserts.
            IsDownNewAction = true;

        }

        #endregion


        #region 窗口关闭
        /// <summary>
        /// Stops any recording, releases the cursor icon, empties the shared rows and unbinds the
        /// device events, so a later window starts clean and this one no longer gets device
        /// answers.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //Mark Stop Everything
            StopAllMacro();
            // The cursor doesn't own the icon handle that GetHicon made.
            DestroyIcon(MyNoDropCursor.Handle);

            // The rows live in shared DeviceData, so they are cleared here rather than left for
            // the next window.
            DeviceData.MacroLayers.Clear();
            DeviceData.MyHID.BindMacroName_Event -= new global::HIDCommonClass.BindMacroName(MyHID_BindMacroName_Event);
            DeviceData.MyHID.BindMacroDatalist_Event -= new global::HIDCommonClass.BindMacroDatalist(MyHID_BindMacroDatalist_Event);
        }
        #endregion


        #region 事件绑定

        //最小化
        private void btnMin_click(object sender, EventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// MacroNameList 改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyMacroNameList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the space left in the selected macro's 256 bytes. MacroSize's first
            // space-separated token is the used size; example "120" gives 136. The trailing entry
            // and no selection show the default text.
            ObbeRex.Entity.Macro temp = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
            if (temp != null && temp.MacroID > 0)
            {
                string str = temp.MacroSize.Split(' ')[0];
                string tempSize = MainWindow.myCurrentLang.CurrentMacroCmdByteStr.Replace("#", (256 - (Convert.ToInt16(str))).ToString());

                labCurrentSize.Text = tempSize;
            }
            else
            {
                labCurrentSize.Text = MainWindow.myCurrentLang.CurrentMacroCmdByte;
            }

        }
        /// <summary>
        /// MacroDataList SelectedChange
        /// </summary>
        private void MyMacroDataList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps "end" unselectable by moving the selection to the row before it. With only
            // "end" present, Count - 2 is -1 and the selection is cleared.
            LayerItem li = MyMacroDataList.SelectedItem as LayerItem;
            if (li != null)
            {
                if (li.Content == "end")
                {
                    MyMacroDataList.SelectedIndex = MyMacroDataList.Items.Count - 2;
                }
            }
        }

        /// <summary>
        /// Add delay 
        /// </summary>
        private void MyMacroDataList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a delay row edits its length. Len changes only when the value
            // crosses 127 ms, by +4 going up and -4 going down, since only longer delays cost
            // bytes.
            LayerItem li = MyMacroDataList.SelectedItem as LayerItem;
            if (li != null)
            {
                if (li.EventType == 1)
                {
                    FrmAddMacroDelay fmy = new FrmAddMacroDelay(li.Delay);
                    fmy.Owner = this;
                    fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    if (fmy.ShowDialog() == true)
                    {
                        int AddTime = fmy.Delay;
                        int OldTime = li.Delay;

                        li.Delay = AddTime;
                        li.MyContent = AddTime.ToString();
                        li.EventType = 1;
                        if (li.Delay > 127 && OldTime <= 127)
                        {
                            AddByteLen(1);
                        }
                        else if (li.Delay <= 127 && OldTime > 127)
                        {
                            Len -= 4;
                            labHookSize.Text = Len + " Bytes";
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Edit MacroName
        /// </summary>
        private void MyMacroNameList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Renames a confirmed device macro: the key buttons bound to it are updated first,
            // while they still match the old name, then the entry, and then the device.
            ObbeRex.Entity.Macro tempMacro = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
            if (tempMacro != null)
            {
                if (tempMacro.MacroID > 0)
                {
                    FrmCreateMacroName fmy = new FrmCreateMacroName(tempMacro.MacroName);
                    fmy.Owner = this;
                    fmy.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    if (fmy.ShowDialog() == true)
                    {
                        Copy = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
                        // Entries still waiting for the device's answer cannot be renamed.
                        if (!Copy.IsNewMacro)
                        {
                            SaveType = false;
                            RpaceMacroName(tempMacro, fmy.MacroName);
                            Copy.MacroName = fmy.MacroName;
                            Cmd.ResetMacroName(Copy.MacroID, Copy.MacroName);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Renames each button bound to the macro, matched by source byte, slot ID and old name;
        /// this must run before the macro's own name changes.
        /// </summary>
        public void RpaceMacroName(ObbeRex.Entity.Macro m, string NewMacroName)
        {
            for (int i = 0; i < DeviceData.KeyBtnList.Count; i++)
            {
                if ((DeviceData.KeyBtnList[i].KeyData[0] == (byte)KeyFrom.MySelf) && (DeviceData.KeyBtnList[i].KeyData[1] == m.MacroID) && (DeviceData.KeyBtnList[i].Name == m.MacroName))
                {
                    DeviceData.KeyBtnList[i].Name = NewMacroName;
                }
            }
        }
        #endregion

        #region 保存+读取

        /// <summary>
        /// Exports the selected macro and the current rows to an XML file named after the macro.
        /// Nothing happens for the trailing entry or when only "end" is in the list.
        /// </summary>
        private void btnSaveMacro_Click(object sender, RoutedEventArgs e)
        {
            if (MyMacroNameList.SelectedItem != null)
            {
                if (MyMacroNameList.Items.Count > 1)
                {
                    if (MyMacroDataList.Items.Count > 1)
                    {
                        //OutType
                        ObbeRex.Entity.Macro tempMacro = MyMacroNameList.SelectedItem as ObbeRex.Entity.Macro;
                        if (tempMacro.MacroID == 0)
                        {
                            return;
                        }
                        // The list entry itself takes the mode.
                        tempMacro.MacroType = Convert.ToInt32(btnMacroMode.Tag);

                        SaveFileDialog sf = new SaveFileDialog();
                        sf.Filter = "(*.xml)|*.xml";
                        sf.FileName = tempMacro.MacroName;
                        if (sf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            SQLManage.OutputMacro(sf.FileName, tempMacro, MyMacroDataList);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Imports a macro from XML into a free slot and sends it to the device at once. Exceptions
        /// while reading or sending end the import silently.
        /// </summary>
        private void btnInMacro_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Xml files (*.Xml)|*.Xml";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                try
                {
                    New = null;
                    New = SQLManage.InputMacro(ofd.FileName);
                    if (New != null)
                    {


                        //名字已存在
                        foreach (ObbeRex.Entity.Macro M in DeviceData.MacroNameList)
                        {
                            // A name already in the list stops the import with a notice, before
                            // any rows are touched.
                            if (M.MacroName == New.MacroName)
                            {
                                Tip = new ObbeRex.FrmUserControl.FrmLeftButtonTip();
                                string tempStr = MainWindow.myCurrentLang.DoubleInputMacro.Replace("#", New.MacroName);
                                Tip.UpdateShowTxt(tempStr);
                                Tip.Owner = System.Windows.Application.Current.MainWindow;
                                Tip.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                Tip.ShowDialog();
                                return;
                            }
                        }
                        // The slot is picked before the new entry exists, so it won't clash with
                        // existing IDs.
                        int MacroID = GetMacroID();

                        // Rows are rebuilt as new LayerItem objects from the file's field values,
                        // followed by a fresh "end".
                        DeviceData.MacroLayers.Clear();
                        foreach (ObbeRex.Entity.LayerItem l in New.MacroItemData.MacroLayers)
                        {

                            LayerItem li1 = new LayerItem();
                            li1.ID = l.ID;
                            li1.Num = l.Num;
                            li1.KeyValue = l.KeyValue;
                            li1.MyContent = l.MyContent;
                            li1.PointX = l.PointX;
                            li1.PointY = l.PointY;
                            li1.EventType = l.EventType;
                            li1.Delay = l.Delay;


                            DeviceData.MacroLayers.Add(li1);
                        }

                        //Add Index 
                        LayerItem li = new LayerItem();
                        // The sentinel is added after the imported rows so it stays last.
                        li.Content = "end";
                        li.MyContent = "end";
                        li.EventType = 0;
                        li.Num = 1;
                        li.Delay = 0;
                        DeviceData.MacroLayers.Add(li);
                        MyMacroDataList.ItemsSource = DeviceData.MacroLayers;
                        //END
                        SaveType = true;


                        // With SaveType true and IsNewMacro true, the device's answer adds this as
                        // a new list entry in sorted position.
                        New.IsNewMacro = true;
                        New.MacroID = MacroID;
                        btnMacroMode.Tag = New.MacroType.ToString(); //记录Mode
                        ChoseModeShow(Convert.ToInt16(btnMacroMode.Tag));
                        absolutePoint.X = 0;
                        absolutePoint.Y = 0;
                        //换算byte发送，解析数据
                        ConventBuff(New);


                        // The byte count comes from the file's MacroSize text, first token, not
                        // from counting the rows.
                        Len = Convert.ToInt32(New.MacroSize.Split(' ')[0]);
                        labHookSize.Text = Len + " Bytes";

                    }
                }
                catch (Exception)
                {

                    return;
                }

            }
        }
        #endregion

    }
    #endregion
}

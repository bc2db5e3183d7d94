/*
 * Holds one language's user-interface text as string properties, one per caption, message, button
 * or menu title. LayerItem reads Wait, Keyboard, Push, Release, MouseButton, WheelUp, WheelDown,
 * absPoint and relativePoint through MainWindow.myCurrentLang to build macro step captions. Only
 * Ver, FontFamilyStyle and NotDevice raise PropertyChanged when set. Every other property is a
 * plain auto-property, so a binding sees a new value there only when the whole Language object is
 * replaced or the binding is refreshed.
 */
using System.ComponentModel;

namespace ObbeRex.Entity
{
    public class Language : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Ver. The setter passes the literal name "Ver" to OnPropertyChanged, so
        /// renaming the property also means changing that string, or bound views stop updating.
        /// </summary>
        private string ver;
        public string Ver
        {
            get { return ver; }
            set
            {
                ver = value;
                this.OnPropertyChanged("Ver");
            }
        }
        /// <summary>
        /// Stored as a plain string rather than a font object, so whatever consumes it has to turn
        /// it into a font family itself.
        /// </summary>
        private string fontFamilyStyle;
        public string FontFamilyStyle
        {
            get { return fontFamilyStyle; }
            set
            {
                fontFamilyStyle = value;
                this.OnPropertyChanged("FontFamilyStyle");
            }
        }
        /// <summary>
        /// Third and last of the notifying properties. Its setter raises PropertyChanged with
        /// "NotDevice" after storing the value.
        /// </summary>
        private string notDevice;
        public string NotDevice
        {
            get { return notDevice; }
            set
            {
                notDevice = value;
                this.OnPropertyChanged("NotDevice");
            }
        }
        /// <summary>
        /// From here to the end of the property list, every member is an auto-property with no
        /// change notification. Assigning one of them after the UI has bound to it does not refresh
        /// the display.
        /// </summary>
        public string HotKeyNot { get; set; }
        public string SoftKeyboard { get; set; }
        public string MacroRegistration { get; set; }
        public string ButtonSetting { get; set; }
        public string OpenSettings { get; set; }
        public string Quit { get; set; }

        public string DoubleInputMacro { get; set; }

        public string WaitAction { get; set; }
        public string Absolute { get; set; }
        public string Relative { get; set; }

        public string SaveMacroShow { get; set; }
        public string SaveMacroTitle { get; set; }
        public string Entermacroname { get; set; }
        public string delShow { get; set; }

        /// <summary>
        /// LayerItem puts this in front of "(x,y)" for a mouse-move step whose KeyValue marks an
        /// absolute point. An example caption is this text followed by "(100,200)".
        /// </summary>
        public string absPoint { get; set; }
        /// <summary>
        /// Used in the same way as absPoint, for mouse-move steps whose KeyValue is anything other
        /// than the absolute point type.
        /// </summary>
        public string relativePoint { get; set; }

        /// <summary>
        /// LayerItem uses this on its own as the whole caption of an event type 8 step. WheelDown
        /// plays the same role for type 9.
        /// </summary>
        public string WheelUp { get; set; }

        public string WheelDown { get; set; }

        /// <summary>
        /// Starts the caption of mouse button steps (event types 4 and 5). It is followed directly
        /// by the step's MyContent, then a space and Push or Release.
        /// </summary>
        public string MouseButton { get; set; }

        /// <summary>
        /// Appended after a space to end the caption of key-up (type 3) and button-up (type 5)
        /// steps. Push plays the same role for types 2 and 4.
        /// </summary>
        public string Release { get; set; }

        public string Push { get; set; }

        /// <summary>
        /// Starts key step captions. It is followed by the key name from DeviceData.KeyConvent,
        /// then a space and Push or Release.
        /// </summary>
        public string Keyboard { get; set; }

        /// <summary>
        /// Starts the caption of a delay step (event type 1), as Wait + MyContent + "ms". For
        /// example, a MyContent of "50" gives this text followed by "50ms".
        /// </summary>
        public string Wait { get; set; }
        /// <summary>
        ///  设置热键
        /// </summary>
        public string SetHot { get; set; }

        public string StopRecording { get; set; }

        public string StartRecording { get; set; }

        public string CurrentMacroCmdByteStr { get; set; }

        public string CurrentMacroTotalByteStr { get; set; }

        /// <summary>
        /// 宏编辑宏窗口字符
        /// </summary>
        public string MacroForModel { get; set; }

        public string MacroDownModel { get; set; }

        public string MacroNoramelModel { get; set; }

        public string btnMacroMode { get; set; }

        public string CurrentMacroTotalByte { get; set; }

        public string CurrentMacroCmdByte { get; set; }

        public string OperationType { get; set; }
        /// <summary>
        /// 文件大小优先
        /// </summary>
        public string FileSizePriority { get; set; }
        /// <summary>
        /// 录制精度优先
        /// </summary>
        public string PrecisionPriority { get; set; }

        public string MacroMovePoint { get; set; }
        public string MacroPoint { get; set; }
        public string MacroDelay { get; set; }
        /// <summary>
        /// 删除宏
        /// </summary>
        public string DeleteMacro { get; set; }
        /// <summary>
        /// 导出到文件
        /// </summary>
        public string SaveToFile { get; set; }
        /// <summary>
        /// 从文件中读取
        /// </summary>
        public string ReadFromFile { get; set; }
        /// <summary>
        /// 设置热键
        /// </summary>
        public string SetHotkey { get; set; }
        /// <summary>
        /// 清空编辑器
        /// </summary>
        public string ClearEditor { get; set; }
        /// <summary>
        /// 开始录制
        /// </summary>
        public string StartMacro { get; set; }
        /// <summary>
        /// 录制设定
        /// </summary>
        public string RecordingSet { get; set; }
        /// <summary>
        /// 保存宏
        /// </summary>
        public string SaveMacro { get; set; }
        /// <summary>
        /// 编辑宏
        /// </summary>
        public string EditMacro { get; set; }
        /// <summary>
        /// 宏
        /// </summary>
        public string MacroSetsScreen { get; set; }

        public string LeftlabShow { get; set; }

        public string PrTitle { get; set; }

        public string PrlabShow { get; set; }

        public string RsTitle { get; set; }

        public string RslabShow { get; set; }
        /// <summary>
        /// 鼠标设置
        /// </summary>
        public string MenuTitleMouse { get; set; }
        /// <summary>
        /// 音量设置
        /// </summary>
        public string MenuTitleVolume { get; set; }
        /// <summary>
        /// 滚轮设置
        /// </summary>
        public string MenuTitleWheel { get; set; }
        /// <summary>
        /// 其他设置
        /// </summary>
        public string MenuTitleOther { get; set; }
        /// <summary>
        /// 配置文件设置
        /// </summary>
        public string MenuTitleProfile { get; set; }
        /// <summary>
        /// 音乐播放器功能设定
        /// </summary>
        public string MenuTitleMusic { get; set; }
        /// <summary>
        /// 键盘设置
        /// </summary>
        public string MenuTitleKeyboard { get; set; }
        /// <summary>
        /// 宏设置
        /// </summary>
        public string MenuTitleMacro { get; set; }

        public string MenubtnDisable { get; set; }

        public string MenubtnReset { get; set; }

        public string MenubtnCancel { get; set; }

        public string MenubtnLogin { get; set; }

        public string KeySetting { get; set; }

        public string OtherSettings { get; set; }

        public string SelectionKey { get; set; }
        /// <summary>
        /// 选择要设定的功能
        /// </summary>
        public string AssignmentFunction { get; set; }
        /// <summary>
        /// 宏编辑器
        /// </summary>
        public string Macroeditor { get; set; }

        public string MainManagement { get; set; }

        public string Management { get; set; }
        /// <summary>
        /// 导出到文件中
        /// </summary>
        public string ExportFile { get; set; }
        /// <summary>
        /// 从文件中读取
        /// </summary>
        public string ReadFile { get; set; }
        /// <summary>
        /// 重置
        /// </summary>
        public string Reset { get; set; }

        public string Others { get; set; }

        public string btnOpenMouse { get; set; }

        public string btnHelp { get; set; }

        #region 属性改变
        /// <summary>
        /// Raised only by OnPropertyChanged, which only the Ver, FontFamilyStyle and NotDevice
        /// setters call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // When no handler is attached, the event is null. This check makes a set with no
            // subscribers just store the value.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}

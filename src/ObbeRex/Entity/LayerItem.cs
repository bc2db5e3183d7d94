/*
 * Models one step of a macro as shown in a list row. Setting EventType rebuilds the row's icon
 * path, caption, height and which of the two labels is visible. The caption is built from
 * MainWindow.myCurrentLang and, for key steps, from DeviceData.KeyConvent, so both must be loaded
 * before EventType is assigned. MyContent, KeyValue, PointX and PointY should also be set first,
 * because the switch reads them. Num derives a zero-padded ID, Delay clamps its value and formats
 * Sec, and MacroNew drives LalNew. Each setter raises PropertyChanged with its property's literal
 * name so bound views refresh.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BrivoLor;
using ObbeRex;
namespace ObbeRex.Entity
{
    [Serializable]//序列化
    public class LayerItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The default row state: data label shown, end label hidden, height 41. EventType resets
        /// the row to these same values before it applies type 0's end-marker layout.
        /// </summary>
        private Visibility labData = Visibility.Visible;
        private Visibility labEnd = Visibility.Hidden;
        private double itemHeight = 41;
        //序列
        private int num;
        //序列ID
        private string iD;
        //设置的显示内容
        private string content;
        //序列文本类型
        private string myContent;
        //序列键值
        private int keyValue;
        //ICON图标路径
        private string imgPath;
        //是否新宏
        private bool macroNew=false;

        private Visibility lalNew = Visibility.Collapsed;
        //延迟时间MS
        private int delay;
        //延迟时间的简写
        private string sec;
        //鼠标键盘类型
        private int eventType;

        /// <summary>
        /// A public field that raises no notification. The absolute-or-relative caption choice in
        /// EventType reads KeyValue, not this field.
        /// </summary>
        public PointType MyPointType = PointType.绝对坐标;

        private int pointX;

        private int pointY;
        /// <summary>
        /// 序列
        /// </summary>
        public int Num
        {
            get { return num; }
            set
            {
                // The ID is the number padded with zeros to four characters, so 7 becomes "0007".
                // PadLeft never truncates, so 12345 stays "12345".
                num = value; ID = num.ToString().PadLeft(4, '0');
                this.OnPropertyChanged("Num");
            }
        }
        /// <summary>
        /// 序列ID
        /// </summary>
        public string ID
        {
            get { return iD; }
            set
            {
                this.iD = value;
                this.OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// 设置的显示内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set
            {
                content = value; this.OnPropertyChanged("Content");
            }
        }
        /// <summary>
        /// 序列文本类型
        /// </summary>
        public string MyContent
        {
            get { return myContent; }
            // This setter raises no PropertyChanged, so a changed MyContent only reaches the
            // caption when EventType is set again.
            set { myContent = value; }
        }
        /// <summary>
        /// 键盘键值
        /// </summary>
        public int KeyValue
        {
            get { return keyValue; }
            set { keyValue = value; this.OnPropertyChanged("KeyValue"); }
        }
        /// <summary>
        /// Icon图标路径
        /// </summary>
        public string ImgPath
        {
            get { return imgPath; }
            set
            {
                imgPath = value;
                // An empty path is stored but raises no notification. A null path throws at
                // .Length, because the field is assigned before this check.
                if (imgPath.Length > 0)
                    this.OnPropertyChanged("ImgPath");
            }
        }
        /// <summary>
        /// 新宏
        /// </summary>
        public bool MacroNew
        {
            get { return macroNew; }
            set
            {
                macroNew = value;
                // LalNew is kept in step with MacroNew: true shows the "new" label and false
                // collapses it. MacroNew itself raises no notification of its own.
                if (macroNew)
                {
                    LalNew = Visibility.Visible;
                }
                else
                {
                    LalNew = Visibility.Collapsed;
                }
            }
        }

        public Visibility LalNew
        {
            get { return lalNew; }
            set { lalNew = value; this.OnPropertyChanged("LalNew"); }
        }
        /// <summary>
        /// 延迟时间MS
        /// </summary>
        public int Delay
        {
            get { return delay; }
            set
            {
                delay = value;
                // Values 2 to 8 are raised to 10, and values above 65535 are capped at 65535.
                // Setting 5 gives 10 and Sec "10ms", while 1, 0 and negative values pass through
                // unchanged.
                if (delay >= 2 && delay < 9) { delay = 10; }
                else if (delay > 65535) { delay = 65535; }
                // Sec is regenerated on every Delay set, so it always matches the clamped value,
                // never the raw input.
                Sec = delay.ToString() + "ms";
                this.OnPropertyChanged("Delay");
            }
        }
        /// <summary>
        /// 延迟时间
        /// </summary>
        public string Sec
        {
            get { return sec; }
            set
            {
                sec = value; this.OnPropertyChanged("Sec");
            }
        }
        /// <summary>
        /// 鼠标键盘类型
        /// </summary>
        public int EventType
        {
            get
            {
                return eventType;
            }
            set
            {
                eventType = value;
                // These defaults are reset on every set, so reusing an item that was an end marker
                // (type 0) for another type restores normal height and labels.
                LabData = Visibility.Visible;
                LabEnd = Visibility.Hidden;
                MacroNew = false;
                ItemHeight = 41;
                switch (eventType)
                {
                    case 1:
                        // MyContent must hold an integer string here, or Convert.ToInt32 throws.
                        // It applies the same 2-to-8 and over-65535 clamping as Delay, writing the
                        // result back into both Delay and MyContent, so "3" becomes "10". Other
                        // values leave Delay untouched.
                        if (Convert.ToInt32(MyContent) >= 2 && Convert.ToInt32(MyContent) < 9) { Delay = 10; MyContent = Delay.ToString(); }
                        else if (Convert.ToInt32(MyContent) > 65535) { Delay = 65535; MyContent = Delay.ToString(); }
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_delay_2.png";
                        // The caption uses MyContent, not Delay, so an unclamped value is shown
                        // exactly as stored.
                        Content = MainWindow.myCurrentLang.Wait + MyContent + "ms";
                        break;
                    case 2:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_key_down.png";
                        // The key name is looked up in the first row of KeyConvent under a column
                        // "CODE_" plus the key value as two upper-case hex digits, e.g. 4 gives
                        // "CODE_04". KeyName.xml has a column for every code.
                        Content = MainWindow.myCurrentLang.Keyboard + DeviceData.KeyConvent.Rows[0]["CODE_" + KeyValue.ToString("X2")].ToString() + " " + MainWindow.myCurrentLang.Push;
                        break;
                    case 3:
                        // Same KeyConvent lookup as the key-down case, ending with Release instead
                        // of Push.
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_key_up.png";
                        Content = MainWindow.myCurrentLang.Keyboard + DeviceData.KeyConvent.Rows[0]["CODE_" + KeyValue.ToString("X2")].ToString() + " " + MainWindow.myCurrentLang.Release;
                        break;
                    case 4:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_mouse_button_down.png";
                        // MyContent is inserted here as the button text without conversion, so any
                        // string is accepted.
                        Content = MainWindow.myCurrentLang.MouseButton + MyContent + " " + MainWindow.myCurrentLang.Push;
                        break;
                    case 5:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_mouse_button_up.png";
                        Content = MainWindow.myCurrentLang.MouseButton + MyContent + " " + MainWindow.myCurrentLang.Release;
                        break;
                    // Type 8 is a wheel-up step and type 9 a wheel-down step.
                    case 8:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/WheelUp.png";
                        Content = MainWindow.myCurrentLang.WheelUp;
                        break;
                    case 9:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/WheelDown.png";
                        Content = MainWindow.myCurrentLang.WheelDown;
                        break;
                    case 10:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_mousemove_1.png";
                        // KeyValue doubles as the coordinate mode for move steps. Only the
                        // absolute value selects the absPoint text, and every other value gets
                        // relativePoint.
                        if (KeyValue == (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE)
                        {
                            Content = MainWindow.myCurrentLang.absPoint + "(" + PointX + "," + PointY + ")";
                        }
                        else
                        {
                            Content = MainWindow.myCurrentLang.relativePoint + "(" + PointX + "," + PointY + ")";
                        }
                        break;
                    // Type 0 marks the end of the sequence. It keeps the existing Content, uses a
                    // 43-high row, and swaps the data label for the end label. Types not listed
                    // here (such as 6, 7 or above 10) get only the reset defaults and keep their
                    // earlier icon and caption.
                    case 0:
                        ImgPath = "/SYTEMEX Trackball Keyboard Driver;component/Resources/tool_delay_2.png";
                        ItemHeight = 43;
                        LabEnd = Visibility.Visible;
                        LabData = Visibility.Hidden;
                        break;
                }
                // Raised after the switch, so listeners see EventType change only once the icon,
                // caption and layout for the new type are already in place.
                this.OnPropertyChanged("EventType");

            }
        }

        /// <summary>
        /// 绝对坐标X轴
        /// </summary>
        public int PointX
        {
            get { return pointX; }
            set
            {
                pointX = value;
                this.OnPropertyChanged("PointX");
            }
        }
        /// <summary>
        /// 绝对坐标Y轴
        /// </summary>
        public int PointY
        {
            get { return pointY; }
            set
            {
                pointY = value;
                this.OnPropertyChanged("PointY");
            }
        }
        /// <summary>
        /// 普通事件显示
        /// </summary>
        public Visibility LabData
        {
            get { return labData; }
            set { labData = value; this.OnPropertyChanged("LabData"); }
        }
        /// <summary>
        /// 序列终止显示
        /// </summary>
        public Visibility LabEnd
        {
            get { return labEnd; }
            set { labEnd = value; this.OnPropertyChanged("LabEnd"); }
        }
        /// <summary>
        /// 单元项高度
        /// </summary>
        public double ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; this.OnPropertyChanged("ItemHeight"); }
        }
        #region 属性改变
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
    /// <summary>
    /// Its first member is the default of MyPointType.
    /// </summary>
    public enum PointType
    {
        绝对坐标,
        相对坐标
    }
}

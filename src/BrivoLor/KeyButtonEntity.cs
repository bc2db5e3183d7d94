using System;
using System.Linq;
using System.ComponentModel;
using ObbeRex.Entity;
using ObbeRex.Help;
using BrivoLor.Entity;

namespace BrivoLor
{
    /// <summary>
    /// One key's assignment. Setting KeyData (directly, through Setting or through SettingMacro)
    /// derives Name and ID from the bytes. Name and IsSet raise change notifications for binding.
    /// </summary>
    public class KeyButtonEntity : INotifyPropertyChanged
    {
        public int Index;

        private string name;

        public int ID;

        public byte[] KeyData
        {
            get
            {
                return this.keyData;
            }
            set
            {
                // No copy is made; the caller's array is stored, so later changes to it are seen
                // here.
                this.keyData = value;
                // Runs before naming and can only turn IsSet on; nothing in this class sets it
                // back to false.
                if (FunctionClass.FindResult(this.keyData, Index))
                {
                    this.IsSet = true;
                }
                
                // For null or empty data nothing is named, so Name and ID keep their previous
                // values.
                if (this.keyData != null && this.keyData.Length > 0)
                {

                    // An exact match on every byte in the function table wins over the byte-0 type
                    // checks below.
                    KeyFunctionClass key = FunctionClass.FunctionNameList.Find(var => var.data.SequenceEqual(this.keyData));
                    if (key!=null)
                    {
                        this.Name = key.Name;
                        this.ID = key.ID;
                        if (this.ID == 1)
                        {
                            // Counted on every assignment that resolves to ID 1. Whoever rebuilds
                            // KeyBtnList sets the count back to 0 first.
                            DeviceData.LeftButtonCount++;
                        }
                    }
                    else if (keyData[0] == (byte)KeyFrom.Macro)//说明是宏编辑
                    {
                        GetHotShow();
                    }
                    else if (keyData[0] == (byte)KeyFrom.MySelf)//说明是自定义
                    {
                        // Byte 1 is the macro ID. When no macro in MacroNameList has it, Name and
                        // ID are left as they were.
                        if (DeviceData.MacroNameList.ToList().Exists(var => var.MacroID == Convert.ToInt16(this.KeyData[1])))
                        {
                            var result = DeviceData.MacroNameList.ToList().Find(var => var.MacroID == Convert.ToInt16(this.KeyData[1]));
                            this.Name = result.MacroName;
                            // 255 marks an assignment that names a user macro.
                            this.ID = 255;
                        }
                    }
                    else if (this.KeyData[0] == (byte)KeyFrom.BoardKey)//键盘按键
                    {
                        // Byte 1 goes through KeyAscII.Dekey and becomes two hex digits, e.g. a
                        // Dekey result of 0x1B gives column "CODE_1B". Row 0 of KeyConvent has a
                        // column for every code.
                        string name_Key = "CODE_" + KeyAscII.Dekey(this.KeyData[1]).ToString("X2");
                        this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                    }
                    else if (this.KeyData[0] == (byte)KeyFrom.SpecialKey)//键盘特殊按键 
                    {
                        string name_Key = string.Empty;
                        // Only a single modifier bit is named here; a value with two or more bits
                        // falls to default and Name stays unchanged.
                        switch (KeyData[1])
                        {
                            //ctrl:0x1 shift:0x2 alt:0x4 windows:0x8 rctrl:0x10 rshift:0x20 ralt:0x40
                            //a2 a0 a4 5b a3 a1 a5
                            case 0x1:
                                name_Key = "CODE_a2";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x2:
                                name_Key = "CODE_a0";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x4:
                                name_Key = "CODE_a4";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x08:
                                name_Key = "CODE_5b";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x10:
                                name_Key = "CODE_a3";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x20:
                                name_Key = "CODE_a1";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            case 0x40:
                                name_Key = "CODE_a5";
                                this.Name = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                                break;
                            default:
                                break;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 获取组合键的显示
        /// </summary>
        private void GetHotShow()
        {
            //ctrl:0x1 shift:0x2 alt:0x4 windows:0x8 rctrl:0x10 rshift:0x20 ralt:0x40

            string show = string.Empty;
            // Byte 1 is a modifier bit mask read in a fixed order: ctrl, shift, alt, win, rctrl,
            // rshift, ralt. Names are joined with "+". For byte 1 = 0x03 and a non-zero byte 2 the
            // result is CODE_a2 name + "+" + CODE_a0 name + "+" + key name. Needs at least three
            // bytes.
            if ((this.KeyData[1] & 0x01) == 0x01)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a2";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a2";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x02) == 0x02)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a0";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a0";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x04) == 0x04)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a4";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a4";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x08) == 0x08)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_5b";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_5b";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x10) == 0x10)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a3";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a3";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x20) == 0x20)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a1";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a1";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }
            if ((this.KeyData[1] & 0x40) == 0x40)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_a5";
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_a5";
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }


            // A zero byte 2 means modifiers only. If byte 1 is also zero, Name becomes an empty
            // string.
            if (this.KeyData[2] != 0x00)
            {
                if (show.Length > 0)
                {
                    string name_Key = "CODE_" + KeyAscII.Dekey(this.KeyData[2]).ToString("X2");
                    show += "+" + DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
                else
                {
                    string name_Key = "CODE_" + KeyAscII.Dekey(this.KeyData[2]).ToString("X2");
                    show = DeviceData.KeyConvent.Rows[0][name_Key].ToString();
                }
            }

            this.Name = show;

            // Set even when Name came out empty.
            this.ID = (int)KeyFunctionType.HotKeyEdit;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }
        private int setting;
        public int Setting
        {
            get { return this.setting; }
            set
            {
                this.setting = value;
                // Picks the table entry by ID and replays its bytes through KeyData, so Name, ID
                // and IsSet are recomputed. An unknown ID is stored, but KeyData is left
                // unchanged.
                KeyFunctionClass key = FunctionClass.FunctionNameList.Find(var => var.ID == setting);
                if (key != null)
                {
                    this.KeyData = key.data;
                }
            }
        }

        private byte[] settingMacro;
        public byte[] SettingMacro
        {
            get { return this.settingMacro; }
            set
            {
                this.settingMacro = value;
                // Raw bytes are named by the same KeyData rules; the same array is held in both
                // fields.
                this.KeyData = this.settingMacro;
            }
        }

        private bool isSet;
        public bool IsSet
        {
            get { return this.isSet; }
            set
            {
                this.isSet = value;
                this.OnPropertyChanged("IsSet");
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        public KeyButtonEntity()
        {
        }
        /// <summary>
        /// Starts as three zero bytes, so KeyData is not null until something assigns null.
        /// </summary>
        private byte[] keyData = new byte[3];
    }
}

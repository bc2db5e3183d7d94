using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using HidSharp;
using ObbeRex.Entity;
using BrivoLor.Help;

namespace HIDCommonClass
{
    public enum SendType
    {
        /// <summary>
        /// A 9-byte command, sent as a feature report.
        /// </summary>
        SetFeature,
        /// <summary>
        /// A 65-byte packet, sent as an output report.
        /// </summary>
        WriteFile
    }

    public delegate void BindMacroName(bool add, byte Size, byte MacroID);

    public delegate void BindMacroDatalist(List<byte> MacroData, int size);
}

namespace BrivoLor
{
    /// <summary>
    /// Finds the keyboard, sends Cmd's commands to it and turns its replies into DeviceData and
    /// events. Replies are input reports whose byte 1 tells what they hold (see the README):
    /// 0x05 the profile index, (page &lt;&lt; 4) | 1 a page of key data, 0x03 a macro name (ID 0
    /// ends the list), 0x04 the answer to a macro write, (packet &lt;&lt; 4) | 2 a packet of
    /// macro data.
    /// </summary>
    public class HIDCommonClass
    {
        public enum KeyboardType
        {
            KG863U,
            KG863W,
            /// <summary>
            /// No keyboard.
            /// </summary>
            其他
        }

        public enum DeviceState
        {
            NoFind,
            FindEnd
        }

        public delegate void InitUI(DeviceState state);
        public delegate void InitProfileData(KeyboardType CurrentKeyboardType);
        public delegate void LaunchApplication();

        /// <summary>
        /// Raised on the UI thread when the keyboard is found or missing.
        /// </summary>
        public event InitUI Init_event;
        /// <summary>
        /// Raised when a profile's key data has been read into DeviceData.KeyBtnList.
        /// </summary>
        public event InitProfileData InitProfileData_Event;
        public event LaunchApplication LaunchApplication_Event;
        /// <summary>
        /// The answer to a macro write: whether it was stored, its size and its ID.
        /// </summary>
        public event global::HIDCommonClass.BindMacroName BindMacroName_Event;
        /// <summary>
        /// A macro's data, for the macro editor.
        /// </summary>
        public event global::HIDCommonClass.BindMacroDatalist BindMacroDatalist_Event;
        /// <summary>
        /// A macro's data, for the profile export.
        /// </summary>
        public event global::HIDCommonClass.BindMacroDatalist OutMacroDatalist_Event;

        public KeyboardType CurrentKeyboardType = KeyboardType.其他;
        public IntPtr frmMainHandle;
        /// <summary>
        /// While set, MainWindow passes no device change on.
        /// </summary>
        public bool isMouseUpdate;
        /// <summary>
        /// The manual that the Help button opens.
        /// </summary>
        public string URL;
        public HIDCommunication MyHid;

        internal const int FeatureLength = 9;
        internal const int OutputLength = 65;
        internal const int KeyPages = 8;
        private const int KeysPerPage = 21;
        private const int DBT_DEVNODES_CHANGED = 0x0007;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        private readonly byte[] keyData = new byte[KeyPages * KeysPerPage * 3];
        private readonly bool[] keyPageIn = new bool[KeyPages];
        private readonly List<byte> macroPayload = new List<byte>();

        public HIDCommonClass()
        {
            URL = new Uri(new Uri(AppDomain.CurrentDomain.BaseDirectory), Properties.Settings.Default.ManualURL).ToString();
            // HidSharp raises Changed on its own thread once its device list is fresh, which can
            // be after Windows' WM_DEVICECHANGE has reached OnDeviceChange.
            DeviceList.Local.Changed += (sender, e) => dispatcher.BeginInvoke(new Action(SearchOnChange));
        }

        /// <summary>
        /// Looks for the keyboard and opens it. Found: raises Init_event(FindEnd) and loads its
        /// profile; not found: raises Init_event(NoFind). Call it on the UI thread.
        /// </summary>
        public void ExitfindMyDeviceMouse()
        {
            KeyboardType type;
            HidDevice device = FindKeyboard(out type);
            HidStream stream;
            if (device != null && device.TryOpen(out stream))
            {
                CurrentKeyboardType = type;
                MyHid = new HIDCommunication(device, stream);
                Array.Clear(keyPageIn, 0, KeyPages);
                // Sent before the reader starts, so that the UI thread touches Cmd first; the reply
                // waits in the device's input buffer. It asks for the macro names, and their end
                // for the keys.
                Cmd.GetProfileIndex();
                MyHid.StartRead(OnReport);
                Init_event?.Invoke(DeviceState.FindEnd);
                return;
            }
            // The old model is still set while the handler closes that page's windows.
            Init_event?.Invoke(DeviceState.NoFind);
            CurrentKeyboardType = KeyboardType.其他;
        }

        /// <summary>
        /// On a device arrival or removal, searches again when the keyboard came or went.
        /// DeviceList.Local.Changed runs the same search.
        /// </summary>
        public void OnDeviceChange(System.Windows.Forms.Message m)
        {
            int change = m.WParam.ToInt32();
            if (change != DBT_DEVNODES_CHANGED && change != DBT_DEVICEARRIVAL && change != DBT_DEVICEREMOVECOMPLETE)
            {
                return;
            }
            SearchOnChange();
        }

        /// <summary>
        /// Searches again when the keyboard came or went. Call it on the UI thread.
        /// </summary>
        private void SearchOnChange()
        {
            KeyboardType type;
            HidDevice device = FindKeyboard(out type);
            if (MyHid != null && device != null && device.DevicePath == MyHid.Device.DevicePath)
            {
                return;
            }
            if (MyHid == null && device == null)
            {
                return;
            }
            if (MyHid != null)
            {
                MyHid.Close();
                MyHid = null;
            }
            ExitfindMyDeviceMouse();
        }

        /// <summary>
        /// Sends a command (SetFeature) or a packet (WriteFile). False with no keyboard or when
        /// the report did not go out.
        /// </summary>
        public bool SendToDevice64(byte[] buf, global::HIDCommonClass.SendType type)
        {
            HIDCommunication hid = MyHid;
            if (hid == null)
            {
                return false;
            }
            return type == global::HIDCommonClass.SendType.SetFeature ? hid.SetFeature(buf) : hid.WriteFile(buf);
        }

        /// <summary>
        /// Reloads the current profile: the macro names, then the key data.
        /// </summary>
        public void CurrentKeyGetCmdType()
        {
            Cmd.GetAllMacroNameList();
        }

        /// <summary>
        /// The keyboard's interface: a product name holding a model's name, feature reports that
        /// hold a command and output reports that hold a packet.
        /// </summary>
        private static HidDevice FindKeyboard(out KeyboardType type)
        {
            foreach (HidDevice device in DeviceList.Local.GetHidDevices())
            {
                string product;
                try
                {
                    product = device.GetProductName() ?? string.Empty;
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (KeyboardType model in new[] { KeyboardType.KG863U, KeyboardType.KG863W })
                {
                    if (product.Contains(model.ToString())
                        && device.GetMaxFeatureReportLength() >= FeatureLength
                        && device.GetMaxOutputReportLength() >= OutputLength)
                    {
                        type = model;
                        return device;
                    }
                }
            }
            type = KeyboardType.其他;
            return null;
        }

        /// <summary>
        /// One input report from the reader thread.
        /// </summary>
        private void OnReport(byte[] report)
        {
            if (report.Length < OutputLength)
            {
                return;
            }
            int code = report[1];
            switch (code)
            {
                case 0x05:
                    DeviceData.ProfileIndex = report[2];
                    Cmd.GetAllMacroNameList();
                    return;
                case 0x03:
                    OnMacroName(report);
                    return;
                case 0x04:
                    BindMacroName_Event?.Invoke(report[2] == 1, report[3], report[4]);
                    return;
            }
            int number = code >> 4;
            if ((code & 0x0F) == 0x01 && number >= 1 && number <= KeyPages)
            {
                OnKeyPage(number, report);
            }
            else if ((code & 0x0F) == 0x02 && number >= 1)
            {
                OnMacroPacket(number, report);
            }
        }

        private void OnMacroName(byte[] report)
        {
            byte id = report[2];
            if (id == 0)
            {
                Cmd.GetProfileData(DeviceData.ProfileIndex);
                return;
            }
            byte[] nameBlock = new byte[32];
            Array.Copy(report, 4, nameBlock, 0, nameBlock.Length);
            Macro macro = new Macro { MacroID = id, MacroName = Cmd.ByteTOWore(nameBlock), MacroSize = report[3].ToString() };
            // The list is bound to list boxes, and its last entry is the ID 0 "add" entry.
            dispatcher.Invoke(new Action(() =>
            {
                int index = 0;
                while (index < DeviceData.MacroNameList.Count
                    && DeviceData.MacroNameList[index].MacroID != 0
                    && DeviceData.MacroNameList[index].MacroID < id)
                {
                    index++;
                }
                DeviceData.MacroNameList.Insert(index, macro);
            }));
        }

        private void OnKeyPage(int page, byte[] report)
        {
            Array.Copy(report, 2, keyData, (page - 1) * KeysPerPage * 3, KeysPerPage * 3);
            keyPageIn[page - 1] = true;
            if (keyPageIn.Any(received => !received))
            {
                return;
            }
            Array.Clear(keyPageIn, 0, KeyPages);
            dispatcher.Invoke(new Action(() =>
            {
                // KeyButtonEntity counts every left click it is given, so the count starts anew.
                DeviceData.LeftButtonCount = 0;
                DeviceData.KeyBtnList.Clear();
                for (int i = 0; i < KeyPages * KeysPerPage; i++)
                {
                    DeviceData.KeyBtnList.Add(new KeyButtonEntity { Index = i, KeyData = new byte[] { keyData[i * 3], keyData[i * 3 + 1], keyData[i * 3 + 2] } });
                }
                InitProfileData_Event?.Invoke(CurrentKeyboardType);
            }));
        }

        /// <summary>
        /// Puts a macro's packets together again: byte 2 is the packet count and bytes 3 to 64 the
        /// payload, laid out as Cmd.MacroItemToBuff writes it.
        /// </summary>
        private void OnMacroPacket(int number, byte[] report)
        {
            if (number == 1)
            {
                macroPayload.Clear();
            }
            for (int i = 3; i < OutputLength; i++)
            {
                macroPayload.Add(report[i]);
            }
            if (number < report[2])
            {
                return;
            }
            // After the 32-byte name block: mode, profile index, the events and two 0 bytes, as
            // many as byte 1 says.
            int size = macroPayload[1];
            List<byte> data = macroPayload.Skip(32).Take(size).ToList();
            BindMacroDatalist_Event?.Invoke(data, size);
            OutMacroDatalist_Event?.Invoke(data, size);
        }
    }
}

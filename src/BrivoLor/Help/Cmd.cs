/*
 * Builds and sends the HID reports that read and write a device's profiles, key assignments and
 * macros, and converts macro names between strings and byte pairs. Each command starts with a
 * feature report whose byte 1 selects the operation and whose byte 3 is always 0x5A. Bulk data
 * follows as output reports: key pages, macro packets or a new name. Macros travel as a 32-byte
 * name block from Changecode followed by encoded entries. MacroItemToBuff builds that buffer from
 * event layers, and PackMacro builds it from an already encoded list and hands it to
 * SendMacroData. The methods only send requests and never read replies, and several block the
 * calling thread with sleeps between reports.
 */
using ObbeRex.Entity;
using HIDCommonClass;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace BrivoLor.Help
{
    using Entity = ObbeRex.Entity;

    public class Cmd
    {
        /// <summary>
        /// Captured in the static constructor from whichever thread first touches Cmd.
        /// GetAllMacroNameList runs its list reset on that thread, not on the caller's thread.
        /// </summary>
        private static readonly Dispatcher _dispatcher;

        #region《读写键盘各功能参数》


        /// <summary>
        /// Shared scratch list for MacroItemToBuff. It is cleared at the start of every call and
        /// still holds the last macro's entries afterwards, so two calls running at once would mix
        /// their data. Entries are boxed ints or bytes and are cut to their low byte when copied
        /// out.
        /// </summary>
        public static ArrayList OneMacroDataList = new ArrayList();

        static Cmd()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// 获取当前OMS配置（不需要再设置Index）
        /// </summary>
        public static void GetProfileIndex()
        {
            // Feature report layout: byte 0 stays 0, byte 1 is the command, byte 2 an index or ID,
            // byte 3 the constant 0x5A, and byte 4 an optional sub-selector. Every feature request
            // in this class uses this layout.
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[0] = 0;
            buf[1] = 0x05;
            buf[2] = 0;
            buf[3] = 0x5A;
            // Only sends the request; whatever the device answers is not read here.
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }

        /// <summary>
        /// 切换配置
        /// </summary>
        public static void SwitchProfile(int Index)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[0] = 0;
            buf[1] = 0x04;
            // Cast to byte, so an index above 255 wraps (256 becomes 0).
            buf[2] = (byte)Index;
            buf[3] = 0x5A;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);//设置配置索引
            // Blocks the caller for 100 ms, so the next report is not sent straight after the
            // switch.
            Thread.Sleep(100);
        }
        /// <summary>
        /// 获取某一个配置
        /// </summary>
        public static void GetProfileData(int Index)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[0] = 0;
            buf[1] = 0x01;
            buf[2] = (byte)Index;
            buf[3] = 0x5A;
            // Byte 4 = 1 marks the read form of command 0x01. SettingButton sends the same header
            // with byte 4 = 0 before writing the pages.
            buf[4] = 0x01;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }
        /// <summary>
        /// 设置配置
        /// </summary>
        public static void SettingButton(int Index)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[0] = 0;
            buf[1] = 0x01;
            buf[2] = (byte)(Index);
            buf[3] = 0x5A;
            buf[4] = 0x00;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);//设置配置索引
            //发送配置包
            int WFileIndex = 0;
            // Sends KeyPages output reports, each filled with consecutive three-byte key codes
            // from KeyBtnList. WFileIndex runs across all pages, so the list must hold at least
            // KeyPages times the per-page key count or the index throws. With a 65-byte output
            // report, n takes 2, 5, …, 62, giving 21 keys per page.
            for (int i = 0; i < HIDCommonClass.KeyPages; i++)
            {
                // A fresh buffer per page, so byte 0 is 0 and nothing from the previous page
                // remains.
                byte[] b = new byte[HIDCommonClass.OutputLength];
                // The upper nibble is the 1-based page number and the lower nibble the command: i
                // = 0 gives 0x11, i = 2 gives 0x31. Only four bits are kept, so a sixteenth page
                // would carry 0 as its number.
                int data = (i + 1) << 4 & 0xf0;
                //设置配置索引和页的索引
                data = data | 0x01;
                b[1] = (byte)data;
                for (int n = 2; n < HIDCommonClass.OutputLength; n += 3)
                {
                    KeyButtonEntity k = Entity.DeviceData.KeyBtnList[WFileIndex];
                    b[n] = k.KeyData[0];
                    b[n + 1] = k.KeyData[1];
                    b[n + 2] = k.KeyData[2];
                    WFileIndex++;
                }
                Entity.DeviceData.MyHID.SendToDevice64(b, SendType.WriteFile);
                // The 50 ms pause per page blocks the calling thread for KeyPages × 50 ms in
                // total.
                Thread.Sleep(50);
            }
        }

        #endregion
        #region《读写或获取宏》

        /// <summary>
        /// 发送宏数据
        /// </summary>
        public static void SendMacroData(byte[] Buff)
        {
            int WriteMacroModel = 0x00;
            // Announces the macro write with command 0x02. Byte 2 is copied from Buff[3], so Buff
            // needs at least four bytes or this throws before anything is sent.
            byte[] buf1 = new byte[HIDCommonClass.FeatureLength];
            buf1[1] = 0x02;
            buf1[2] = Buff[3];
            buf1[3] = 0x5A;
            Entity.DeviceData.MyHID.SendToDevice64(buf1, SendType.SetFeature);
            System.Threading.Thread.Sleep(50);
            // Buffers from PackMacro and MacroItemToBuff begin with a 32-byte name block. At 288
            // bytes their data count reaches 256 and no longer fits the length byte Buff[1], so
            // 0xFF replaces that byte in the first packet.
            if (Buff.Length >= 288)
            {
                WriteMacroModel = 0xff;
            }

            // The payload is split into 62-byte chunks, rounded up. For example, 100 bytes give
            // one full chunk plus 38 left over, so 2 packets, the second padded with 24 zeros.
            int packNumber = Buff.Length / 62;//数据包的个数
            int allpackNumber = Buff.Length % 62 != 0 ? packNumber + 1 : packNumber;//总数据包的个数

            // One buffer is reused for all packets and bytes 3..64 are rewritten each time, so it
            // must be at least 65 bytes long.
            byte[] b = new byte[HIDCommonClass.OutputLength];
            int WriteIndex = 1;
            int SendIndex = 0;
            for (; WriteIndex <= allpackNumber; WriteIndex++)
            {
                // Sequence number 1, 2, … sits in the upper nibble with command 0x02 below (0x12,
                // 0x22, …), and the nibble wraps from the sixteenth packet on. Byte 2 gives the
                // total packet count.
                int data = WriteIndex << 4 & 0xf0;
                //设置配置索引和页的索引
                data = data | 0x02;
                b[1] = (byte)data;
                b[2] = (byte)allpackNumber;
                for (int n = 0; n < 62; n++)
                {
                    if (SendIndex < Buff.Length)
                    {
                        b[n + 3] = Buff[SendIndex];
                    }
                    else
                    {
                        b[n + 3] = 0x00;
                    }
                    SendIndex++;
                }
                // In the first packet b[4] holds Buff[1], the length byte, which is why the 0xFF
                // marker goes there.
                if (WriteIndex == 1 && WriteMacroModel == 0xff)
                {
                    b[4] = (byte)WriteMacroModel;
                }
                Entity.DeviceData.MyHID.SendToDevice64(b, SendType.WriteFile);
                // 30 ms between packets: a 300-byte buffer (5 packets) blocks for about 150 ms,
                // plus the 50 ms after the header.
                Thread.Sleep(30);
            }
        }

        /// <summary>
        /// 获取宏数据的列表
        /// </summary>
        public static void GetMacroNameList()
        {
            byte[] b = new byte[HIDCommonClass.FeatureLength];
            b[1] = 0x02;
            b[3] = 0x5A;
            // Command 0x02 with byte 2 left at 0 and byte 4 = 2 asks for the name list.
            // GetMacroData sends the same command with an ID and byte 4 = 1.
            b[4] = 0x2;
            Entity.DeviceData.MyHID.SendToDevice64(b, SendType.SetFeature);
        }
        /// <summary>
        /// 宏类事件转byte[]
        /// </summary>
        public static byte[] MacroItemToBuff(Entity.Macro Macro, byte Mode)
        {
            // Result layout: byte 0 is MacroID, byte 1 the entry count, and bytes 2..31 the name
            // from Changecode. The entries follow from offset 32: mode, profile index, encoded
            // events, then two zero bytes.
            OneMacroDataList.Clear();
            int layerChg = 0;
            // Side effect: the mode is stored on the Macro itself as well as written as the first
            // entry.
            Macro.MacroType = Mode;
            OneMacroDataList.Add(Mode);
            OneMacroDataList.Add(DeviceData.ProfileIndex);
            // TempItem marks the first type-1 event following the current one; CalaDelay sums
            // the delays of all following type-1 events.
            LayerItem TempItem = null;
            foreach (LayerItem Layer in Macro.MacroItemData.MacroLayers)
            {
                // Incremented before the switch, so it equals the index of the layer after the
                // current one; CalaDelay starts its scan there.
                layerChg++;
                int key = 0;
                int time = 0;

                // Clamps the delay into 9..65535 and writes it back to the layer, so converting
                // also changes the model: a delay of 3 is stored as 9.
                if (Layer.Delay <= 9)  // 设置的时间小于9
                {
                    Layer.Delay = 9;
                }

                if (Layer.Delay > 65535)  //设置的时间大于65535
                {
                    Layer.Delay = 65535;
                }

                int timeTemp = Layer.Delay;

                // Type 1 events emit nothing of their own, and types 2, 3, 4, 5, 8, 9 and 10 each
                // emit a delay byte and a key byte. Any other type is skipped. A delay of 127 or
                // less fits in the delay byte. A longer one leaves that byte's delay bits at 0 and
                // appends the four bytes from ChangLongDelayTime.
                switch (Layer.EventType)
                {
                    case 1:
                        break;
                    case 2:
                        // Types 2 and 3 map the key through KeyAscII.ToIndex; the other types send
                        // KeyValue unchanged.
                        key = ObbeRex.Help.KeyAscII.ToIndex((byte)Layer.KeyValue);
                        // Replaces timeTemp with the summed delays of the following type-1 layers
                        // when there are any; otherwise the event keeps its own clamped delay.
                        // Example: delay 20 followed by type-1 delays 100 and 50 gives 150, which
                        // takes the long form.
                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);//计算这个相加之后的时间

                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            //键盘 down 需要长延时
                            time = 0;
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 3:
                        key = ObbeRex.Help.KeyAscII.ToIndex((byte)Layer.KeyValue);

                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);

                        if (timeTemp <= 127)
                        {
                            // Types 3 and 5 set bit 7 of the delay byte: delay 40 becomes 0xA8,
                            // and in the long form the byte is 0x80 alone. Types 2, 4, 8, 9 and 10
                            // leave bit 7 clear.
                            time = (byte)timeTemp | 0x80;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            time = 0x80;
                            // Delay 200 gives 0x80, key, 0x00, 0x01, 0x00, 0xC8.
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 4:
                        key = Layer.KeyValue;
                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);

                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            time = 0;

                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 5:
                        key = Layer.KeyValue;
                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);
                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp | 0x80;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            time = 0x80;
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 8:
                        key = Layer.KeyValue;
                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);
                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            time = 0;
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 9:
                        key = Layer.KeyValue;

                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);

                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                        }
                        else
                        {
                            time = 0;
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                    case 10:
                        key = Layer.KeyValue;
                        CalaDelay(Macro, ref TempItem, ref timeTemp, ref layerChg);

                        // Type 10 adds X and Y as two bytes each, high byte first, right after the
                        // key and before any long-delay bytes; X = 300 gives 0x01, 0x2C.
                        int _x = Layer.PointX;
                        int _y = Layer.PointY;

                        if (timeTemp <= 127)
                        {
                            time = (byte)timeTemp;
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(_x >> 8);
                            OneMacroDataList.Add(_x);
                            OneMacroDataList.Add(_y >> 8);
                            OneMacroDataList.Add(_y);
                        }
                        else
                        {
                            time = 0;
                            byte[] temptimes = ChangLongDelayTime(timeTemp);
                            OneMacroDataList.Add(time);
                            OneMacroDataList.Add(key);
                            OneMacroDataList.Add(_x >> 8);
                            OneMacroDataList.Add(_x);
                            OneMacroDataList.Add(_y >> 8);
                            OneMacroDataList.Add(_y);
                            OneMacroDataList.Add(temptimes[0]);
                            OneMacroDataList.Add(temptimes[1]);
                            OneMacroDataList.Add(temptimes[2]);
                            OneMacroDataList.Add(temptimes[3]);
                        }
                        break;
                }
            }
            // The two zero bytes close the event stream and are counted in byte 1.
            OneMacroDataList.Add(0);//帧尾0
            OneMacroDataList.Add(0);//帧尾0

            // Changecode always returns 32 bytes, so the entries start at offset 32.
            byte[] temp = Cmd.Changecode(Macro.MacroName);
            byte[] tempBuff = new byte[temp.Length + OneMacroDataList.Count];

            for (int j = 0; j < temp.Length; j++)
            {
                tempBuff[j] = temp[j];
            }
            int tempLen = temp.Length;

            tempBuff[tempLen] = (byte)(DeviceData.ProfileIndex);

            int macroLen = temp.Length;
            // Copies every entry after the name block. Convert.ToInt32 unboxes bytes and ints
            // alike, and the byte cast keeps the low 8 bits, which is how _x and _y end up as
            // their low bytes.
            for (int j = 0; macroLen < tempBuff.Length; j++)
            {
                tempBuff[macroLen] = (byte)Convert.ToInt32(OneMacroDataList[j]);
                macroLen++;
            }

            // Bytes 0 and 1 are written last, over the two bytes that Changecode leaves at 0.
            tempBuff[0] = (byte)Macro.MacroID;

            // Cast to byte, so 256 or more entries wrap; SendMacroData marks that case with 0xFF.
            tempBuff[1] = (byte)(OneMacroDataList.Count);
            return tempBuff;
        }

        /// <summary>
        /// 将Model里面的宏数据，打包成Buff，等待发送
        /// </summary>
        public static void PackMacro(Entity.Macro m)
        {
            // MacroTemp must already hold encoded entries. They are placed after the 32-byte name
            // block the same way MacroItemToBuff places them, and the result goes straight to
            // SendMacroData.
            List<byte> MacroBuff = m.MacroItemData.MacroTemp;
            byte[] temp = Cmd.Changecode(m.MacroName);
            byte[] tempBuff = new byte[temp.Length + MacroBuff.Count];
            for (int j = 0; j < temp.Length; j++)
            {
                tempBuff[j] = temp[j];
            }
            int tempLen = temp.Length;

            tempBuff[tempLen] = (byte)(m.MacroProfileIndex);

            int macroLen = temp.Length;
            for (int j = 0; macroLen < tempBuff.Length; j++)
            {
                tempBuff[macroLen] = MacroBuff[j];
                macroLen++;
            }
            tempBuff[0] = (byte)m.MacroID;
            // Here byte 1 is the entry count plus 2, whereas MacroItemToBuff stores the count
            // itself.
            tempBuff[1] = (byte)(MacroBuff.Count + 2);
            Cmd.SendMacroData(tempBuff);
        }

        private static void CalaDelay(Entity.Macro Macro, ref LayerItem TempItem, ref int Time, ref int LayCount)
        {
            // CalaDelay scans forward from the layer after the current one and stops at the first
            // event that is not type 1. The delays are summed here, so the layers keep their own,
            // and the sum is clamped to 65535 like a single delay.
            int sum = 0;
            // LayCount is only read, never changed. If the next layer is not type 1 the loop stops
            // at once and Time is left as passed in.
            for (int i = LayCount; i < Macro.MacroItemData.MacroLayers.Count; i++)
            {
                if (Macro.MacroItemData.MacroLayers[i].EventType == 1)
                {
                    if (TempItem == null)
                    {
                        TempItem = Macro.MacroItemData.MacroLayers[i];  //刚开始  的 时候 不相等
                    }
                    sum += Macro.MacroItemData.MacroLayers[i].Delay;    // 合并到第一个类型为1 的 事件的延时之和
                }
                else
                {
                    break;
                }
            }
            if (TempItem != null)
            {
                // Reached only when at least one type-1 layer was found. The sum replaces Time
                // rather than adding to it, and TempItem always ends null, so each call starts
                // fresh.
                Time = Math.Min(sum, 65535);
                TempItem = null;
            }
        }
        /// <summary>
        /// 汉字转成unicode编码
        /// </summary>
        /// <param name="text"></param>
        public static byte[] Changecode(string text)
        {
            // Fixed 32-byte result: bytes 0 and 1 stay 0, and each UTF-16 code unit of the trimmed
            // text takes two bytes, high first, from offset 2. For example, "Ab" gives 00 41 00 62
            // at offsets 2..5. There is room for 15 characters; a 16th indexes byte 32 and throws
            // IndexOutOfRangeException.
            byte[] buff = new byte[32];
            // A null text throws here; empty or blank text returns 32 zero bytes.
            string te = text.Trim();
            if (!string.IsNullOrEmpty(te))
            {
                for (int i = 1; i < te.Length + 1; i++)
                {
                    int value = te[i - 1];//获取对应的assii码

                    buff[i * 2] = (byte)(value >> 8);
                    buff[i * 2 + 1] = (byte)value;
                }
            }
            return buff;
        }
        /// <summary>
        /// Byte-->Macro Name
        /// </summary>
        /// <param name="namebyte"></param>
        /// <returns></returns>
        public static string ByteTOWore(byte[] namebyte)
        {
            ArrayList list = new ArrayList();
            string whole = "";
            // Reads the array as big-endian 16-bit code units, undoing Changecode. Any all-zero
            // pair is dropped wherever it appears, and a trailing odd byte is ignored. For
            // example, 00 41 00 00 00 62 gives "Ab".
            for (int i = 0; i < namebyte.Length / 2; i++)
            {
                // Each byte is padded to two hex digits so the pair parses back as one four-digit
                // number, equal to (high << 8) | low.
                string s1 = namebyte[i * 2].ToString("x");
                string s2 = namebyte[i * 2 + 1].ToString("x");
                if (s2.Length == 1)
                {
                    s2 = "0" + s2;
                }
                if (s1.Length == 1)
                {
                    s1 = "0" + s1;
                }
                string sy = s1 + s2;
                if (sy != "0000")
                {
                    list.Add(sy);
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                whole += ((char)int.Parse(list[i].ToString(), System.Globalization.NumberStyles.HexNumber)).ToString();
            }
            return whole;
        }
        //计算长延时事件
        public static byte[] ChangLongDelayTime(int _spantime)
        {
            // Four bytes: 0, then 1 when the time exceeds 127 (else 0), then the time's high and
            // low byte. For example, 1000 gives 00 01 03 E8. Only the low 16 bits survive,
            // matching the 65535 clamp in MacroItemToBuff and CalaDelay.
            byte[] timeVal = new byte[4];

            timeVal[0] = 0x0;
            if (_spantime > 127)
            {
                timeVal[1] = 0x01;
            }

            timeVal[2] = (byte)(_spantime >> 8);

            timeVal[3] = (byte)_spantime;

            return timeVal;
        }

        public static void GetAllMacroNameList ()
        {
            // The list is cleared and seeded with a placeholder entry with ID 0 on the UI thread
            // before the request is sent. Replies arriving later are inserted before it, in ID
            // order, so the placeholder stays last.
            _dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate ()
            {
                Entity.DeviceData.MacroNameList.Clear();
                Entity.Macro m = new Entity.Macro();
                m.MacroID = 0;
                Entity.DeviceData.MacroNameList.Add(m);
            });
            Cmd.GetMacroNameList();
        }

        #endregion
        #region 复位固件相应函数

        /// <summary>
        /// 重置名称列表使用
        /// </summary>
        public static void ResetMacroNameList()
        {
            // Sends the same name-list request as GetAllMacroNameList but leaves MacroNameList as
            // it is.
            Cmd.GetMacroNameList();
        }

        public static bool DeleteMacro(int ID)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[1] = 0x07;
            buf[2] = (byte)ID;
            buf[3] = 0x5A;
            // The only command here that returns the send result; the bool from SendToDevice64 is
            // passed through unchanged.
            return Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }


        /// <summary>
        /// 查询Macro data
        /// </summary>
        public static void GetMacroData(int ID)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[1] = 0x02;
            buf[2] = (byte)ID;
            buf[3] = 0x5A;
            buf[4] = 0x01;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }

        /// <summary>
        /// 全部复位
        /// </summary>
        public static void ResetAll()
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            // Command 0x0F with byte 2 = 0; ResetProfile uses 0x0E with the profile index in byte
            // 2 instead.
            buf[1] = 0X0F;
            buf[2] = 0x00;
            buf[3] = 0x5A;
            buf[4] = 0x00;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }
        /// <summary>
        /// OMS 复位
        /// </summary>
        public static void ResetProfile(int ProfileIndex)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            buf[1] = 0X0E;
            buf[2] = (byte)ProfileIndex;
            buf[3] = 0x5A;
            buf[4] = 0x00;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
        }

        public static void ResetMacroName(int MacroID, string MacroName)
        {
            byte[] buf = new byte[HIDCommonClass.FeatureLength];
            // Two steps: a feature report selects the macro by ID, then after 30 ms an output
            // report carries the new name.
            buf[1] = 0x06;
            buf[2] = (byte)MacroID;
            buf[3] = 0x5A;
            buf[4] = 0x00;
            Entity.DeviceData.MyHID.SendToDevice64(buf, SendType.SetFeature);
            System.Threading.Thread.Sleep(30);
            byte[] namePacket = new byte[HIDCommonClass.OutputLength];
            // Byte 1 is the command alone, with no sequence nibble, unlike the key-page and macro
            // packets.
            namePacket[1] = 0x06;
            byte[] temp = Cmd.Changecode(MacroName);
            // Copies all 32 Changecode bytes to offsets 2..33, so the first character lands at
            // namePacket[4] and the output report must be at least 34 bytes.
            for (int i = 0; i < temp.Length; i++)
            {
                namePacket[i + 2] = temp[i];
            }
            Entity.DeviceData.MyHID.SendToDevice64(namePacket, SendType.WriteFile);
        }
        #endregion
    }
}

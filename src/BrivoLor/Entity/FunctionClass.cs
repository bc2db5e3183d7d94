/*
 * Builds static lookup tables for key function assignments and fills them with display text in one
 * of two languages. IsLanGetName reads the device's default language, appends 47 localized
 * function names to SelectedFunctionName in a fixed order and sets matching UI strings on
 * MainWindow.myCurrentLang. GetFunctionNameList then builds FunctionNameList, which pairs a 3-byte
 * code and an ID with a name picked from SelectedFunctionName by position. It also builds
 * ResetKeyData, a 168-row table of 3-byte codes addressed by position. FindResult compares a given
 * code with one ResetKeyData row. IsLanGetName has to run first, because GetFunctionNameList reads
 * SelectedFunctionName positions up to 46.
 */
namespace BrivoLor.Entity
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds only static state and static methods, so every caller in the process shares the same
    /// three lists. Nothing here clears them, and each call of a filling method appends to whatever
    /// is already there.
    /// </summary>
    public class FunctionClass
    {
        /// <summary>
        /// Function rows in the order they are added, 54 in all. Rows 0 to 51 carry IDs equal to
        /// their position, and the last two carry IDs 254 and 255. Each row's Name is a string
        /// resolved once when the row is built, so changing SelectedFunctionName afterwards does
        /// not rename existing rows.
        /// </summary>
        public static List<KeyFunctionClass> FunctionNameList = new List<KeyFunctionClass>();
        /// <summary>
        /// Reference 3-byte codes addressed purely by position, 0 to 167. FindResult relies on that
        /// index, so inserting, removing or reordering a row changes the meaning of every later
        /// index for all callers.
        /// </summary>
        public static List<KeyFunctionClass> ResetKeyData = new List<KeyFunctionClass>();
        /// <summary>
        /// Localized names filled by IsLanGetName. Other code reaches them by fixed position (for
        /// example index 46 names function ID 0), so the 47 entries must keep the same order in
        /// both language branches. The list stays empty when the language is neither Japanese nor
        /// English.
        /// </summary>
        public static List<string> SelectedFunctionName = new List<string>();

        /// <summary>
        /// Appends 54 function rows and then 168 reset rows. It requires SelectedFunctionName to
        /// hold at least 47 entries. If IsLanGetName has not run or returned early, reading
        /// SelectedFunctionName[46] in the first object initializer throws
        /// ArgumentOutOfRangeException before any row is added. Calling this method twice
        /// duplicates every row: IDs then appear twice in FunctionNameList, while positions 0 to
        /// 167 of ResetKeyData keep their first values.
        /// </summary>
        public static void GetFunctionNameList()
        {
            // ID 0 takes the last name, index 46 ("Disabled" in English, "無効" in Japanese), and a
            // code of three zero bytes. The name index is not derived from the ID or the code;
            // each row picks its own position in SelectedFunctionName.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[3],
                Name = SelectedFunctionName[0x2e],
                ID = 0
            });
            // IDs 1 and 2 take names 2 and 1, so ID 1 with code 4,1,0 is "Left click" and ID 2
            // with code 4,2,0 is "Right click". IDs 3 to 5 then line up with names 3 to 5. For
            // rows whose first byte is 4, the second byte equals the ID from ID 1 through ID 10.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 1, 0 },
                Name = SelectedFunctionName[2],
                ID = 1
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 2, 0 },
                Name = SelectedFunctionName[1],
                ID = 2
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 3, 0 },
                Name = SelectedFunctionName[3],
                ID = 3
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 4, 0 },
                Name = SelectedFunctionName[4],
                ID = 4
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 5, 0 },
                Name = SelectedFunctionName[5],
                ID = 5
            });
            // IDs 6 to 9 skip names 6 to 9 and use names 10 to 13 ("Wheel UP", "Wheel Down" and
            // the two tilt entries in English). Names 6 to 8 are used later by IDs 35 to 37, and
            // name 9 is used only as a menu title.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 6, 0 },
                Name = SelectedFunctionName[10],
                ID = 6
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 7, 0 },
                Name = SelectedFunctionName[11],
                ID = 7
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 8, 0 },
                Name = SelectedFunctionName[12],
                ID = 8
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 9, 0 },
                Name = SelectedFunctionName[13],
                ID = 9
            });
            // The rows with literal names (IDs 10, 16, 21 to 30, 50 and 51) keep the same text
            // whatever language IsLanGetName chose, because they do not read SelectedFunctionName.
            // A language switch leaves these rows unchanged.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 10, 1 },
                Name = "左键N击",
                ID = 10
            });
            // The rows with first byte 5 draw names 33 to 39 out of order. ID 11 with code 5,10,0
            // gets name 37, IDs 12 and 13 get 34 and 35, ID 14 gets 33, and IDs 17 and 18 get 38
            // and 39.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 10, 0 },
                Name = SelectedFunctionName[0x25],
                ID = 11
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 11, 0 },
                Name = SelectedFunctionName[0x22],
                ID = 12
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 12, 0 },
                Name = SelectedFunctionName[0x23],
                ID = 13
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 14, 1 },
                Name = SelectedFunctionName[0x21],
                ID = 14
            });
            // ID 15 takes name 19, which sits among the application names 15 to 20 in
            // SelectedFunctionName but is placed among the first-byte-5 rows here. Its third byte
            // is 1, as on IDs 14, 17 and 18.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 0x12, 1 },
                Name = SelectedFunctionName[0x13],
                ID = 15
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 13, 0 },
                Name = "开始",
                ID = 0x10
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 0x10, 1 },
                Name = SelectedFunctionName[0x26],
                ID = 0x11
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 0x11, 1 },
                Name = SelectedFunctionName[0x27],
                ID = 0x12
            });
            // IDs 19 and 20 share the first two bytes 6 and 9 and differ only in the third (80
            // versus 79), so any comparison of these codes has to look at all three bytes. They
            // take names 40 and 41 ("Back" and "Forward" in English).
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 6, 9, 80 },
                Name = SelectedFunctionName[40],
                ID = 0x13
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 6, 9, 0x4f },
                Name = SelectedFunctionName[0x29],
                ID = 20
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 0x13, 0 },
                Name = "连接",
                ID = 0x15
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 20, 0 },
                Name = "Share Charm",
                ID = 0x16
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 7, 0 },
                Name = "放大",
                ID = 0x17
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 8, 0 },
                Name = "缩小",
                ID = 0x18
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 9, 0 },
                Name = "默认缩放",
                ID = 0x19
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 5, 0 },
                Name = "撤销",
                ID = 0x1a
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 6, 0 },
                Name = "重做",
                ID = 0x1b
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 1, 0 },
                Name = "复制",
                ID = 0x1c
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 2, 0 },
                Name = "粘贴",
                ID = 0x1d
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 5, 3, 0 },
                Name = "剪切",
                ID = 30
            });
            // Rows with first byte 1 (IDs 31 to 37) take names 22 to 25 and then 6 to 8. Here the
            // second byte runs downward: ID 31 has code 1,4,0 and ID 34 has code 1,1,0. The three
            // volume rows use second bytes 6, 7 and 5.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 4, 0 },
                Name = SelectedFunctionName[0x16],
                ID = 0x1f
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 3, 0 },
                Name = SelectedFunctionName[0x17],
                ID = 0x20
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 2, 0 },
                Name = SelectedFunctionName[0x18],
                ID = 0x21
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 1, 0 },
                Name = SelectedFunctionName[0x19],
                ID = 0x22
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 6, 0 },
                Name = SelectedFunctionName[6],
                ID = 0x23
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 7, 0 },
                Name = SelectedFunctionName[7],
                ID = 0x24
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 1, 5, 0 },
                Name = SelectedFunctionName[8],
                ID = 0x25
            });
            // Rows with first byte 2 (IDs 38 to 43) take names 15, 16, 17, 20, 18 and 36. Their
            // second bytes, 1, 3, 4, 2, 6 and 12, are not in ID order.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 1, 0 },
                Name = SelectedFunctionName[15],
                ID = 0x26
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 3, 0 },
                Name = SelectedFunctionName[0x10],
                ID = 0x27
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 4, 0 },
                Name = SelectedFunctionName[0x11],
                ID = 40
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 2, 0 },
                Name = SelectedFunctionName[20],
                ID = 0x29
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 6, 0 },
                Name = SelectedFunctionName[0x12],
                ID = 0x2a
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 2, 12, 0 },
                Name = SelectedFunctionName[0x24],
                ID = 0x2b
            });
            // Rows with first byte 8 (IDs 44 to 49) take names 26 to 31 ("Profile change" and
            // "Profile 1" to "Profile 5" in English). Their second bytes are 1 and then 4 to 8,
            // skipping 2 and 3.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 1, 0 },
                Name = SelectedFunctionName[0x1a],
                ID = 0x2c
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 4, 0 },
                Name = SelectedFunctionName[0x1b],
                ID = 0x2d
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 5, 0 },
                Name = SelectedFunctionName[0x1c],
                ID = 0x2e
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 6, 0 },
                Name = SelectedFunctionName[0x1d],
                ID = 0x2f
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 7, 0 },
                Name = SelectedFunctionName[30],
                ID = 0x30
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 8, 0 },
                Name = SelectedFunctionName[0x1f],
                ID = 0x31
            });
            // ID 50 shares its first two bytes, 4 and 10, with ID 10 and differs only in the third
            // byte (2 versus 1).
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 4, 10, 2 },
                Name = "双击",
                ID = 50
            });
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 6, 8, 7 },
                Name = "显示桌面",
                ID = 0x33
            });
            // After ID 51 the IDs jump to 254 and 255, so for these two rows the ID no longer
            // equals the list position (52 and 53). Looking a row up by using its ID as a list
            // index works only for IDs 0 to 51. ID 254 takes name 42 and code 6,0,0.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 6, 0, 0 },
                Name = SelectedFunctionName[0x2a],
                ID = 0xfe
            });
            // ID 255 takes name 43 but repeats the code 8,8,0 of ID 49. A search of
            // FunctionNameList by code alone therefore reaches ID 49 first; only the ID tells
            // these two rows apart.
            FunctionNameList.Add(new KeyFunctionClass { 
                data = new byte[] { 8, 8, 0 },
                Name = SelectedFunctionName[0x2b],
                ID = 0xff
            });
            // ResetKeyData position 0. Every row is 3 bytes: either the first byte is 0, 3 or 4,
            // or all three bytes are zero. Rows carry no ID or Name, so position is the only key.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x8b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x29, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x1d, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 4, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 20, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 30, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x35, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x8a, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 100, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x1b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x16, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x1a, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x1f, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x39, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x3a, 0 } });
            // Positions 16 to 18, like every later new byte[3] row, hold three zero bytes, the
            // same code FunctionNameList gives ID 0. For example, FindResult(new byte[3], 16)
            // returns false.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            // Rows with first byte 3 sit at positions 19, 22, 110, 112, 113, 122, 127 and 139.
            // Their second bytes are 32, 2, 8, 64, 4, 16, 1 and 128, each a single bit, and
            // together they cover all eight bits of a byte once.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 0x20, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 2, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x45, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x44, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 40, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x31, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x89, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x43, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2a, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x42, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4f, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x62, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x54, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 90, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x60, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x5d, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x49, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x87, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x3f, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x36, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 14, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 12, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x25, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x30, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2e, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x65, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x37, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 15, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x12, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x26, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x40, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x41, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 80, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x52, 0 } });
            // Position 58 holds 0,72,0, and position 124 holds the same code again, so FindResult
            // gives the same answer at both positions for that key.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x48, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x58, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x57, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4d, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x85, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4a, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x56, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x63, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x55, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x5b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x61, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4e, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x5e, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x11, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 11, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x10, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 13, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x18, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x24, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x1c, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x23, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 5, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 10, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x19, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 9, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x15, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x21, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x17, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x22, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x88, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x3d, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 6, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 7, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 8, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x20, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 60, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x3b, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x51, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2c, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x53, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x59, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x5f, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x5c, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x4c, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 8, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 0x40, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 4, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x47, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 70, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x92, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 0x10, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x48, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x3e, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 1, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x38, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x34, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 50, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x33, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x13, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x27, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2f, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x2d, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 3, 0x80, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x90, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 0, 0x91, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            // Positions 144 to 150 hold the codes 4,1,0 through 4,7,0, the same bytes as
            // FunctionNameList IDs 1 to 7. For example, FindResult(new byte[] { 4, 1, 0 }, 144)
            // returns false, while the same key at position 145 returns true.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 1, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 2, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 3, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 4, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 5, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 6, 0 } });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[] { 4, 7, 0 } });
            // Positions 151 to 167 are 17 zero-code rows that close the table at 168 entries. Any
            // index from 168 up throws ArgumentOutOfRangeException in FindResult.
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
            ResetKeyData.Add(new KeyFunctionClass { data = new byte[3] });
        }

        /// <summary>
        /// Chooses the display language from DeviceData.DefaultLan and fills SelectedFunctionName
        /// and strings on MainWindow.myCurrentLang. Only the exact values "Japanese" and "English"
        /// are handled; any other value, including null, returns without adding names or touching
        /// myCurrentLang. The list is not cleared first, so a second call appends another 47 names
        /// after the first set, and positions 0 to 46 keep the strings from the first call.
        /// </summary>
        public static void IsLanGetName()
        {
            // The string comparisons below are case-sensitive ordinal equality, so "english" or "
            // English" falls through to the early return.
            string defaultLan = ObbeRex.Entity.DeviceData.DefaultLan;
            if (defaultLan != "Japanese")
            {
                if (defaultLan != "English")
                {
                    // Returning here leaves SelectedFunctionName empty, so a later
                    // GetFunctionNameList call throws at its first name lookup.
                    return;
                }
                // The 47 names from here to "Disabled" must keep this order and count.
                // GetFunctionNameList reads positions up to 46, and the menu titles below read
                // positions 0, 9, 14, 21, 26, 32, 44 and 45. Adding a name anywhere but the end
                // shifts every later position for both consumers.
                SelectedFunctionName.Add("Mouse");
                SelectedFunctionName.Add("Right click");
                SelectedFunctionName.Add("Left click");
                SelectedFunctionName.Add("Wheel click");
                SelectedFunctionName.Add("Button 4 (Back)");
                SelectedFunctionName.Add("Button 5 (Forward)");
                SelectedFunctionName.Add("Volume +");
                SelectedFunctionName.Add("Volume -");
                SelectedFunctionName.Add("Volume mute");
                SelectedFunctionName.Add("Wheel");
                SelectedFunctionName.Add("Wheel UP");
                SelectedFunctionName.Add("Wheel Down");
                SelectedFunctionName.Add("Tilt left (left scroll)");
                SelectedFunctionName.Add("Tilt right (right scroll)");
                SelectedFunctionName.Add("Other settings");
                SelectedFunctionName.Add("Media Player");
                SelectedFunctionName.Add("Open Calculator");
                SelectedFunctionName.Add("Open My Computer");
                SelectedFunctionName.Add("Open web browser");
                SelectedFunctionName.Add("Action center");
                SelectedFunctionName.Add("Open Email");
                SelectedFunctionName.Add("Music");
                SelectedFunctionName.Add("Play/Pause");
                SelectedFunctionName.Add("Stop");
                SelectedFunctionName.Add("Previous Track");
                SelectedFunctionName.Add("Next Track");
                SelectedFunctionName.Add("Profile change");
                SelectedFunctionName.Add("Profile 1");
                SelectedFunctionName.Add("Profile 2");
                SelectedFunctionName.Add("Profile 3");
                SelectedFunctionName.Add("Profile 4");
                SelectedFunctionName.Add("Profile 5");
                SelectedFunctionName.Add("Keyboard");
                SelectedFunctionName.Add("Run");
                SelectedFunctionName.Add("Zoom in");
                SelectedFunctionName.Add("Zoom out");
                SelectedFunctionName.Add("Launch App");
                SelectedFunctionName.Add("Close window");
                SelectedFunctionName.Add("Open screen");
                SelectedFunctionName.Add("Close screen");
                SelectedFunctionName.Add("Back");
                SelectedFunctionName.Add("Forward");
                SelectedFunctionName.Add("Select key");
                SelectedFunctionName.Add("Macro selection");
                SelectedFunctionName.Add("Volume");
                SelectedFunctionName.Add("Macro");
                SelectedFunctionName.Add("Disabled");
                // The English branch sets more myCurrentLang strings than the Japanese branch,
                // including screen, dialog and menu texts. The '#' and '%' characters inside some
                // strings are stored as literal text here.
                MainWindow.myCurrentLang.absPoint = "Cursor absolute coordinate movement：";
                MainWindow.myCurrentLang.relativePoint = "Cursor relative coordinate movement：";
                MainWindow.myCurrentLang.KeySetting = "Key settings";
                MainWindow.myCurrentLang.OtherSettings = "Other settings";
                MainWindow.myCurrentLang.SelectionKey = "Selection key";
                MainWindow.myCurrentLang.AssignmentFunction = "Assignment function";
                MainWindow.myCurrentLang.Macroeditor = "Macro editor";
                MainWindow.myCurrentLang.MainManagement = "Main unit memory management";
                MainWindow.myCurrentLang.Others = "Others";
                MainWindow.myCurrentLang.btnOpenMouse = "Open Mouse properties";
                MainWindow.myCurrentLang.btnHelp = "Manual";
                MainWindow.myCurrentLang.Ver = "Software Ver:#，Firmware：%";
                MainWindow.myCurrentLang.Management = "Management";
                MainWindow.myCurrentLang.ExportFile = "Export File";
                MainWindow.myCurrentLang.ReadFile = "Read File";
                MainWindow.myCurrentLang.Reset = "Reset";
                MainWindow.myCurrentLang.MenubtnDisable = "Disabled";
                MainWindow.myCurrentLang.MenubtnReset = "Reset";
                MainWindow.myCurrentLang.MenubtnCancel = "Cancel";
                MainWindow.myCurrentLang.MenubtnLogin = "Restore";
                MainWindow.myCurrentLang.RsTitle = "Reset all settings";
                MainWindow.myCurrentLang.RslabShow = "Reset all setting to initial state. Are you sure?";
                MainWindow.myCurrentLang.PrTitle = "Read settings from file";
                MainWindow.myCurrentLang.PrlabShow = "Overwrite settings. Are you sure?";
                MainWindow.myCurrentLang.LeftlabShow = "Assign one or more left click functions of the mouse.";
                MainWindow.myCurrentLang.MacroSetsScreen = "Macro setting screen";
                MainWindow.myCurrentLang.EditMacro = "Edit macro";
                MainWindow.myCurrentLang.SaveMacro = "Macros saved in keyboard";
                MainWindow.myCurrentLang.RecordingSet = "Recording settings";
                MainWindow.myCurrentLang.StartMacro = "Recording";
                MainWindow.myCurrentLang.ClearEditor = "Clear editor";
                MainWindow.myCurrentLang.SetHotkey = "Set hotkey";
                MainWindow.myCurrentLang.ReadFromFile = "Read from file";
                MainWindow.myCurrentLang.SaveToFile = "Save to file";
                MainWindow.myCurrentLang.DeleteMacro = "Delete";
                MainWindow.myCurrentLang.MacroDelay = "Also record waits between functions";
                MainWindow.myCurrentLang.MacroPoint = "Record clicked positions";
                MainWindow.myCurrentLang.MacroMovePoint = "Record mouse cursor track";
                MainWindow.myCurrentLang.PrecisionPriority = "Precision priority";
                MainWindow.myCurrentLang.FileSizePriority = "File size priority";
                MainWindow.myCurrentLang.OperationType = "Operation type";
                // The byte counts 256 and 15360 are fixed text inside these strings; nothing in
                // this method computes them.
                MainWindow.myCurrentLang.CurrentMacroCmdByte = "Remaining for a macro: 256 Bytes";
                MainWindow.myCurrentLang.CurrentMacroCmdByteStr = "Remaining for a macro: # Bytes";
                MainWindow.myCurrentLang.CurrentMacroTotalByte = "Total memory remaining: 15360 Bytes";
                MainWindow.myCurrentLang.CurrentMacroTotalByteStr = "Total memory remaining: ";
                MainWindow.myCurrentLang.btnMacroMode = "Operation type";
                MainWindow.myCurrentLang.MacroNoramelModel = "One time mode";
                MainWindow.myCurrentLang.MacroDownModel = "Loop mode";
                MainWindow.myCurrentLang.MacroForModel = "Firekey mode";
                MainWindow.myCurrentLang.StartRecording = "Press # to stop recording.";
                MainWindow.myCurrentLang.StopRecording = "Press # to start recording.";
                MainWindow.myCurrentLang.SetHot = "Please press the set button";
                MainWindow.myCurrentLang.Wait = "Wait：";
                MainWindow.myCurrentLang.Keyboard = "Keyboard：";
                MainWindow.myCurrentLang.Push = "Push";
                MainWindow.myCurrentLang.Release = "Release (lift)";
                MainWindow.myCurrentLang.MouseButton = "Mouse button：";
                MainWindow.myCurrentLang.WheelUp = "Wheel： Wheel Up";
                MainWindow.myCurrentLang.WheelDown = "Wheel： Wheel Down";
                MainWindow.myCurrentLang.delShow = "Overwrite '#' settings. Are you sure?";
                MainWindow.myCurrentLang.Entermacroname = "Enter macro name";
                MainWindow.myCurrentLang.SaveMacroTitle = "Save macro";
                MainWindow.myCurrentLang.SaveMacroShow = "Save macro to '#' ?";
                MainWindow.myCurrentLang.Relative = "Relative coordinates";
                MainWindow.myCurrentLang.Absolute = "Absolute coordinates";
                MainWindow.myCurrentLang.WaitAction = "Waitting for keyboard or mouse event";
                MainWindow.myCurrentLang.DoubleInputMacro = "That '#' is already registered. Use a different name.";
                MainWindow.myCurrentLang.OpenSettings = "Settings";
                MainWindow.myCurrentLang.Quit = "Quit";
                MainWindow.myCurrentLang.ButtonSetting = "Button setting screen";
                MainWindow.myCurrentLang.MacroRegistration = "Register macro";
                MainWindow.myCurrentLang.SoftKeyboard = "Software keyboard";
                MainWindow.myCurrentLang.NotDevice = "Device not found !";
                MainWindow.myCurrentLang.HotKeyNot = "Unable to set this key as a hotkey";
                // These menu titles copy names from SelectedFunctionName, so they must come after
                // the Adds above. Index 0 is "Mouse", 9 "Wheel", 44 "Volume", 14 "Other settings",
                // 26 "Profile change", 21 "Music", 32 "Keyboard" and 45 "Macro". Each title holds
                // the string present at call time, not a link back into the list.
                MainWindow.myCurrentLang.MenuTitleMouse = SelectedFunctionName[0];
                MainWindow.myCurrentLang.MenuTitleWheel = SelectedFunctionName[9];
                MainWindow.myCurrentLang.MenuTitleVolume = SelectedFunctionName[0x2c];
                MainWindow.myCurrentLang.MenuTitleOther = SelectedFunctionName[14];
                MainWindow.myCurrentLang.MenuTitleProfile = SelectedFunctionName[0x1a];
                MainWindow.myCurrentLang.MenuTitleMusic = SelectedFunctionName[0x15];
                MainWindow.myCurrentLang.MenuTitleKeyboard = SelectedFunctionName[0x20];
                MainWindow.myCurrentLang.MenuTitleMacro = SelectedFunctionName[0x2d];
            }
            else
            {
                // Japanese names at the same 47 positions as the English list, so the indices used
                // by GetFunctionNameList resolve to the matching function in either language.
                // Position 46 here is "無効", matching "Disabled".
                SelectedFunctionName.Add("マウス");
                SelectedFunctionName.Add("右クリック");
                SelectedFunctionName.Add("左クリック");
                SelectedFunctionName.Add("ホイールクリック");
                SelectedFunctionName.Add("ボタン4（戻る）");
                SelectedFunctionName.Add("ボタン5（進む）");
                SelectedFunctionName.Add("音量上げる");
                SelectedFunctionName.Add("音量下げる");
                SelectedFunctionName.Add("音量ミュート");
                SelectedFunctionName.Add("ホイール");
                SelectedFunctionName.Add("ホイールUP");
                SelectedFunctionName.Add("ホイールDOWN");
                SelectedFunctionName.Add("チルト左（左スクロール）");
                SelectedFunctionName.Add("チルト右（右スクロール）");
                SelectedFunctionName.Add("その他設定");
                SelectedFunctionName.Add("メディアプレーやを開く");
                SelectedFunctionName.Add("電卓を開く");
                SelectedFunctionName.Add("マイコンピュータを開く");
                SelectedFunctionName.Add("Webプラウザを開く");
                SelectedFunctionName.Add("アクションセンター");
                SelectedFunctionName.Add("メールを開く");
                SelectedFunctionName.Add("音楽");
                SelectedFunctionName.Add("再生・一時停止");
                SelectedFunctionName.Add("停止");
                SelectedFunctionName.Add("前のトラック");
                SelectedFunctionName.Add("次のトラック");
                SelectedFunctionName.Add("プロファイル変更");
                SelectedFunctionName.Add("プロファイル１");
                SelectedFunctionName.Add("プロファイル２");
                SelectedFunctionName.Add("プロファイル３");
                SelectedFunctionName.Add("プロファイル４");
                SelectedFunctionName.Add("プロファイル５");
                SelectedFunctionName.Add("キーボード");
                SelectedFunctionName.Add("ファイル名を指定して実行");
                SelectedFunctionName.Add("拡大");
                SelectedFunctionName.Add("縮小");
                SelectedFunctionName.Add("アプリを開く");
                SelectedFunctionName.Add("ウィンドウを閉じる");
                SelectedFunctionName.Add("画面を開く");
                SelectedFunctionName.Add("画面を閉じる");
                SelectedFunctionName.Add("前の画面へ戻る");
                SelectedFunctionName.Add("次の画面へ進む");
                SelectedFunctionName.Add("登録するキー選択");
                SelectedFunctionName.Add("登録するマクロ選択");
                SelectedFunctionName.Add("音量");
                SelectedFunctionName.Add("マクロ");
                SelectedFunctionName.Add("無効");
                // The Japanese branch sets only these 26 fields. Every other myCurrentLang field,
                // such as KeySetting, RsTitle or the MenuTitle entries, keeps whatever value it
                // held before this call.
                MainWindow.myCurrentLang.MacroNoramelModel = "1回だけ実行する";
                MainWindow.myCurrentLang.MacroDownModel = "もう一度キーを押すまで実行し続ける";
                MainWindow.myCurrentLang.MacroForModel = "キーを押している間実行し続ける";
                MainWindow.myCurrentLang.CurrentMacroCmdByte = "1マクロの残量: 256 Bytes";
                MainWindow.myCurrentLang.CurrentMacroCmdByteStr = "1マクロの残量: # Bytes";
                MainWindow.myCurrentLang.CurrentMacroTotalByte = "全体メモリ残量: 15360 Bytes";
                MainWindow.myCurrentLang.CurrentMacroTotalByteStr = "全体メモリ残量: ";
                MainWindow.myCurrentLang.StartRecording = "# を押すとレコーディングをストップします。";
                MainWindow.myCurrentLang.StopRecording = "# を押すとレコーディングをスタートします。";
                MainWindow.myCurrentLang.SetHot = "ホットキーに設定したいキーを押してください。";
                MainWindow.myCurrentLang.Wait = "ウェイト：";
                MainWindow.myCurrentLang.Keyboard = "キーボード：";
                MainWindow.myCurrentLang.Push = "押す";
                MainWindow.myCurrentLang.Release = "離す（持ち上げる）";
                MainWindow.myCurrentLang.MouseButton = "マウスボタン：";
                MainWindow.myCurrentLang.WheelUp = "ホイール：ホイールUP";
                MainWindow.myCurrentLang.WheelDown = "ホイール：ホイールDOWN";
                MainWindow.myCurrentLang.absPoint = "カーソル絶対座標移動：";
                MainWindow.myCurrentLang.relativePoint = "カーソル相対座標移動：";
                MainWindow.myCurrentLang.Ver = "ソフトウェアVer：#，ファームウェアVer：%";
                MainWindow.myCurrentLang.DoubleInputMacro = "'#' はすでに登録されています。別の名前に変更してください";
                MainWindow.myCurrentLang.OpenSettings = "設定画面を開く";
                MainWindow.myCurrentLang.Quit = "終了";
                MainWindow.myCurrentLang.NotDevice = "デバイスが接続されていません！";
                MainWindow.myCurrentLang.MenubtnDisable = "無効";
                MainWindow.myCurrentLang.HotKeyNot = "このキーはホットキーに設定できません";
            }
        }

        /// <summary>
        /// Reports whether key differs from the ResetKeyData row at the given position: false when
        /// they match, true otherwise. index must be 0 to 167 once GetFunctionNameList has run.
        /// Before that the list is empty, and any index throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool FindResult(byte[] key, int index)
        {
            // SequenceEqual compares the two sequences element by element in order and requires
            // equal length. A 2-byte or 4-byte key therefore never matches a 3-byte row and yields
            // true, and a null key throws ArgumentNullException.
            if (ResetKeyData[index].data.SequenceEqual<byte>(key))
            {
                return false;
            }
            return true;
        }
    }
}

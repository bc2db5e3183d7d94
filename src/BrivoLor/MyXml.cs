using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using Microsoft.Win32;
using ObbeRex.Entity;
using BrivoLor.Help;

namespace BrivoLor
{
    /// <summary>
    /// The program's language, data folder and key-name table.
    /// </summary>
    public class MyXml
    {
        /// <summary>
        /// The key-name file beside the program: one row with a column "CODE_" + the two hex digits
        /// of each virtual-key code.
        /// </summary>
        public const string KeyNameFile = "KeyName.xml";

        /// <summary>
        /// The database in the data folder.
        /// </summary>
        public const string DataBaseFile = "Setting.db";

        /// <summary>
        /// The macro-recording hotkey until the user sets another: F12.
        /// </summary>
        public const int DefaultHotKey = 0x7B;

        /// <summary>
        /// Reads HKCU\Software\SoftwareName, value Language. Only "English" switches from the
        /// default Japanese; the font follows the language.
        /// </summary>
        public void GetRegistryLan()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + DeviceData.SoftwareName))
            {
                if (key != null && Convert.ToString(key.GetValue("Language")) == "English")
                {
                    DeviceData.DefaultLan = "English";
                }
            }
            MainWindow.myCurrentLang.FontFamilyStyle = DeviceData.DefaultLan == "English" ? "Segoe UI" : "Meiryo UI";
        }

        /// <summary>
        /// Creates the data folder under the user's application data and its database, with the
        /// default hotkey, when they are missing, and points SQLManage at the database.
        /// </summary>
        public void InitFileDir()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), DeviceData.SoftwareName);
            Directory.CreateDirectory(dir);
            SQLManage.SqlPath = Path.Combine(dir, DataBaseFile);
            SQLManage.ParamSaveData("create table if not exists HotKeySetting(Keybutton integer)", null);
            SQLManage.ParamSaveData("create table if not exists App(profileindex text, path text, exefilename text, keycode text)", null);
            if (SQLManage.QueryTable("select * from HotKeySetting").Rows.Count == 0)
            {
                SQLManage.ParamSaveData("insert into HotKeySetting(Keybutton) values(@Keybutton)", new SQLiteParameter[]
                {
                    new SQLiteParameter("@Keybutton", DbType.Int32) { Value = DefaultHotKey },
                });
            }
        }

        /// <summary>
        /// Loads the key-name file beside the program into table.
        /// </summary>
        public void ConvertXMLToDataSet(ref DataTable table)
        {
            DataSet set = new DataSet();
            set.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, KeyNameFile));
            table = set.Tables[0];
        }
    }
}

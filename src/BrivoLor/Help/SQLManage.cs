/*
 * Persists hotkey and application-launch settings in a SQLite file, and saves and loads keyboard
 * profiles and single macros as XML files. Every database call builds a fresh connection from the
 * shared static SqlPath, so SqlPath must be set before any query or save runs. Reads go through
 * QueryTable, which fills a DataTable. Writes go through ParamSaveData, which reports success only
 * when a row changed. CreateConfigXML and ReadDataBase are a matching writer and reader for the
 * profile layout, and OutputMacro and InputMacro are the matching pair for one macro and its layer
 * items.
 */
using ObbeRex.Entity;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Controls;
using System.Xml;

namespace BrivoLor.Help
{
    /// <summary>
    /// All members are static and share SqlPath; there is no instance state.
    /// </summary>
    public class SQLManage
    {
        /// <summary>
        /// Full path of the SQLite database file, used as the DataSource of every connection; it
        /// stays null until the caller assigns it.
        /// </summary>
        public static string SqlPath = null;

        public static bool HotKeySetting(byte key)
        {
            SQLiteParameter[] parameters =
               {
                    new SQLiteParameter("@Keybutton", DbType.String) { Value = key },
               };
            // The update has no WHERE clause, so Keybutton is overwritten in every row of
            // HotKeySetting. It returns false when the table holds no row, because ParamSaveData
            // needs at least one affected row.
            return ParamSaveData(@"update HotKeySetting set Keybutton=@Keybutton", parameters);
        }

        /// <summary>
        /// 添加App启动路径
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="profileindex"></param>
        /// <param name="KeyCode"></param>
        /// <returns></returns>
        public static bool UpdateAppPath(string path, string name, string profileindex, int KeyCode)
        {
            // Acts as an upsert keyed on profileindex plus keycode: this lookup decides between
            // updating the existing row and inserting a new one. KeyCode is stored as its decimal
            // text, e.g. 65 becomes "65", so FindExe must be given the same text form.
            if (QueryTable("select * from App where profileindex=@profileindex and keycode=@keycode", new SQLiteParameter[]
                {
                    new SQLiteParameter("@profileindex", DbType.String) { Value = profileindex },
                    new SQLiteParameter("@keycode", DbType.String) { Value = KeyCode.ToString() },
                }).Rows.Count > 0)
            {
                return ParamSaveData(@"update App set path=@path,exefilename=@exefilename where profileindex=@profileindex and keycode=@keycode", new SQLiteParameter[]
                {
                    new SQLiteParameter("@path", DbType.String) { Value = path },
                    new SQLiteParameter("@exefilename", DbType.String) { Value = name },
                    new SQLiteParameter("@profileindex", DbType.String) { Value = profileindex },
                    new SQLiteParameter("@keycode", DbType.String) { Value = KeyCode.ToString() },
                });
            }
            else
            {
                // The insert lists no column names, so the values must follow the table's column
                // order: profileindex, path, exefilename, keycode.
                return ParamSaveData("insert into App values(@profileindex,@path,@exefilename,@keycode)", new SQLiteParameter[]
                {
                    new SQLiteParameter("@profileindex", DbType.String) { Value = profileindex },
                    new SQLiteParameter("@path", DbType.String) { Value = path },
                    new SQLiteParameter("@exefilename", DbType.String) { Value = name },
                    new SQLiteParameter("@keycode", DbType.String) { Value = KeyCode.ToString() },
                });
            }
        }

        /// <summary>
        /// 根据指定Profile 及KeyCode查找exe全路径
        /// </summary>
        /// <param name="profileindex"></param>
        /// <param name="KeyCode"></param>
        /// <returns></returns>
        public static string FindExe(string profileindex, string KeyCode)
        {
            // Returns the first matching row's Path, or an empty string when no row matches, so
            // callers test for empty rather than null.
            string Exepath = string.Empty;
            DataTable tmpDT = QueryTable("select Path from App where profileindex=@profileindex and keycode=@keycode", new SQLiteParameter[]
                {
                    new SQLiteParameter("@profileindex", DbType.String) { Value = profileindex },
                    new SQLiteParameter("@keycode", DbType.String) { Value = KeyCode },
                });
            if (tmpDT.Rows.Count > 0)
            {
                Exepath = tmpDT.Rows[0][0].ToString();
            }
            return Exepath;
        }

        /// <summary>
        /// 获取全局热键配置
        /// </summary>
        /// <returns></returns>
        public static int GetHotKey()
        {
            DataTable tmpDT = QueryTable("select  * from HotKeySetting");
            // Expects at least one row in HotKeySetting and reads its first column; with an empty
            // table Rows[0] throws. The value passes through Convert.ToByte, so it must lie within
            // 0 to 255 before being widened to int.
            return Convert.ToByte(tmpDT.Rows[0][0]);
        }

        #region 基础方法︱可扩展至其他数据库，Sql2000 SQLite Oracle等

        /// <summary>
        /// 根据sql语句查询
        /// </summary>
        /// <param name="sql">sql语句</param>
        public static DataTable QueryTable(string sql)
        {
            // Runs a query with no parameters by passing null, which the overload below treats as
            // nothing to add.
            return QueryTable(sql, null);
        }

        /// <summary>
        /// 根据带参数化sql语句查询
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <param name="parameters">参数</param>
        private static DataTable QueryTable(string sql, SQLiteParameter[] parameters)
        {
            // Each call opens its own connection to SqlPath and closes it when done, so no
            // connection is shared between calls.
            var instance = new DataTable();
            var cb = new SQLiteConnectionStringBuilder();
            cb.DataSource = SqlPath;
            using (var cnn = new SQLiteConnection(cb.ConnectionString))
            {
                cnn.Open();

                // The transaction is disposed without a commit, so this path keeps no change the
                // statement makes.
                using (var tr = cnn.BeginTransaction())
                {
                    using (SQLiteCommand command = new SQLiteCommand(sql, cnn))
                    {
                        if (parameters != null) command.Parameters.AddRange(parameters);
                        SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                        // Fill adds the result columns and rows to the DataTable; a query matching
                        // nothing yields zero rows, which callers check through Rows.Count.
                        // Nothing is caught here, so connection or SQL errors reach the caller.
                        adapter.Fill(instance);
                    }
                }

            }
            return instance;
        }

        /// <summary>
        /// 带参数化保存信息
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static bool ParamSaveData(string sql, SQLiteParameter[] parameters)
        {
            // Stays -1 if opening or executing throws, so any failure reads as false.
            int exec = -1;
            // Exceptions are swallowed here; callers learn of a failure only through the false
            // result.
            try
            {
                var cb = new SQLiteConnectionStringBuilder();
                cb.DataSource = SqlPath;
                using (var cnn = new SQLiteConnection(cb.ConnectionString))
                {
                    cnn.Open();
                    using (SQLiteCommand command = new SQLiteCommand(sql, cnn))
                    {
                        if (parameters != null) command.Parameters.AddRange(parameters);
                        // ExecuteNonQuery returns the number of rows affected; an UPDATE whose
                        // WHERE matches nothing returns 0, which is reported as false just like an
                        // error.
                        exec = command.ExecuteNonQuery();
                    }
                    cnn.Close();
                }
            }
            catch (Exception)
            {
            }
            if (exec > 0) return true;
            return false;
        }
        #endregion

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="FileDir"></param>
        /// <returns></returns>
        public static bool isExistXMLFile(string FileDir)
        {
            // Tests only that a file exists at the path; it does not check that the file holds
            // XML.
            if (File.Exists(FileDir))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 键值&宏列表
        /// MacroName-MacroID-MacroSize-MacroProfileIndex-MacroDataList
        /// </summary>
        /// <param name="ConfigFileDir"></param>
        /// <param name="P"></param>
        /// <returns></returns>
        public static bool CreateConfigXML(string ConfigFileDir, Profile P)
        {
            XmlDocument xmlDoc = new XmlDocument();//新建xml文档  
            // Creates or truncates the target file up front; Save at the end writes the complete
            // document over it.
            File.Create(ConfigFileDir).Close();//创建一个文件  
            //XML声明//这一行代码生成<?xml version="1.0" encoding="utf-8"  ?>  

            XmlNode xmlRoot;
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", ""));

            //根节点  
            xmlRoot = xmlDoc.CreateNode(XmlNodeType.Element, "ConfigFile", "");

            // Output layout is a ConfigFile root holding KeyBtnList, whose KeyButtonEntity
            // children carry Index and KeyData, and MacroList, whose MacroEntity children carry
            // the macro fields; ReadDataBase expects these names.
            XmlElement keyBtnList = xmlDoc.CreateElement("KeyBtnList");
            XmlElement macroList = xmlDoc.CreateElement("MacroList");

            // The keyboard type is kept as an attribute; ReadDataBase maps the text "KG863U" back
            // to that type and anything else to KG863W.
            keyBtnList.SetAttribute("KeyTyper", P.KBType.ToString());
            foreach (KeyButtonEntity items in P.KeyBtnList)
            {
                //创建节点
                XmlElement node1 = xmlDoc.CreateElement("KeyButtonEntity");
                XmlElement index = xmlDoc.CreateElement("Index");
                XmlElement data1 = xmlDoc.CreateElement("KeyData");

                index.InnerText = items.Index.ToString();
                // Only the first three KeyData bytes are written, as decimal text joined by
                // commas, e.g. {4,0,1} becomes "4,0,1"; ReadDataBase splits this back into three
                // bytes.
                data1.InnerText = items.KeyData[0] + "," + items.KeyData[1] + "," + items.KeyData[2];

                node1.AppendChild(index);
                node1.AppendChild(data1);

                keyBtnList.AppendChild(node1);
            }


            foreach (Macro items in P.MacroNameList)
            {
                //创建节点
                XmlElement node1 = xmlDoc.CreateElement("MacroEntity");
                XmlElement macroname = xmlDoc.CreateElement("MacroName");
                XmlElement macroid = xmlDoc.CreateElement("MacroID");
                XmlElement macrosize = xmlDoc.CreateElement("MacroSize");
                XmlElement macroprofileindex = xmlDoc.CreateElement("MacroProfileIndex");
                XmlElement macrodatalist = xmlDoc.CreateElement("MacroDataList");
                XmlElement macrotype = xmlDoc.CreateElement("MacroType");

                macroname.InnerText = items.MacroName;
                macroid.InnerText = items.MacroID.ToString();
                macrosize.InnerText = items.MacroSize;
                macroprofileindex.InnerText = items.MacroProfileIndex.ToString();
                macrotype.InnerText = items.MacroType.ToString();
                string macrodata = string.Empty;
                // Writes every MacroTemp entry except the last two, comma separated. With 5
                // entries a..e the loop runs for i from 0 to 2 and yields "a,b,c"; with 2 or fewer
                // entries the loop does not run and the text is empty.
                for (int i = 0; i < items.MacroItemData.MacroTemp.Count - 2; i++)
                {
                    // A comma follows an entry only when another written entry comes after it, so
                    // there is no trailing comma.
                    if (i + 1 < items.MacroItemData.MacroTemp.Count - 2)
                    {
                        macrodata += items.MacroItemData.MacroTemp[i] + ",";
                    }
                    else
                    {
                        macrodata += items.MacroItemData.MacroTemp[i];
                    }

                }
                macrodatalist.InnerText = macrodata;

                // Child order does not matter to ReadDataBase, which looks each field up by name.
                node1.AppendChild(macroname);
                node1.AppendChild(macroid);
                node1.AppendChild(macrosize);
                node1.AppendChild(macroprofileindex);
                node1.AppendChild(macrotype);
                node1.AppendChild(macrodatalist);
                macroList.AppendChild(node1);
            }

            //添加
            xmlRoot.AppendChild(keyBtnList);
            xmlRoot.AppendChild(macroList);
            //添加根目录
            xmlDoc.AppendChild(xmlRoot);
            //保存
            xmlDoc.Save(ConfigFileDir);
            // Always returns true when it finishes; an I/O or XML failure is thrown to the caller
            // instead.
            return true;
        }

        /// <summary>
        /// Rebuilds a Profile from a file written by CreateConfigXML. Nothing is caught, so a
        /// missing file, bad XML, a missing child element or a number outside its type's range
        /// throws to the caller.
        /// </summary>
        public static Profile ReadDataBase(string DataBaseFileDir)
        {
            #region
            Profile P = new Profile();
            List<KeyButtonEntity> kblist = new List<KeyButtonEntity>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(DataBaseFileDir);

            // The // paths match these lists at any depth, so every list of each kind is processed
            // in document order.
            XmlNodeList macroLists = xmlDoc.SelectNodes("//MacroList");
            XmlNodeList keyBtnLists = xmlDoc.SelectNodes("//KeyBtnList");

            //键值列表解析
            if (keyBtnLists != null && keyBtnLists.Count > 0)
            {
                foreach (XmlNode node in keyBtnLists)
                {
                    // A missing KeyTyper attribute defaults to KG863W, as does any value other
                    // than "KG863U"; with several lists, the last one sets the type.
                    if (node.Attributes["KeyTyper"] != null)
                        P.KBType = node.Attributes["KeyTyper"].Value == "KG863U" ? HIDCommonClass.KeyboardType.KG863U : HIDCommonClass.KeyboardType.KG863W;
                    else
                        P.KBType = HIDCommonClass.KeyboardType.KG863W;

                    // Every child of a KeyBtnList is treated as a KeyButtonEntity. A child lacking
                    // Index or KeyData makes SelectSingleNode return null, and the InnerText
                    // access then throws.
                    foreach (XmlNode node2 in node)
                    {
                        int index = Convert.ToInt16(node2.SelectSingleNode("Index").InnerText);
                        string keydata = node2.SelectSingleNode("KeyData").InnerText;
                        string[] arrkeydta = keydata.Split(',');
                        // KeyData needs at least three comma-separated numbers from 0 to 255.
                        // Extra numbers are ignored, and fewer make the array index throw.
                        byte[] resultkeydata = new byte[3] { Convert.ToByte(arrkeydta[0]), Convert.ToByte(arrkeydta[1]), Convert.ToByte(arrkeydta[2]) };
                        KeyButtonEntity KBE = new KeyButtonEntity()
                        {
                            Index = index,
                            KeyData = resultkeydata
                        };
                        kblist.Add(KBE);
                    }
                }
                // KeyBtnList is replaced only when the file has a KeyBtnList element; otherwise
                // the Profile keeps the list it was constructed with.
                P.KeyBtnList = kblist;
            }

            //宏指令解析
            if (macroLists != null && macroLists.Count > 0)
            {
                foreach (XmlNode node in macroLists)
                {
                    foreach (XmlNode node2 in node)
                    {
                        // Turns "10,0,255" into the bytes 10, 0, 255; any token that is empty,
                        // non-numeric or above 255 makes Convert.ToByte throw.
                        Func<string, List<byte>> SplitMacroData = (s) =>
                        {
                            List<byte> list = new List<byte>();
                            string[] arr = s.Split(',');
                            for (int i = 0; i < arr.Length; i++)
                            {
                                list.Add(Convert.ToByte(arr[i]));
                            }
                            return list;
                        };
                        // MacroSize keeps only the text before the first space, e.g. "A B" gives
                        // "A". The bytes from MacroDataList are passed to MacroDatas exactly as
                        // parsed.
                        Macro MN = new Macro()
                        {
                            MacroType = Convert.ToInt16(node2.SelectSingleNode("MacroType").InnerText),
                            MacroName = node2.SelectSingleNode("MacroName").InnerText,
                            MacroID = Convert.ToInt32(node2.SelectSingleNode("MacroID").InnerText),
                            MacroSize = node2.SelectSingleNode("MacroSize").InnerText.Split(' ')[0],
                            MacroProfileIndex = Convert.ToInt16(node2.SelectSingleNode("MacroProfileIndex").InnerText),
                            MacroItemData = new MacroDatas(SplitMacroData(node2.SelectSingleNode("MacroDataList").InnerText))

                        };
                        // Macros are appended to P.MacroNameList rather than replacing it.
                        P.MacroNameList.Add(MN);
                    }
                }
            }

            return P;
            #endregion
        }

        /// <summary>
        /// 宏输出
        /// </summary>
        /// <param name="OupPath"></param>
        /// <param name="m"></param>
        /// <param name="ListBoxitem"></param>
        /// <returns></returns>
        public static void OutputMacro(string OupPath, Macro m, ListBox ListBoxitem)
        {
            // Writes one macro to OupPath as a MacroData root holding a Macro element with its
            // fields and a Data element with one LayerItem per qualifying list entry; InputMacro
            // reads this layout back.
            XmlDocument xmlDoc = new XmlDocument();//新建xml文档  
            // Creates or truncates the file before Save writes the finished document over it.
            File.Create(OupPath).Close();//创建一个文件  
            //XML声明//这一行代码生成<?xml version="1.0" encoding="utf-8"  ?>  

            XmlNode xmlRoot;
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", ""));

            //根节点  
            xmlRoot = xmlDoc.CreateNode(XmlNodeType.Element, "MacroData", "");

            XmlElement macroElement = xmlDoc.CreateElement("Macro");

            XmlElement dataElement = xmlDoc.CreateElement("Data");

            XmlElement macrosize = xmlDoc.CreateElement("MacroSize");
            XmlElement macroprofileindex = xmlDoc.CreateElement("MacroProfileIndex");
            XmlElement macrotype = xmlDoc.CreateElement("MacroType");
            XmlElement macroname = xmlDoc.CreateElement("MacroName");
            XmlElement macroid = xmlDoc.CreateElement("MacroID");
            XmlElement _IsNewMacro = xmlDoc.CreateElement("IsNewMacro");

            // Only the text before the first space of MacroSize is saved, and InputMacro reads
            // that shortened value as it is.
            macrosize.InnerText = m.MacroSize.Split(' ')[0];
            macroprofileindex.InnerText = m.MacroProfileIndex.ToString();
            macrotype.InnerText = m.MacroType.ToString();
            macroname.InnerText = m.MacroName;
            macroid.InnerText = m.MacroID.ToString();
            // IsNewMacro is saved as "1" or "0"; InputMacro treats any nonzero number as true.
            _IsNewMacro.InnerText = m.IsNewMacro == true ? "1" : "0";
            macroElement.AppendChild(macroname);
            macroElement.AppendChild(macroid);
            macroElement.AppendChild(_IsNewMacro);
            macroElement.AppendChild(macrosize);
            macroElement.AppendChild(macroprofileindex);
            macroElement.AppendChild(macrotype);

            // Every entry in the ListBox must be a LayerItem, since foreach casts each one and
            // throws InvalidCastException otherwise.
            foreach (LayerItem item in ListBoxitem.Items)
            {
                //有event 必备条件
                if (item.EventType > 0)
                {
                    // Only entries with EventType above zero are written; entries with zero or a
                    // negative EventType are left out of the file.
                    XmlElement node1 = xmlDoc.CreateElement("LayerItem");
                    XmlElement id = xmlDoc.CreateElement("ID");
                    XmlElement Number = xmlDoc.CreateElement("Number");
                    XmlElement keyValue = xmlDoc.CreateElement("KeyValue");
                    XmlElement content = xmlDoc.CreateElement("Content");
                    XmlElement delay = xmlDoc.CreateElement("Delay");
                    XmlElement eventType = xmlDoc.CreateElement("EventType");
                    XmlElement point = xmlDoc.CreateElement("Point");
                    id.InnerText = item.ID.ToString();
                    keyValue.InnerText = item.KeyValue.ToString();
                    content.InnerText = item.MyContent;
                    delay.InnerText = item.Delay.ToString();
                    eventType.InnerText = item.EventType.ToString();
                    // The point is stored as "X,Y", e.g. 120 and 45 become "120,45", and
                    // InputMacro splits it on the comma.
                    point.InnerText = item.PointX + "," + item.PointY;
                    Number.InnerText = item.Num.ToString();

                    node1.AppendChild(id);
                    node1.AppendChild(Number);
                    node1.AppendChild(keyValue);
                    node1.AppendChild(content);
                    node1.AppendChild(delay);
                    node1.AppendChild(eventType);
                    node1.AppendChild(point);
                    dataElement.AppendChild(node1);
                }
            }

            //添加
            xmlRoot.AppendChild(macroElement);
            xmlRoot.AppendChild(dataElement);
            //添加根目录
            xmlDoc.AppendChild(xmlRoot);
            //保存
            xmlDoc.Save(OupPath);
        }

        //宏解析
        public static Macro InputMacro(string InpuatPath)
        {
            // Any failure, including a missing file, bad XML or a field that cannot be parsed, is
            // caught and turned into a null result.
            try
            {
                Macro macro = null;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(InpuatPath);

                // "//Macro" matches only elements named exactly Macro, so the MacroData root is
                // not picked up; the first Macro and the first Data in the document are used.
                XmlNode macroNode = xmlDoc.SelectSingleNode("//Macro");
                XmlNode dataNode = xmlDoc.SelectSingleNode("//Data");
                ObservableCollection<LayerItem> layerlist = new ObservableCollection<LayerItem>();
                if (dataNode != null)
                {
                    // Each child of Data becomes a LayerItem built from KeyValue, Content, Number,
                    // Point, EventType and Delay; the ID element that OutputMacro writes is not
                    // read.
                    foreach (XmlNode node2 in dataNode)
                    {
                        layerlist.Add(new LayerItem()
                        {
                            KeyValue = Convert.ToByte(node2.SelectSingleNode("KeyValue").InnerText),
                            MyContent = node2.SelectSingleNode("Content").InnerText,
                            Num = Convert.ToInt16(node2.SelectSingleNode("Number").InnerText),
                            PointX = Convert.ToInt32(node2.SelectSingleNode("Point").InnerText.Split(',')[0]),
                            PointY = Convert.ToInt32(node2.SelectSingleNode("Point").InnerText.Split(',')[1]),
                            EventType = Convert.ToInt16(node2.SelectSingleNode("EventType").InnerText),
                            Delay = Convert.ToInt32(node2.SelectSingleNode("Delay").InnerText)
                        });
                    }
                }
                // A macro is returned only when both the Macro and Data elements exist; if either
                // is missing, the result is null even though nothing threw.
                if (macroNode != null && dataNode != null)
                {
                    // A file without IsNewMacro still loads, since the missing element falls back
                    // to "0" and so to false.
                    macro = new Macro()
                    {
                        MacroName = macroNode.SelectSingleNode("MacroName").InnerText,
                        MacroID = Convert.ToInt32(macroNode.SelectSingleNode("MacroID").InnerText),
                        MacroType = Convert.ToInt32(macroNode.SelectSingleNode("MacroType").InnerText),
                        MacroProfileIndex = Convert.ToInt32(macroNode.SelectSingleNode("MacroProfileIndex").InnerText),
                        MacroSize = macroNode.SelectSingleNode("MacroSize").InnerText,
                        IsNewMacro = Convert.ToInt16(macroNode.SelectSingleNode("IsNewMacro")?.InnerText ?? "0") != 0,
                        MacroItemData = new MacroDatas(layerlist)
                    };
                }
                return macro;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

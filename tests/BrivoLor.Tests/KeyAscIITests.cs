using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObbeRex.Help;
using Xunit;

namespace BrivoLor.Tests
{
    public class KeyAscIITests
    {
        /// <summary>
        /// The HID usages of the keyboard page and the soft keyboard (shared/key-tables.md), and
        /// the modifiers.
        /// </summary>
        public static readonly byte[] Usages = Enumerable.Range(0x04, 0x65 - 0x04 + 1)
            .Where(u => u != 0x31 && u != 0x64)
            .Concat(Enumerable.Range(0x87, 5))
            .Concat(Enumerable.Range(0xE0, 8))
            .Select(u => (byte)u)
            .ToArray();

        [Fact]
        public void UsageToVirtualKeyAndBack()
        {
            foreach (byte usage in Usages)
            {
                Assert.Equal(usage, KeyAscII.ToIndex((byte)KeyAscII.Dekey(usage)));
            }
        }

        [Fact]
        public void KeyNameFileNamesEveryKey()
        {
            DataTable table = null;
            new MyXml().ConvertXMLToDataSet(ref table);

            IEnumerable<string> columns = Usages.Select(u => "CODE_" + KeyAscII.Dekey(u).ToString("X2"))
                .Concat(new[] { "CODE_a0", "CODE_a1", "CODE_a2", "CODE_a3", "CODE_a4", "CODE_a5", "CODE_5b" });
            foreach (string column in columns)
            {
                Assert.True(table.Columns.Contains(column), column);
                Assert.NotEqual("", table.Rows[0][column].ToString());
            }
            // Every code that a recorded or read-back key can have is looked up, 00 included.
            for (int code = 0; code <= 0xFF; code++)
            {
                Assert.True(table.Columns.Contains("CODE_" + code.ToString("X2")), code.ToString("X2"));
            }
        }
    }
}

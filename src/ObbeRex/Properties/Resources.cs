using System.Drawing;
using System.IO;

namespace ObbeRex.Properties
{
    /// <summary>
    /// The program's embedded art: blank placeholder files under Resources/.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// The tray icon.
        /// </summary>
        public static Icon ico
        {
            get { return new Icon(Open("ico.ico")); }
        }

        /// <summary>
        /// The picture of the drag cursor in the macro editor.
        /// </summary>
        public static Bitmap MyNoDropCursor
        {
            get { return new Bitmap(Open("MyNoDropCursor.png")); }
        }

        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("ObbeRex.Properties." + name);
        }
    }
}

using System;
using System.Configuration;
using System.IO;

namespace LORVETRO.GenericBL
{
    public class LogWriter
    {
        /// <summary>
        /// Appends a line to the log file that the LogFile setting names.
        /// </summary>
        public static void WriteLog(string source, string method, string text)
        {
            File.AppendAllText(ConfigurationManager.AppSettings["LogFile"],
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + source + " " + method + ": " + text + Environment.NewLine);
        }
    }
}

/*
 * Exposes three appSettings values of Web.config as static read-only properties. Each is read
 * again on every access, and a key that is missing from appSettings gives null.
 */
using System.Configuration;

namespace LORVETRO.MWResourceManager
{
    /// <summary>
    /// Settings of the appSettings section of Web.config.
    /// </summary>
    public class ConfigManager
    {
        public static string MY_PORTFOLIO
        {
            get { return ConfigurationManager.AppSettings["MY_PORTFOLIO"]; }
        }

        public static string PORTFOLIO_DISCLAIMER_TITLE
        {
            get { return ConfigurationManager.AppSettings["PORTFOLIO_DISCLAIMER_TITLE"]; }
        }

        public static string PORTFOLIO_DISCLAIMER
        {
            get { return ConfigurationManager.AppSettings["PORTFOLIO_DISCLAIMER"]; }
        }
    }
}

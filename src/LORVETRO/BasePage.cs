using System.Web.UI;

namespace LORVETRO
{
    /// <summary>
    /// Base class of the site's pages.
    /// </summary>
    public class BasePage : Page
    {
        /// <summary>
        /// URL of the images folder, ending in a slash.
        /// </summary>
        public string IMAGESFolder
        {
            get { return ResolveUrl("~/Images/"); }
        }
    }
}

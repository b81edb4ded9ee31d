using System.Web;

namespace LORVETRO
{
    public class SessionManager
    {
        /// <summary>
        /// Session key under which sign-in keeps the signed-in User.
        /// </summary>
        public const string LoggedinUserKey = "LoggedinUser";

        public static User GetLoggedinUser
        {
            get { return (User)HttpContext.Current.Session[LoggedinUserKey]; }
        }
    }
}

// Stand-in for the site's sign-in, which this project does not hold. It signs in, for every
// session, the user that the SignIn settings of src/Web.config name.
using System;
using System.Configuration;
using System.Web;
using System.Web.SessionState;

namespace LORVETRO.Stubs
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAcquireRequestState += SignIn;
        }

        private void SignIn(object sender, EventArgs e)
        {
            HttpSessionState session = HttpContext.Current.Session;
            if (session == null || session[SessionManager.LoggedinUserKey] != null)
                return;
            var settings = ConfigurationManager.AppSettings;
            session[SessionManager.LoggedinUserKey] = new User
            {
                UserId = int.Parse(settings["SignInUserId"]),
                GroupId = int.Parse(settings["SignInGroupId"]),
                UserCode = settings["SignInUserCode"],
                GroupCode = settings["SignInGroupCode"],
                ManagerVersion = settings["SignInManagerVersion"],
                UserInfo = new UserInfo
                {
                    OMConString = ConfigurationManager.ConnectionStrings["OM"].ConnectionString,
                    OFConString = ConfigurationManager.ConnectionStrings["OF"].ConnectionString,
                    RMSMsmqpath = settings["SignInRMSMsmqpath"]
                }
            };
        }

        public void Dispose()
        {
        }
    }
}

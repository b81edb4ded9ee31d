namespace LORVETRO
{
    /// <summary>
    /// The signed-in user.
    /// </summary>
    public class User
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public string UserCode { get; set; }
        public string GroupCode { get; set; }
        public string ManagerVersion { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// Where the user's data and requests go.
    /// </summary>
    public class UserInfo
    {
        public string OMConString { get; set; }
        public string OFConString { get; set; }
        public string RMSMsmqpath { get; set; }
    }
}

using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// The sign-in record of a member; UserId equals udv_Users.UserID.
    /// </summary>
    public class udvaspnet_Users
    {
        public System.Guid UserId { get; set; }
        public string UserName { get; set; }
        public string LoweredUserName { get; set; }
        public bool IsAnonymous { get; set; }
        public System.DateTime LastActivityDate { get; set; }
    }
}

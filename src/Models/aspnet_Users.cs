using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// The member that files and comments point to by UserID: the database serves it as a view
    /// over udvaspnet_Users.
    /// </summary>
    public class aspnet_Users
    {
        public System.Guid UserId { get; set; }
        public string UserName { get; set; }
    }
}

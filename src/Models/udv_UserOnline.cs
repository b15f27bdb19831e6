/*
 * Plain data class recording one online session: who, from which address and client, when it
 * started and was last active, with a link to the user object.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_UserOnline
    {
        public System.Int32 UserOnlineID { get; set; }
        public System.Nullable<System.Guid> UserID { get; set; }
        public System.String UserName { get; set; }
        public System.String IPAddress { get; set; }
        public System.Nullable<System.DateTime> LogTime { get; set; }
        public System.String OS { get; set; }
        public System.String Browser { get; set; }
        public System.String Version { get; set; }
        public System.Nullable<System.DateTime> LastActivityDate { get; set; }
        /// <summary>
        /// A stored count: nothing in this class derives it from LogTime and LastActivityDate.
        /// </summary>
        public System.Nullable<System.Int32> MinuteOnline { get; set; }
    
        /// <summary>
        /// Virtual, so a derived proxy can override it.
        /// </summary>
        public virtual aspnet_Users aspnet_Users { get; set; }
    }
}

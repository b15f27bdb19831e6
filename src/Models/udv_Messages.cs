/*
 * Plain data for one message to a user: sender, subject, send date, numeric type and body.
 */
namespace GarbeRel.Models
{
    using System;

    public class udv_Messages
    {
        public int MessageID { get; set; }
        public System.Guid UserID { get; set; }
        /// <summary>
        /// Unlike UserID, UserSend may be null, so a message need not record a sender.
        /// </summary>
        public Nullable<System.Guid> UserSend { get; set; }
        public string Subject { get; set; }
        public Nullable<System.DateTime> SendDate { get; set; }
        public Nullable<int> Type { get; set; }
        public string Message { get; set; }
    
        public virtual aspnet_Users aspnet_Users { get; set; }
    }
}

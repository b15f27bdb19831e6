/*
 * Property bag for one user row. It combines login identity, contact email, security question,
 * approval and lockout flags, failed-attempt counters with their window start times, and activity
 * timestamps. It contains no logic.
 */
using System;

namespace GarbeRel.Models
{
    public class vw_aspnet_MembershipUsers
    {
        public System.Guid UserId { get; set; }
        public int PasswordFormat { get; set; }
        public string MobilePIN { get; set; }
        public string Email { get; set; }
        public string LoweredEmail { get; set; }
        public string PasswordQuestion { get; set; }
        public string PasswordAnswer { get; set; }
        public bool IsApproved { get; set; }
        public bool IsLockedOut { get; set; }
        /// <summary>
        /// Every timestamp here is a non-nullable DateTime, so an instance that is never filled
        /// holds DateTime.MinValue.
        /// </summary>
        public System.DateTime CreateDate { get; set; }
        public System.DateTime LastLoginDate { get; set; }
        public System.DateTime LastPasswordChangedDate { get; set; }
        public System.DateTime LastLockoutDate { get; set; }
        /// <summary>
        /// Each failure counter is paired with a window start time, one pair for passwords and one
        /// for answers.
        /// </summary>
        public int FailedPasswordAttemptCount { get; set; }
        public System.DateTime FailedPasswordAttemptWindowStart { get; set; }
        public int FailedPasswordAnswerAttemptCount { get; set; }
        public System.DateTime FailedPasswordAnswerAttemptWindowStart { get; set; }
        public string Comment { get; set; }
        public System.Guid ApplicationId { get; set; }
        public string UserName { get; set; }
        public string MobileAlias { get; set; }
        public bool IsAnonymous { get; set; }
        public System.DateTime LastActivityDate { get; set; }
    }
}

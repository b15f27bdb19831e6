/*
 * Property bag pairing a user Guid with a last-updated time and an optional data size.
 */
using System;

namespace GarbeRel.Models
{
    public class vw_aspnet_Profiles
    {
        public System.Guid UserId { get; set; }
        public System.DateTime LastUpdatedDate { get; set; }
        public Nullable<int> DataSize { get; set; }
    }
}

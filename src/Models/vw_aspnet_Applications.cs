/*
 * Property bag holding an application name, its lowered form, a Guid identifier and a description.
 */
using System;

namespace GarbeRel.Models
{
    public class vw_aspnet_Applications
    {
        public string ApplicationName { get; set; }
        public string LoweredApplicationName { get; set; }
        public System.Guid ApplicationId { get; set; }
        public string Description { get; set; }
    }
}

/*
 * Pairs a user Guid with a role Guid.
 */
namespace GarbeRel.Models
{

    public class udv_VoTuanThin
    {
        public System.Guid UserId { get; set; }
        public System.Guid RoleId { get; set; }
    }
}

/*
 * Describes one diagram entry with Database, Name and Owner strings, plus ID and OwnerID, which
 * are non-nullable ints that read 0 when unset.
 */
namespace GarbeRel.Models
{
    
    public partial class sp_helpdiagrams_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }
}

/*
 * Pairs a non-nullable AuthorID with an AuthorName string in one plain result row.
 */
namespace GarbeRel.Models
{
    
    public partial class sp_TestAuthorName_Result
    {
        public int AuthorID { get; set; }
        public string AuthorName { get; set; }
    }
}

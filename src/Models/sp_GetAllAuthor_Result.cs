/*
 * Pairs a nullable integer Addedby with a string AuthorName and nothing more.
 */
namespace GarbeRel.Models
{
    using System;
    
    public class sp_GetAllAuthor_Result
    {
        public Nullable<int> Addedby { get; set; }
        public string AuthorName { get; set; }
    }
}

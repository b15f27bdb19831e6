using System;

namespace GarbeRel.Models
{
    /// <summary>
    /// An author and how many articles they wrote, a row of the royalty overview.
    /// </summary>
    public class AuthorModel
    {
        public int AuthorID { get; set; }
        public string AuthorName { get; set; }
        public int AmountArticle { get; set; }
    }
}

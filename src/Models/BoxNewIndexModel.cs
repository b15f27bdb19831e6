using System;
using System.Collections.Generic;
using System.Linq;

namespace GarbeRel.Models
{
    /// <summary>
    /// Form model of a home-page category box, with the paged list of the boxes.
    /// </summary>
    public class BoxNewIndexModel
    {
        private GarbeRelEntities sdl = new GarbeRelEntities();

        public int BoxId { get; set; }
        public Nullable<int> CateID { get; set; }
        public bool IsActive { get; set; }
        public int NumberArt { get; set; }
        /// <summary>
        /// The name of the box's position on the home page.
        /// </summary>
        public string tenViTri { get; set; }

        public int GetTotalSearch()
        {
            return sdl.udv_BoxNewIndex.Count();
        }

        /// <summary>
        /// The boxes in position order; their category and position load from this model's context.
        /// </summary>
        public List<udv_BoxNewIndex> GetListSearch(int start, int offset)
        {
            return sdl.udv_BoxNewIndex.OrderBy(b => b.PositionID).ThenBy(b => b.BoxID).Skip(start).Take(offset).ToList();
        }
    }
}

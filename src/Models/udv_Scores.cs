/*
 * Plain data class for one row of score data, with an int key, string fields, nullable numbers and
 * a link to the related udv_MaTruong object.
 */
using System;

namespace GarbeRel.Models
{
    public class udv_Scores
    {
        public System.Int32 maDiemThi { get; set; }
        public System.String soBaoDanh { get; set; }
        public System.String khoi { get; set; }
        public System.String hoVaTen { get; set; }
        public System.String doiTuong { get; set; }
        public System.Nullable<System.Int32> khuVuc { get; set; }
        public System.Nullable<System.Double> mon1 { get; set; }
        public System.Nullable<System.Double> mon2 { get; set; }
        public System.Nullable<System.Double> mon3 { get; set; }
        /// <summary>
        /// tongDiem is a separate stored value that nothing here derives from mon1, mon2 and mon3,
        /// so whoever sets the parts must set it too.
        /// </summary>
        public System.Nullable<System.Double> tongDiem { get; set; }
        public System.String maTruong { get; set; }
    
        /// <summary>
        /// Virtual, so a derived class such as a lazy-loading proxy can override it.
        /// </summary>
        public virtual udv_MaTruong udv_MaTruong { get; set; }
    }
}

/*
 * Property bag with no behaviour. Each instance holds a table name, a column name, and that
 * column's type, length, status and order values, several of them nullable.
 */
using System;

namespace GarbeRel.Models
{
    public class VIEW_ALL_COLS_OF_ALL_TABLE
    {
        public int FieldDisplay_ID { get; set; }
        public string FieldDisplay_TableName { get; set; }
        public string FieldDisplay_ColName { get; set; }
        public Nullable<short> FieldDisplay_XUserType { get; set; }
        public string FieldDisplay_TypeName { get; set; }
        public short FieldDisplay_Length { get; set; }
        public Nullable<short> FieldDisplay_ColStat { get; set; }
        public Nullable<short> FieldDisplay_ColOrder { get; set; }
    }
}

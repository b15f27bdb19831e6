// Stand-in for Infragistics.Documents.Excel (no registry serves it): only the members that
// RoyaltyController calls. It writes a real Excel 97-2003 workbook by handing on to NPOI's HSSF.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat
    {
        Excel97To2003
    }

    public class Workbook
    {
        private readonly HSSFWorkbook book = new HSSFWorkbook();
        private readonly WorksheetCollection worksheets;

        public Workbook(WorkbookFormat format)
        {
            worksheets = new WorksheetCollection(book);
        }

        public WorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        // Excel 97-2003 (BIFF8) is the only format there is here.
        public void SetCurrentFormat(WorkbookFormat format)
        {
        }

        public void Save(Stream stream)
        {
            book.Write(stream);
        }
    }

    public class WorksheetCollection
    {
        private readonly HSSFWorkbook book;

        internal WorksheetCollection(HSSFWorkbook book)
        {
            this.book = book;
        }

        public Worksheet Add(string name)
        {
            return new Worksheet(book.CreateSheet(name));
        }
    }

    public class Worksheet
    {
        private readonly ISheet sheet;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public WorksheetRowCollection Rows
        {
            get { return new WorksheetRowCollection(sheet); }
        }
    }

    public class WorksheetRowCollection
    {
        private readonly ISheet sheet;

        internal WorksheetRowCollection(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public WorksheetRow this[int index]
        {
            get { return new WorksheetRow(sheet.GetRow(index) ?? sheet.CreateRow(index)); }
        }
    }

    public class WorksheetRow
    {
        private readonly IRow row;

        internal WorksheetRow(IRow row)
        {
            this.row = row;
        }

        public WorksheetCellCollection Cells
        {
            get { return new WorksheetCellCollection(row); }
        }
    }

    public class WorksheetCellCollection
    {
        private readonly IRow row;

        internal WorksheetCellCollection(IRow row)
        {
            this.row = row;
        }

        public WorksheetCell this[int index]
        {
            get { return new WorksheetCell(row.GetCell(index) ?? row.CreateCell(index)); }
        }
    }

    public class WorksheetCell
    {
        private readonly ICell cell;

        internal WorksheetCell(ICell cell)
        {
            this.cell = cell;
        }

        // An int is stored as a number, anything else as its text; null leaves the cell blank.
        public object Value
        {
            // The stub gives Value no getter, while Infragistics lets it be read back.
            // Infragistics also keeps double, decimal and DateTime values as numbers, where this
            // stub writes them as text.
            set
            {
                if (value == null)
                    cell.SetCellType(CellType.Blank);
                else if (value is int)
                    cell.SetCellValue((int)value);
                else
                    cell.SetCellValue(Convert.ToString(value));
            }
        }
    }
}

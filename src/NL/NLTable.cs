using System.Collections.Generic;

namespace NL
{
    /// <summary>
    /// Text table: split into lines by the row character, each line into cells by the column
    /// character. A leading byte-order mark and each line's trailing '\r' are dropped, and blank
    /// lines (nothing but white space) are skipped. The first remaining line names the columns
    /// (names trimmed); every later line is a row. Cells are kept as written.
    /// </summary>
    public class NLTable
    {
        private List<string> m_Columns = new List<string>();
        private List<NLTableRow> m_Rows = new List<NLTableRow>();

        public NLTable(string _text, char _rowSep, char _colSep)
        {
            if (string.IsNullOrEmpty(_text))
            {
                return;
            }
            bool _header = true;
            foreach (string _part in _text.TrimStart('\uFEFF').Split(_rowSep))
            {
                string _line = _part.TrimEnd('\r');
                if (_line.Trim().Length == 0)
                {
                    continue;
                }
                string[] _cells = _line.Split(_colSep);
                if (_header)
                {
                    foreach (string _name in _cells)
                    {
                        m_Columns.Add(_name.Trim());
                    }
                    _header = false;
                }
                else
                {
                    m_Rows.Add(new NLTableRow(this, _cells));
                }
            }
        }

        /// <summary>
        /// The data rows in text order, without the header line.
        /// </summary>
        public List<NLTableRow> Rows
        {
            get { return m_Rows; }
        }

        /// <summary>
        /// Name of the column at _index, or "" when there is no such column.
        /// </summary>
        public string GetColumn(int _index)
        {
            if (_index < 0 || _index >= m_Columns.Count)
            {
                return string.Empty;
            }
            return m_Columns[_index];
        }

        internal int ColumnCount
        {
            get { return m_Columns.Count; }
        }

        /// <summary>
        /// Index of the first column named _name, or -1.
        /// </summary>
        internal int IndexOfColumn(string _name)
        {
            return m_Columns.IndexOf(_name ?? string.Empty);
        }
    }

    /// <summary>
    /// One line of an NLTable. A cell the line lacks reads as ""; cells past the last column are
    /// ignored. When two columns share a name, the first one counts.
    /// </summary>
    public class NLTableRow
    {
        private NLTable m_Table;
        private string[] m_Cells;

        internal NLTableRow(NLTable _table, string[] _cells)
        {
            m_Table = _table;
            m_Cells = _cells;
        }

        public nill this[string _column]
        {
            get { return Cell(m_Table.IndexOfColumn(_column)); }
        }

        /// <summary>
        /// One entry per column, in column order, named by the column; a blank or missing cell
        /// gives an empty value, so every row's ini holds every column.
        /// </summary>
        public NLIni ToIni()
        {
            NLIni _ini = new NLIni();
            for (int c = 0; c < m_Table.ColumnCount; c++)
            {
                string _name = m_Table.GetColumn(c);
                if (m_Table.IndexOfColumn(_name) == c)
                {
                    _ini[_name] = Cell(c);
                }
            }
            return _ini;
        }

        private nill Cell(int _index)
        {
            if (_index < 0 || _index >= m_Cells.Length)
            {
                return new nill(string.Empty);
            }
            return new nill(m_Cells[_index]);
        }
    }
}

/*
 * Reads, builds and writes comma-separated tables backed by a DataTable. Open loads an existing
 * file through the OLE DB text provider, taking the first line as headers, and Create makes an
 * empty table of string columns. CSVData adds rows and hands out CSVRow views, which read and
 * write the shared DataTable by column index or by name. Save writes every value in quotes, either
 * to a path or to an in-memory stream.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace TELTATRO.SalesforceKit
{
    public static class CSVFile
    {
        public static CSVData Open(string file)
        {
            FileInfo info = new FileInfo(file);
            // The text provider treats the folder as the database and the file name as the table,
            // so the data source is the directory and the query selects from the bracketed file
            // name.
            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"{0}\\\";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"", info.DirectoryName + @"\");
            string selectSql = string.Format("SELECT * FROM [{0}]", info.Name);
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectSql, connectionString))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return CSVData.Init(table);
            }
        }

        public static CSVData Create(string[] names)
        {
            DataTable table = new DataTable();
            foreach (string name in names)
            {
                table.Columns.Add(name, typeof(string));
            }
            return CSVData.Init(table);
        }

        public static void Save(CSVData data, string where)
        {
            // Any existing target is deleted first, so Save replaces the file rather than
            // appending to it.
            if (File.Exists(where))
            {
                File.Delete(where);
            }
            using (TextWriter file = new StreamWriter(File.Create(where)))
            {
                string line = string.Empty;
                foreach (DataColumn column in data.Table.Columns)
                {
                    // Builds the header as "a","b",… by adding a comma and the next quoted name
                    // once the line is no longer empty.
                    line = string.IsNullOrEmpty(line) ? string.Format("\"{0}\"", column.ColumnName) : string.Format("{0},\"{1}\"", line, column.ColumnName);
                }
                file.WriteLine(line);
                foreach (DataRow row in data.Table.Rows)
                {
                    line = string.Empty;
                    for (int i = 0; i < data.Table.Columns.Count; i++)
                    {
                        // Each cell is quoted and its embedded quotes doubled, so the value say
                        // "hi" is written as "say ""hi""".
                        string unit = row[i].ToString();
                        unit = unit.Replace("\"", "\"\"");
                        unit = string.Format("\"{0}\"", unit);
                        line = string.IsNullOrEmpty(line) ? string.Format("{0}", unit) : string.Format("{0},{1}", line, unit);
                    }
                    file.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Writes to a temporary file and copies its bytes into a MemoryStream positioned at the
        /// start. The finally block deletes the temporary file even if writing fails.
        /// </summary>
        public static Stream Save(CSVData data)
        {
            string file = Path.GetTempFileName();
            try
            {
                CSVFile.Save(data, file);
                using (FileStream stream = File.OpenRead(file))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, buffer.Length);

                    return new MemoryStream(buffer);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Wraps the DataTable. Outside code cannot construct it and gets instances only from
        /// CSVFile through Init.
        /// </summary>
        public class CSVData
        {
            internal DataTable Table { get; set; }

            public int RowCount => Table.Rows.Count;

            protected CSVData(DataTable table)
            {
                Table = table;
            }

            internal static CSVData Init(DataTable table)
            {
                return new CSVData(table);
            }

            /// <summary>
            /// Appends a row of empty strings rather than DBNull, so reading an untouched cell
            /// gives an empty string. Returns a view on the new last row.
            /// </summary>
            public CSVRow New()
            {
                string[] unit = new string[Table.Columns.Count];
                for (int i = 0; i < unit.Length; i++)
                {
                    unit[i] = string.Empty;
                }
                Table.Rows.Add(unit);
                return CSVRow.Init(this, Table.Rows.Count - 1);
            }

            /// <summary>
            /// Values beyond the column count are ignored and missing ones stay empty. For example,
            /// three columns with values {a,b} give a, b and an empty third cell.
            /// </summary>
            public CSVRow Add(string[] values)
            {
                CSVRow row = New();
                for (int i = 0; i < Table.Columns.Count && i < values.Length; i++)
                {
                    row[i] = values[i];
                }
                return row;
            }

            /// <summary>
            /// Builds a fresh CSVRow on every access and does not check the index, so an
            /// out-of-range value throws from the DataTable's row collection.
            /// </summary>
            public CSVRow this[int idx]
            {
                get
                {
                    return CSVRow.Init(this, idx);
                }
            }

            /// <summary>
            /// Creates one view per row at the time of the call, so rows added later are not
            /// included.
            /// </summary>
            public IEnumerable<CSVRow> ToEnumerable()
            {
                List<CSVRow> collection = new List<CSVRow>();
                for (int i = 0; i < RowCount; i++)
                {
                    collection.Add(CSVRow.Init(this, i));
                }
                return collection;
            }
        }

        /// <summary>
        /// A lightweight view over one DataRow, so writes through it change the owning table
        /// directly.
        /// </summary>
        public class CSVRow
        {
            private DataRow Row => _Row;
            private DataRow _Row;

            private CSVData Data => _Data;
            private CSVData _Data;

            /// <summary>
            /// Maps each column name to its index and is built once per view. The dictionary's
            /// default comparer makes name lookups case-sensitive.
            /// </summary>
            private Dictionary<string, int> Columns { get; set; } = new Dictionary<string, int>();

            public int ColumnCount => Data.Table.Columns.Count;

            public string[] ColumnNames => new List<string>(Columns.Keys).ToArray();

            protected CSVRow(CSVData data, int idx)
            {
                _Row = data.Table.Rows[idx];
                _Data = data;

                for (int i = 0; i < data.Table.Columns.Count; i++)
                {
                    Columns[data.Table.Columns[i].ColumnName] = i;
                }
            }

            internal static CSVRow Init(CSVData table, int idx)
            {
                return new CSVRow(table, idx);
            }

            public string this[int idx]
            {
                get
                {
                    return Row[idx]?.ToString();
                }

                set
                {
                    Row[idx] = value;
                }
            }

            /// <summary>
            /// A name that is not a column makes the dictionary lookup throw KeyNotFoundException.
            /// </summary>
            public string this[string name]
            {
                get
                {
                    return Row[Columns[name]]?.ToString();
                }

                set
                {
                    Row[Columns[name]] = value;
                }
            }
        }
    }
}

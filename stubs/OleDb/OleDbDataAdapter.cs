// Stand-in for System.Data.OleDb.OleDbDataAdapter: fills from SQLite, or reads the sheet that
// "select * from [Sheet1$]" names from an Excel workbook with ExcelDataReader.
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbDataAdapter
	{
		private readonly string sql;
		private readonly OleDbConnection connection;

		public OleDbDataAdapter(string sql, OleDbConnection connection)
		{
			this.sql = sql;
			this.connection = connection;
		}

		public int Fill(DataSet dataSet)
		{
			return Fill(dataSet, "Table");
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			if (!connection.IsExcel)
				return new SqliteDataAdapter(sql, connection.Sqlite).Fill(dataSet, srcTable);
			string sheet = Regex.Match(sql, @"\[(.+)\$\]").Groups[1].Value;
			// For a workbook the stub adds a new table with string columns and throws if the name
			// is taken, whereas the real adapter fills an existing table and Jet infers column
			// types.
			DataTable table = dataSet.Tables.Add(srcTable);
			using (FileStream stream = File.OpenRead(connection.DataSource))
			using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
			{
				while (reader.Name != sheet)
					if (!reader.NextResult())
						throw new InvalidOperationException("No sheet " + sheet);
				bool header = connection.HasHeader;
				while (reader.Read())
				{
					if (table.Columns.Count == 0)
						for (int i = 0; i < reader.FieldCount; i++)
						{
							string name = header ? Convert.ToString(reader.GetValue(i)) : "";
							table.Columns.Add(name == "" || table.Columns.Contains(name) ? "F" + (i + 1) : name, typeof(string));
						}
					if (header)
					{
						header = false;
						continue;
					}
					object[] row = new object[table.Columns.Count];
					for (int i = 0; i < row.Length && i < reader.FieldCount; i++)
						row[i] = reader.IsDBNull(i) ? (object)DBNull.Value : Convert.ToString(reader.GetValue(i));
					table.Rows.Add(row);
				}
			}
			return table.Rows.Count;
		}
	}
}

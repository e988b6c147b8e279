// Stand-in for System.Data.OleDb.OleDbConnection with the Jet provider, which Mono does not implement.
// Data Source names an SQLite file, opened through Mono.Data.Sqlite, or, where Extended Properties
// names Excel, a workbook that OleDbDataAdapter reads with ExcelDataReader.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal readonly string DataSource;
		internal readonly bool IsExcel;
		internal readonly bool HasHeader;
		internal readonly SqliteConnection Sqlite;

		public OleDbConnection(string connectionString)
		{
			Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (Match m in Regex.Matches(connectionString, @"\s*([^=;]+?)\s*=\s*('[^']*'|""[^""]*""|[^;]*)"))
				keys[m.Groups[1].Value] = m.Groups[2].Value.Trim().Trim('\'', '"').Trim();
			string props;
			keys.TryGetValue("Data Source", out DataSource);
			if (keys.TryGetValue("Extended Properties", out props) && props.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				IsExcel = true;
				HasHeader = Regex.IsMatch(props, @"HDR\s*=\s*Yes", RegexOptions.IgnoreCase);
			}
			else
				Sqlite = new SqliteConnection("Data Source=" + DataSource);
		}

		public void Open()
		{
			if (Sqlite != null && Sqlite.State != ConnectionState.Open)
				Sqlite.Open();
		}

		public void Close()
		{
			if (Sqlite != null)
				Sqlite.Close();
		}

		public void Dispose()
		{
			Close();
		}
	}
}

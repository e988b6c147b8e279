// Stand-in for System.Data.OleDb.OleDbCommand: the SQL passes unchanged to the SQLite connection.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbCommand
	{
		private readonly SqliteCommand command;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			command = new SqliteCommand(sql, connection.Sqlite);
		}

		public int ExecuteNonQuery()
		{
			return command.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(command.ExecuteReader());
		}
	}
}

// Stand-in for System.Data.OleDb.OleDbDataReader over an SQLite reader.
namespace System.Data.OleDb
{
	public class OleDbDataReader
	{
		private readonly IDataReader reader;

		internal OleDbDataReader(IDataReader reader)
		{
			this.reader = reader;
		}

		public object this[string name]
		{
			get { return reader[name]; }
		}

		public bool Read()
		{
			return reader.Read();
		}

		public void Close()
		{
			reader.Close();
		}
	}
}

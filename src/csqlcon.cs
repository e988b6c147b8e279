/*
 * Runs OleDb commands against a Jet database file at the application's physical path plus the
 * appSettings "data" value. Each instance owns one connection shared by its methods. Every helper
 * closes that connection in finally, except getdatareader, which leaves it open for the returned
 * reader.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;


namespace galdevio
{
	/// <summary>
	/// csqlcon 的摘要说明。
	/// </summary>
	public class csqlcon
	{
		/// <summary>
		/// Built during field initialization from HttpContext.Current.Request, so an instance can
		/// only be created while an HTTP request is being handled.
		/// </summary>
		public OleDbConnection sqlcon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source= "+System.Web.HttpContext.Current.Request.PhysicalApplicationPath+System.Configuration.ConfigurationSettings.AppSettings["data"]);
		public csqlcon()
		{
		}

		//执行查询语句，返回dataset
		public DataSet getdataset(string sql)
		{
			DataSet ds = new DataSet();
			try
			{
				OleDbDataAdapter sqlda = new OleDbDataAdapter(sql,sqlcon);
				// Fill opens the connection itself when it is closed, so no Open call is needed
				// here.
				sqlda.Fill(ds);
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				sqlcon.Close();
			}
			return ds;
		}

		//返回datatable
		public DataTable getdatatable(string sql,string strtable)
		{
			DataSet ds = new DataSet();
			try
			{
				OleDbDataAdapter sqlda = new OleDbDataAdapter(sql,sqlcon);
				sqlda.Fill(ds,strtable);
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				sqlcon.Close();
			}
			// Filling with strtable gives the first result table that name, which is what this
			// lookup finds.
			return ds.Tables[strtable];

		}

		//返回dataview
		public DataView getdataview(string sql,string strtable)
		{
			DataSet ds = new DataSet();
			try
			{
				OleDbDataAdapter sqlda = new OleDbDataAdapter(sql,sqlcon);
				sqlda.Fill(ds,strtable);
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				sqlcon.Close();
			}
			return ds.Tables[strtable].DefaultView;
		}

		//执行sql命令
		public void executesql(string sql)
		{
			try
			{
				OleDbCommand sqlcom = new OleDbCommand(sql,sqlcon);
				sqlcon.Open();
				sqlcom.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				sqlcon.Close();
			}
		}
		public OleDbDataReader getdatareader(string sql)
		{
			OleDbDataReader odr;
			try
			{
				OleDbCommand sqlcom = new OleDbCommand(sql,sqlcon);
				sqlcon.Open();
				// On success the connection stays open for the reader and is closed here only when
				// execution fails, so the caller must close sqlcon when done reading.
				odr=sqlcom.ExecuteReader();
			}
			catch(Exception e)
			{
				sqlcon.Close();
				throw(e);
			}			
			return odr;		
		}
	}
}

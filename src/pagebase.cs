/*
 * Base page for logged-in pages. OnInit takes the perinfo object from session. With none present,
 * it writes a script that alerts and sends the top window to the application's default.aspx, then
 * ends the response; otherwise it registers common.js and continues. Derived pages use ShowMessage
 * and JavaScript_msg for client scripts, and sqlquote to double single quotes in SQL literals.
 * They use getalldeptid to gather descendant department ids into the view-state sid.
 */
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Web.UI.WebControls;
using System;
namespace galdevio
{
	[Serializable] 
	public class pagebase: System.Web.UI.Page
	{	
		public string sid{
			get{
				object o=this.ViewState["sid"];
				if(o==null)
					return "";
				return (string)o;
			}
			set{this.ViewState["sid"]=value;}
		}
		public string sid1{
			get{
				object o=this.ViewState["sid1"];
				if(o==null)
					return "";
				return (string)o;
			}
			set{this.ViewState["sid1"]=value;}
		}
		public string role_id="";
		csqlcon con=new csqlcon();
		protected perinfo per=new perinfo();
		public pagebase()
		{
		}
		
		#region OnInit()
		protected override void OnInit(EventArgs e)
		{
			// per is assigned before the null check, so it is null for a missing session.
			// Response.End then stops the request before derived Page_Load code runs.
			this.per=(perinfo)Session["per"];
			string applicationroot = Request.ApplicationPath;
			// For example, an application root of /app gives app, so the script targets
			// /app/default.aspx.
			string appname=applicationroot.TrimStart(new Char[] {'/'});
			if(Session["per"] == null)
			{
				this.Page.Response.Write("<script language=javascript>alert('您长时间没有操作本系统或者没有登录系统,请重新登录。');window.top.location ='/"+appname+"/default.aspx';</script>");
				this.Page.Response.End();
			}
			else
			{
				InitJavaScript();
				base.OnInit(e);
			}
			
		}
		#endregion
		#region InitJavaScript()
		private void InitJavaScript()
		{
			string script = "<script language=javascript src='../../js/common.js'></script>";
			ClientScript.RegisterStartupScript(this.Page.GetType(),"common",script);
		}
		#endregion
		#region JavaScript Message
		public void ShowMessage(string Msg)
		{
			// ShowMessage and JavaScript_msg both register under the Alert key for this page type.
			// The first script registered in a request wins, and later ones are ignored.
			string Message= "<script language=javascript>alert('" + Msg + "');</script>";
			ClientScript.RegisterStartupScript(this.Page.GetType(),"Alert",Message);

		}
		public void JavaScript_msg(string Msg)
		{
			string Message= "<script language=javascript>" + Msg + "</script>";
			ClientScript.RegisterStartupScript(this.Page.GetType(),"Alert",Message);
		}
		#endregion
		#region sqlquote
		protected static string sqlquote(string s)
		{
			// Null becomes an empty string, and it's becomes it''s.
			if(s==null)
				return "";
			return s.Replace("'","''");
		}
		#endregion
		#region 根据人员部门id取角色
		/// <summary>
		/// Appends each role_id of the user to the role_id field as a comma list. Repeated calls
		/// keep appending.
		/// </summary>
		public void getRole(string per_id)	
		{
			DataSet ds=null;
			try
			{
				ds=con.getdataset("select * from t_system_role_user where per_id='"+sqlquote(per_id)+"'");
				for(int i=0 ; i < ds.Tables[0].Rows.Count;i++)
				{
					if(role_id=="")
						role_id=ds.Tables[0].Rows[i]["role_id"].ToString();
					else
						role_id=role_id+","+ds.Tables[0].Rows[i]["role_id"].ToString();			
				}
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			
		}
		#endregion
		#region 
		/// <summary>
		/// Computes a DataColumn expression in a one-row table and returns the result converted to
		/// string; for example, 1+2 yields "3".
		/// </summary>
		public object Eval(string expression)
		{
			DataTable dt=new DataTable();
			DataColumn dc=new DataColumn("col1",typeof(string),expression);
			dt.Columns.Add(dc);
			dt.Rows.Add(new object[1]{""});
			return dt.Rows[0][0];
		}
		#endregion
		#region 角色列表
		/// <summary>
		/// Quotes each role for an SQL IN list. One role gives 'a', several give 'a','b', and none
		/// gives an empty string.
		/// </summary>
		public string get_role_list()
		{
			ArrayList rolelst=per.Rolelst; 
			string sql="";
			if(rolelst.Count==1)
			{
				sql="'"+rolelst[0].ToString()+"'";
			}
			if(rolelst.Count>1)
			{
				for(int i=0; i < rolelst.Count;i++)
				{
					if(sql=="")
						sql="'"+rolelst[i].ToString()+"'";
					else
						sql=sql+",'"+rolelst[i].ToString()+"'";
				}
			}
			return sql;
		}
		#endregion
		#region 根据id取所有下级部门的集合
		/// <summary>
		/// A non-numeric id stops the walk. Otherwise child ids are appended in preorder to the
		/// view-state sid, after whatever it already holds.
		/// </summary>
		public void getalldeptid(string id)
		{
			int idno;
			if(!int.TryParse(id,out idno))
				return;
			string sql="select * from t_system_department where parent_id="+id;
			DataSet ds=con.getdataset(sql);
			for(int i=0; i < ds.Tables[0].Rows.Count;i++)
			{
				string id1=ds.Tables[0].Rows[i]["id"].ToString();
				if(sid=="")
				{
					sid=id1;
				}
				else
				{
					sid=sid+","+id1;
				}
				getalldeptid(id1);
			}
		}
		#endregion
	}
}

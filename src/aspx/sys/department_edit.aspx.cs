/*
 * Adds or edits one department row. Page_Load reads id and action from the query string. For
 * action=add, the id names the parent department, whose name and id prefill tb_updept and
 * hd_dept_id. Otherwise the id names the department itself, and its name, parent name and parent
 * id are loaded. The mode and id are kept in view state through isnew and deptid, so btnsave_Click
 * can insert or update after the postback.
 */
#region  Class Name: department_edit

#endregion

#region 引用的命名空间
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;
#endregion

namespace galdevio.aspx.sys
{
	/// <summary>
	/// department_edit 的摘要说明。

    /// </summary>
    public class department_edit:pagebase
	{
		public string msg;
		private csqlcon con=new csqlcon();
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button btnsave;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox tbDeptName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox tb_updept;
        protected System.Web.UI.WebControls.Button btn_dept;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hd_dept_id;
        private string sql;


        /// <summary>
        /// Kept in view state so the value survives postbacks. It reads as an empty string when it
        /// was never set.
        /// </summary>
        public string deptid
        {
            get
            {
                object obj = ViewState["DEPTID"];
                return ((obj == null) ? String.Empty : (string)obj);
            }
            set { ViewState["DEPTID"] = value; }
        }
        public string parentid
        {
            get
            {
                object obj = ViewState["parentid"];
                return ((obj == null) ? String.Empty : (string)obj);
            }
            set { ViewState["parentid"] = value; }
        }

        /// <summary>
        /// Defaults to true when view state has no entry, so a page that never ran the first-load
        /// branch treats a save as an insert.
        /// </summary>
        public bool isnew
        {
            get
            {
                object obj = this.ViewState["IsNew"];

                return ((obj == null) ? true : (bool)obj);
            }
            set { this.ViewState["IsNew"] = value; }
        }

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)

			{ 
				deptid = Page.Request.QueryString["id"];
                if (Page.Request.QueryString["action"] == "add")
                { 
					isnew = true;
                    // A missing or non-numeric id becomes 0 through SqlNumber. If no row matches,
                    // both parent fields are cleared.
                    OleDbDataReader dr = con.getdatareader("select * from t_system_department where id=" + SqlNumber(deptid));
                    if (dr.Read())
                    {
                        tb_updept.Text = dr["dept_name"].ToString();
                        hd_dept_id.Value = dr["id"].ToString();
                    }
                    else
                    {
                        tb_updept.Text = "";
                        hd_dept_id.Value = "";
                    }
                    dr.Close();
                    con.sqlcon.Close();
				}
				else
				{
					isnew = false;
                    // The subquery looks up the parent's name by parent_id. When no row matches,
                    // parent_name is null and is shown as empty text.
                    sql = "select a.id,a.dept_name,a.parent_id,(select dept_name from t_system_department  where id=a.parent_id) as parent_name,sort_id from t_system_department a where a.id=" + SqlNumber(deptid);
				
					OleDbDataReader dr=con.getdatareader(sql);

					if(dr.Read())

					{
						tbDeptName.Text=dr["dept_name"].ToString();
                        tb_updept.Text = dr["parent_name"].ToString();
                        hd_dept_id.Value = dr["parent_id"].ToString();
                    }
					dr.Close();	
					con.sqlcon.Close();
				}
			}
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		protected void btnsave_Click(object sender, System.EventArgs e)
		{
			
			string parentid=hd_dept_id.Value;  //parentid
			string deptname=tbDeptName.Text;

			// An empty hidden parent id is saved as parent 0.
			if(parentid==""||parentid==null)
				parentid="0";

			// Duplicate names are checked only on insert. The update branch writes the name as
			// typed.
			if(isnew)
			{
				OleDbDataReader dr=con.getdatareader("select id from t_system_department where dept_name='"+SqlText(deptname)+"'");
				if(dr.Read())
				{
					ShowMessage("部门名称已存在!");
					dr.Close();
					con.sqlcon.Close();
					return;
				}
				dr.Close();	
				con.sqlcon.Close();
                sql = "insert into t_system_department(parent_id,dept_name) values(" + SqlNumber(parentid) + ",'" + SqlText(deptname) + "')";
			}
			else
			{
                sql = "update t_system_department set dept_name='" + SqlText(deptname) + "',parent_id=" + SqlNumber(parentid) + " where id=" + SqlNumber(deptid);
			}

			try
			{
				con.executesql(sql);
				JavaScript_msg("alert('保存成功!');window.close();");
			}
			catch
			{
				msg="alert('保存失败!')";
			}
		}

		/// <summary>
		/// Doubles each single quote so the text stays inside one quoted SQL literal: a'b becomes
		/// a''b. Null stays null.
		/// </summary>
		private static string SqlText(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Turns the value into a plain integer or "0": "42" stays "42", "007" becomes "7", and
		/// "12a" or null becomes "0". Every number this page puts into SQL goes through here.
		/// </summary>
		private static string SqlNumber(string value)
		{
			long number;
			return long.TryParse(value, out number) ? number.ToString() : "0";
		}

	}
}

/*
 * Add-or-edit form for one staff record. On first load it binds the department list. With no id it
 * clears the fields for a new record; otherwise it loads the record by per_id. The id, new-record
 * flag and caller's department are kept in view state, so the save postback knows whether to
 * insert or update. Saving requires a staff number and a department and rejects a duplicate number
 * on insert. It builds the SQL with sqlquote from pagebase and runs it through csqlcon.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace galdevio.aspx.sys
{
	public class person_edit : galdevio.pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button bnt_Save;
		protected System.Web.UI.WebControls.Button bnt_Col;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtUserid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddl_dept;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txttel;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtmobile;
		protected System.Web.UI.WebControls.Label lblpwd;
		protected System.Web.UI.WebControls.TextBox txtPwd;
		protected System.Web.UI.WebControls.Button btn_pwd;

		csqlcon con=new csqlcon();
		public string   sql;
		/// <summary>
		/// per_id of the record being edited. "0" marks a new record, and an empty string means it
		/// has not been set yet.
		/// </summary>
		public string id
		{
			get{ 
				object o=this.ViewState["id"];
				if(o==null)
					return "";
				return (string)o;}
			set{this.ViewState["id"]=value;}
		}
		/// <summary>
		/// Chooses between insert and update in bnt_Save_Click. It is false when view state holds
		/// nothing.
		/// </summary>
		public bool isnew
		{	
			get{ 
				object o=this.ViewState["isnew"];
				if(o==null)
					return false;
				return (bool)o;}
			set{this.ViewState["isnew"]=value;}
		}
		
		/// <summary>
		/// Department passed in by the caller. For a new record it preselects ddl_dept.
		/// </summary>
		public string deptid
		{get
		 {
			 object o=this.ViewState["deptid"];
			 if(o==null)
				 return string.Empty;
			 return (string)o;
		 }
			set{this.ViewState["deptid"]=value;}
		}
		public string deptname
		{get
		 {
			 object o=this.ViewState["deptname"];
			 if(o==null)
				 return string.Empty;
			 return (string)o;
		 }
			set{this.ViewState["deptname"]=value;}
		}

	

		public string msg;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				init_dept();
				string idstr=Request.QueryString["id"];
				deptid=Request.Params["deptid"];
				deptname=Request.Params["deptname"];
				// A missing or empty id query value opens the form in new-record mode, which is
				// how person_list's add action arrives.
				if(idstr==""||idstr==null)
				{
					id="0";
					isnew=true;
					txtUserid.Text="";
					txtUserName.Text="";
					txttel.Text="";
					txtmobile.Text="";
					txtPwd.Text="";
					// deptid must be null or one of the bound ids, because ASP.NET throws when
					// SelectedValue is set to a value not in the list.
					ddl_dept.SelectedValue=deptid;
					
				}
				else{
					id=idstr;
					isnew=false;
					showinfo();
				}
			}
		}

		

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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
		#region init_dept
		/// <summary>
		/// Binds all departments ordered by id, showing dept_name with id as the value, and selects
		/// the first entry until a caller or record overrides it.
		/// </summary>
		private void init_dept()
		{
			string sql="select * from T_SYSTEM_DEPARTMENT order by ID";
			DataView dv=con.getdataview(sql,"a");
			ddl_dept.DataSource=dv;
			ddl_dept.DataTextField="dept_name";
			ddl_dept.DataValueField="id";
			ddl_dept.DataBind();
			ddl_dept.SelectedIndex=0;
		}
		#endregion
		/// <summary>
		/// The staff number box is disabled because the update matches on the view-state id, not on
		/// that box. The password box is cleared so that saving it blank keeps the stored password.
		/// When no row matches, the fields keep their defaults.
		/// </summary>
		public void showinfo()
		{ 
			sql="select * from t_system_person where per_id='"+sqlquote(id)+"'";
			OleDbDataReader dr= con.getdatareader(sql);
			if(dr.Read())
			{
				txtUserid.Enabled=false;
				txtUserid.Text=dr["per_id"].ToString();
				txtUserName.Text=dr["per_name"].ToString();
				txtPwd.Text="";
				ddl_dept.SelectedValue=dr["dept_id"].ToString();
				txtmobile.Text=dr["mobile"].ToString();
				txttel.Text=dr["tel"].ToString();
			}
			dr.Close();
			// The reader and the helper's shared connection are closed explicitly after each read.
			con.sqlcon.Close();

		}
		

		public void MySevr()
		{
			
		}

		#region bt_Save

		/// <summary>
		/// Validation failures raise an alert and save nothing. Otherwise the record is inserted
		/// when isnew is set and updated when it is not.
		/// </summary>
		protected void bnt_Save_Click(object sender, System.EventArgs e) {
           if (txtUserid.Text.Trim() == "")
           {
               ShowMessage("请输入员工编号!");
           }
           else if (ddl_dept.SelectedValue == "-1")
           {
               ShowMessage("请输入部门!");
           }
            else
            {
                if (isnew)
                {
                    // Checks for the typed staff number before inserting. The reader and
                    // connection are closed on both branches.
                    OleDbDataReader dr = con.getdatareader("select per_id from t_system_person where per_id='" + sqlquote(txtUserid.Text) + "'");
                    if (dr.Read())
                    {
                        ShowMessage("用户工号已存在！");

                        dr.Close();
                        con.sqlcon.Close();
                    }
                    else
                    {
                        dr.Close();
                        con.sqlcon.Close();

                        // The password is trimmed. dept_id is written without quotes as the
                        // numeric value selected in the list.
                        this.sql = "insert into t_system_person(per_id,per_name,pwd,dept_id,tel,mobile) values ('" + sqlquote(txtUserid.Text) + "','" + sqlquote(txtUserName.Text) + "','" + sqlquote(this.txtPwd.Text.Trim()) + "'," + ddl_dept.SelectedValue + ",'" + sqlquote(txttel.Text) + "','" + sqlquote(txtmobile.Text) + "')";
                       
                        try
                        {
                            con.executesql(sql);
                            this.JavaScript_msg("alert('保存成功!');window.close();");
                            // On success the alert is followed by window.close(), and isnew is
                            // cleared in view state.
                            isnew = false;
                        }
                        catch (System.Exception ex)
                        {
                            // A failed insert shows no alert; the exception propagates out of the
                            // click handler.
                            throw ex;
                        }

                    }

                }
                else
                {
                    // A blank password box writes pwd=pwd, which leaves the stored password
                    // unchanged; otherwise the trimmed text replaces it.
                    this.sql = "Update t_system_person set per_name='" + sqlquote(txtUserName.Text) + "',pwd=" + (this.txtPwd.Text.Trim() == "" ? "pwd" : "'" + sqlquote(this.txtPwd.Text.Trim()) + "'") + ",dept_id=" + ddl_dept.SelectedValue + ",tel='" + sqlquote(txttel.Text) + "',mobile='" + sqlquote(txtmobile.Text) + "' where per_id='" + sqlquote(this.id) + "'";
                    
                    try
                    {
                        con.executesql(sql);
                        // Unlike the insert branch, no script is registered here. The closing
                        // script is left in the public msg field.
                        msg="window.alert('保存成功!');window.close();";
                    }
                    catch (System.Exception ex)
                    {
                        throw ex;
                    }
                    }
            }
		}


		#endregion

		protected void btn_pwd_Click(object sender, System.EventArgs e)
		{
			// Switches the password box to single-line mode so that its text is visible.
			this.txtPwd.TextMode = TextBoxMode.SingleLine;
		}
	}
}

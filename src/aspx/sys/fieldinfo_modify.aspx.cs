/*
 * Edits or creates one t_system_baseinfo row in a dialog. Page_Load decides from the id query
 * value whether the record is new, keeps that and the id in view state, prefills the type from
 * typeid and loads any existing row through showinfo. Save validates the fields, then inserts or
 * updates with quote-escaped text and integer-checked numbers.
 */
namespace galdevio.aspx.sys
{
	using System;

	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class fieldinfo_modify : pagebase
	{
	
	
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button bnt_Save;
		protected System.Web.UI.WebControls.Button bnt_return;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox tb_info_type;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox tb_info_name;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox tb_info_desc;
		protected System.Web.UI.WebControls.Label lbl_info_code;
		protected System.Web.UI.WebControls.TextBox tb_info_code;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox tb_sort_id;
		protected System.Web.UI.WebControls.Button bnt_Col;
		public string msg;
		public string sql;
		
		public bool isnew
		{
			get
			{
				object ob=ViewState["isnew"];
				if(ob==null) return true; else return (bool)ob;
			}
			set
			{
				ViewState["isnew"]=value;
			}
		}
		public string deptid
		{
			get
			{
				object ob=ViewState["deptid"];
				if(ob==null) return string.Empty; else return (string)ob;
			}
			set
			{
				ViewState["deptid"]=value;
			}
		}
		public string id
		{
			get
			{
				object ob=ViewState["id"];
				if(ob==null) return string.Empty; else return (string)ob;
			}
			set
			{
				ViewState["id"]=value;
			}
		}


	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{		
				// Without an id the page starts a new record under id 0; with one it edits that
				// row.
				if(Request.QueryString["id"]==null || Request.QueryString["id"].ToString()=="")
				{
					id="0";
					isnew=true;
				}
				else
				{
					id=Request.QueryString["id"].ToString();
					isnew=false;
				}

				// typeid only presets the type field; showinfo overwrites it when a row with this
				// id exists.
				if(Request.Params["typeid"]!=null && Request.Params["typeid"].ToString()!="")
				{
					tb_info_type.Text=Request.Params["typeid"].ToString();
				}

				showinfo();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		
		private void InitializeComponent()
		{
		}
		csqlcon con=new csqlcon();

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string s)
		{
			// Doubles single quotes so a value stays inside its SQL string literal; null becomes
			// an empty string.
			return s==null ? "" : s.Replace("'","''");
		}

		public void showinfo()
		{
			int idValue;
			// A non-numeric id leaves idValue at 0; when no row matches, the fields keep what
			// Page_Load put in them.
			int.TryParse(id,out idValue);
			string ssql="select * from t_system_baseinfo where id="+idValue;
			System.Data.OleDb.OleDbDataReader dr=con.getdatareader(ssql);

			if (dr.Read())
			{
				tb_info_type.Text=dr["info_type"].ToString();
				tb_info_name.Text=dr["info_name"].ToString();
				tb_info_desc.Text=dr["info_desc"].ToString();
				tb_info_code.Text=dr["info_code"].ToString();
				tb_sort_id.Text=dr["sort_id"].ToString();
			}
			dr.Close();
			con.sqlcon.Close();
		}

		protected void bnt_Save_Click(object sender, System.EventArgs e)
		{
			string info_type=tb_info_type.Text.Trim();
			if (info_type=="" || info_type==null)
			{
				ShowMessage("请输入信息类型!");
				return;
			}
			string info_name=tb_info_name.Text.Trim();
			if (info_name=="" || info_name==null)
			{
				ShowMessage("请输入信息值!");
				return;
			}
            			
			string info_desc=tb_info_desc.Text;			
			string info_code=tb_info_code.Text;
			string sort_id=tb_sort_id.Text;
			// A blank sort order is saved as 0; anything that is not an integer stops the save.
			if(sort_id=="")	sort_id="0";
			int sortValue;
			if(!int.TryParse(sort_id,out sortValue))
			{
				ShowMessage("保存失败!");
				return;
			}
			if (isnew==true)
			{
				sql="insert into t_system_baseinfo(info_type,info_name,info_desc,sort_id,info_code) values ('"+ SqlText(info_type)+"','"+SqlText(info_name)+"','"+SqlText(info_desc)+"',"+sortValue+",'"+SqlText(info_code)+"')";
				try
				{
					con.executesql(sql);
					ShowMessage("保存成功!");
					// After the first insert the page switches to update mode and takes max(id) as
					// the new row's id, so a second click updates that row instead of inserting
					// again.
					isnew=false;									
					id=con.getdataset("select max(id) from t_system_baseinfo").Tables[0].Rows[0][0].ToString();
				}
				catch(Exception ex)
				{
					// The insert path shows the database error text; the update path shows only
					// the generic message.
					ShowMessage("保存失败!"+ex.Message);
				}
			}
			else
			{
				int idValue;
				// id comes from view state; a non-numeric value stops the update.
				if(!int.TryParse(id,out idValue))
				{
					ShowMessage("保存失败!");
					return;
				}
				sql="update t_system_baseinfo set info_type='"+ SqlText(info_type)+"',info_name='"+SqlText(info_name)+"',info_desc='"+SqlText(info_desc)+"',sort_id="+sortValue+",info_code='"+SqlText(info_code)+"' where id="+idValue;
				try
				{
					con.executesql(sql);
					ShowMessage("保存成功!");
				}
				catch
				{
					ShowMessage("保存失败!");
				}
			}	
		}
	}
}

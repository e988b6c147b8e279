/*
 * Builds the left-hand menu as an HTML string in strHtml for the page to render. Top-level rows of
 * t_system_menu (farther_id 0) become section headers, and each one's child rows become links into
 * the main frame. Both levels follow sort_id. Page_Load runs this only when the inherited user has
 * an id, and any exception leaves strHtml empty.
 */
namespace galdevio
{
	using System;
    using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

    /// <summary>
    /// Summary description for list.
    /// </summary>
    public class list : pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		csqlcon con=new csqlcon();
		public string userid="";
		public string strHtml="";
        public string msg="";
        public string s_sex="";
		public string s_name="";
		public string menuId="";
		/// <summary>
		/// Counts the sections emitted so far. It numbers the menu(n) click handler and the
		/// submenu_n cell id, so each header toggles its own block.
		/// </summary>
		public int num=0;
		protected void Page_Load(object sender, System.EventArgs e)
		{	


			userid=per.Userid;
			if(userid!=null&&userid!="")
			{
				try
				{
					createhtml();
				}
				catch
				{ 
					
				}
			}

		}

#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		private void createhtml()
		{
			string subtitle="";
			string subtitleUrl="";
			string html="";
			string title="";
			string name=per.Username;
			if(name!=null&&name!="")
			{ 
				s_name=name;
			}

			string sql="select * from t_system_menu where farther_id=0 order by sort_id";
			
			DataSet ds=con.getdataset(sql);
			string ua=this.role_id;//角色编号 拼接sql 常用
			if(ua==""||ua==null)
			{ 
				ua="''";
			}
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{ 
				title=ds.Tables[0].Rows[i]["MENU_NAME"].ToString();					
				string id=ds.Tables[0].Rows[i]["ID"].ToString();	
			
									
				string sqlA="select * from t_system_menu where  farther_id="+id+"  order by sort_id";

				DataSet dsA=con.getdataset(sqlA);
				subtitle="";
				// A top item with no children adds nothing and does not advance num. Example: tops
				// A, B and C with 2, 0 and 1 children give menu(0) for A, menu(1) for C, and no
				// markup for B.
				if(dsA.Tables[0].Rows.Count>0)
				{ 
					html = html + "<table width='164' border='0' cellspacing='0' cellpadding='0'><tr><td width='2'></td><td width='161'><table width='161' border='0' cellspacing='0' cellpadding='0'><tr><td width='161' height='28' background='../Image/titlelift.jpg' onclick=menu(" + num + ") style='CURSOR:hand'><table width='161' border='0' cellspacing='0' cellpadding='0'><tr><td colspan='2' height='5'></td></tr><tr><td width='25'></td><td width='136' class='Menu_Title'>&nbsp;&nbsp;" + title + "</td></tr></table></td></tr>";

					subtitle = "<tr><td height='68' bgcolor='#E0ECFC' id='submenu_" + num + "' style='DISPLAY: block;'><table width='90%' align='center'> ";
					num++;

					for(int g=0;g<dsA.Tables[0].Rows.Count;g++)
					{ 
						// Each link appends ?menuId=<child id> to the child's url and passes "top
						// title,child title" to ShowSession on click.
						subtitleUrl=dsA.Tables[0].Rows[g]["url"].ToString();//URL
						string titleA=dsA.Tables[0].Rows[g]["MENU_NAME"].ToString();
						string ida=dsA.Tables[0].Rows[g]["id"].ToString();

						// Children with an empty url are skipped. The section is still emitted
						// even when none of its children has a url.
						if (subtitleUrl != "" && subtitleUrl != null)
						{
							//记录在会话中，用于页面跳转
							subtitle = subtitle + "<tr><td height='22'>&nbsp;&nbsp;&nbsp;&nbsp;<img src='../Image/icon.gif' width='8' height='9'>&nbsp;<a href=" + subtitleUrl + "?menuId=" + ida + " target='main' onclick=ShowSession(\"" + title + "," + titleA + "\") >" + titleA + "</a></td></tr>";
						}
					}
					subtitle = subtitle + " </table></td></tr></table></td></tr></table>";
				}
				html=html+subtitle;

			}

			strHtml=html;
		}
	}
}

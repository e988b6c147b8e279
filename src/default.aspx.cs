/*
 * Login page. Submit1_ServerClick checks the typed user and password against t_system_person and
 * fills a perinfo with name, id and department. It then issues the forms-authentication ticket,
 * collects the user's role codes and stores the perinfo in Session["per"]. Finally it redirects:
 * users with the system role go to the main frame, users whose flag is 1 go to the password page
 * with flag=1, and everyone else goes to the gz query grid.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Management;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace galdevio
{
	/// <summary>
	/// 登录页。
	/// </summary>
	public class _default : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlInputText tb_user;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlInputPassword tb_password;
		protected System.Web.UI.WebControls.Label lbmsg;
		protected System.Web.UI.WebControls.Button btn_ok;
		protected System.Web.UI.WebControls.Button btn_cancel;
		protected System.Web.UI.WebControls.Label lb_copy;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		private csqlcon con=new csqlcon();
		public string msg="";
		private perinfo per=new perinfo();
		private DES des=new DES();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				tb_user.Value="";
				tb_password.Value="";
			}
			// Set on every request, postbacks included.
			Session["title"]="工资条查询系统";
			lb_copy.Text="示例软件有限公司 版权所有";
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Unload += new System.EventHandler(this._default_Unload);
		}
		#endregion

		/// <summary>
		/// Uses WMI classes to write three things straight into the response: the processor id of
		/// each CPU, the model of each disk drive, and the MAC address of each IP-enabled network
		/// adapter.
		/// </summary>
		protected void getinfo()
		{
			string cpuid="";
			ManagementClass cpu=new ManagementClass("Win32_Processor");
			foreach(ManagementObject mo in cpu.GetInstances())
			{
				cpuid=mo.Properties["ProcessorId"].Value.ToString();
				Response.Write("cpu序列号："+cpuid.ToString());
			}

			ManagementClass disk=new ManagementClass("Win32_DiskDrive");
			foreach(ManagementObject mo in disk.GetInstances())
			{
				string model=(string)mo.Properties["Model"].Value;
				Response.Write("硬盘序列号："+model.ToString());
			}

			ManagementClass adapter=new ManagementClass("Win32_NetworkAdapterConfiguration");
			foreach(ManagementObject mo in adapter.GetInstances())
			{
				if((bool)mo["IPEnabled"])
					Response.Write("MAC address\t"+mo["MacAddress"].ToString());
				mo.Dispose();
			}
		}

		protected void Submit1_ServerClick(object sender, System.EventArgs e)
		{
			string sql;
			string flag="";
			string user=tb_user.Value;
			// A user name containing a single quote or "--" is refused before any query runs. It
			// gets the same message as a wrong password.
			if(user.IndexOf("'")<0 && user.IndexOf("--")<0)
			{
				string pwd=tb_password.Value.Trim();
				if(user=="")
				{
					msg="alert('请输入用户名!')";
				}
				else
				{
					// Both values go through SqlText. The password is trimmed first, but the user
					// name is not.
					sql="select per_id,per_name,pwd,flag,dept_id from t_system_person where per_id='"+SqlText(user)+"' and pwd='"+SqlText(pwd)+"'";
					OleDbDataReader dr=con.getdatareader(sql);
					try
					{
						try
						{
							if(dr.Read())
							{
								per.Username=dr["per_name"].ToString();
								per.Userid=user;
								per.Deptid=dr["dept_id"].ToString();
								// Kept for the redirect below, where a flag of 1 sends the user to
								// change the password.
								flag=dr["flag"].ToString();
								dr.Close();
								con.sqlcon.Close();
								FormsAuthentication.RedirectFromLoginPage(user,false);
							}
							else
							{
								msg="alert('用户名或密码输入错误，请重输入!')";
								return;
							}
						}
						catch
						{
							msg="alert('用户名或密码输入错误，请重输入!')";
						}
					}
					finally
					{
						// The reader and connection are closed in every case, including after a
						// successful read that already closed them.
						dr.Close();
						con.sqlcon.Close();
					}

					ArrayList roles=new ArrayList();
					// Joins role assignments to base-info rows by id, giving one info_code for
					// each role the user holds. The value "system" in this list decides the first
					// redirect.
					sql="select r.per_id,b.info_code  from t_system_role_user r,t_system_baseinfo b where r.role_id=b.Id and r.per_id='"+SqlText(user)+"'";
					OleDbDataReader drRole=con.getdatareader(sql);
					try
					{
						while(drRole.Read())
						{
							roles.Add(drRole["info_code"].ToString());
						}
						per.Rolelst=roles;
					}
					catch
					{
						drRole.Close();
						con.sqlcon.Close();
					}
					drRole.Close();
					con.sqlcon.Close();

					Session["per"]=per;
					// The checks run in order, so a system user goes to the main frame even when
					// flag is 1.
					if(roles.Contains("system"))
						Page.Response.Redirect("frame/main.aspx");
					else if(flag=="1")
						Page.Response.Redirect("aspx/gz/changepassword.aspx?flag=1");
					else
						Page.Response.Redirect("aspx/gz/gz_query_grid.aspx");
				}
			}
			else
			{
				msg="alert('用户名或密码输入错误，请重输入!')";
			}
		}

		protected void _default_Unload(object sender, System.EventArgs e)
		{
		}

		protected void btn_cancel_Click(object sender, System.EventArgs e)
		{
			tb_user.Value="";
			tb_password.Value="";
		}

		private static string SqlText(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
	}
}

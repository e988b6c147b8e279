/*
 * Changes the signed-in user's password. Page_Load reads the flag query value into sflag and
 * queues a first-use alert when it is 1. Button1_Click checks the typed old password against the
 * stored row and rejects a new password that equals the old one or differs from its repeat. It
 * then updates pwd and sets flag to 2. Messages go either into msg or straight into the response
 * as a script block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace galdevio.aspx
{
	/// <summary>
	/// changepassword 的摘要说明。
	/// </summary>
	public class changepassword : pagebase
	{
		public string msg;
		private string sflag;
		private csqlcon con=new csqlcon();
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			string url=Page.Request.RawUrl;
			// This matches only when flag is the first query parameter. "?flag=1" matches, but
			// "?a=2&flag=1" does not, which leaves sflag null.
			if(url.IndexOf("?flag")>0)
			{
				sflag=Page.Request.Params["flag"].ToString();
				if(sflag=="1")
				{
					msg="alert('初次使用请修改密码!')";
				}
			}
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			string oldpwd=TextBox1.Text;
			string newpwd=TextBox2.Text;
			string repwd=TextBox3.Text;
			// The row is looked up by the inherited user id, with quotes doubled by SqlText. The
			// typed old password is then compared with the pwd column exactly as stored.
			string sql="select * from t_system_person where per_id='"+SqlText(per.Userid.ToString())+"'";
			DataSet ds=con.getdataset(sql);

			if(oldpwd!=ds.Tables[0].Rows[0]["pwd"].ToString())
			{
				Response.Write("<script language=javascript>window.alert('旧密码输入错误!');</script>");
			}
			else if(oldpwd==newpwd)
			{
				msg="alert('新密码不能和旧密码相同!')";
			}
			else if(newpwd!=repwd)
			{
				Response.Write("<script language=javascript>window.alert('重复输入密码必须一致!');</script>");
			}
			else
			{
				// The where clause repeats the old password, so the row changes only if that
				// password still matches when the update runs. Setting flag to 2 clears the
				// first-use state that flag 1 triggers at login.
				string updatesql="update t_system_person set pwd='"+SqlText(newpwd)+"',flag='2' where per_id='"+SqlText(per.Userid.ToString())+"' and pwd='"+SqlText(oldpwd)+"'";
				try
				{
					con.executesql(updatesql);
					Response.Write("<script language=javascript>window.alert('密码修改成功!');</script>");
				}
				catch
				{
					Response.Write("<script language=javascript>window.alert('密码修改失败!');</script>");
					return;
				}
				// Page_Load also runs on this postback and sets sflag again from the URL, so the
				// redirect happens only when the page URL still carries flag=1.
				if(sflag=="1")
				{
					Page.Response.Redirect("../gz/gz_query_grid.aspx");
				}
			}
		}

		protected void Button2_Click(object sender, System.EventArgs e)
		{
			TextBox1.Text="";
			TextBox2.Text="";
			TextBox3.Text="";
		}

		public string md5(string str,int code)
		{
			if(code==16)
			{
				return FormsAuthentication.HashPasswordForStoringInConfigFile(str,"MD5").ToLower().Substring(8,16);
			}
			else if(code==32)
			{
				return FormsAuthentication.HashPasswordForStoringInConfigFile(str,"MD5").ToLower();
			}
			else
				return "00000000000000000000000000000000";
		}

		private static string SqlText(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
	}
}

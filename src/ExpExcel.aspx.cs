using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace galdevio
{
	/// <summary>
	/// Summary description for ExpExcel.
	/// </summary>
    public class ExpExcel : pagebase
	{
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label lblTit;
		protected System.Web.UI.WebControls.DataGrid dg;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				lblTit.Text=Request.Params["Tit"];
				try
				{
					if(BindData()==0)
					{
						ShowMessage("数据不存在,可能需要重新查询！");
						return;
					}
				}
				catch
				{
					ShowMessage("出现异常,确认是否操作正确或重新查询！");
					return;
				}
				//以文件流输出---
				Response.ContentType="application/vnd.ms-excel";
				// These headers are set only after a successful bind, so the rendered grid HTML is
				// sent as a download named ExpExcel.xls. The early returns above leave the page
				// served normally with the message.
				Response.AddHeader("Content-Disposition", "attachment; filename=ExpExcel.xls");
			}
		}

		/// <summary>
		/// Returns 1 after binding the grid to the DataView cached under the current user id, and 0
		/// when nothing is cached for that user. A cached value of another type throws at the cast,
		/// and Page_Load turns that into a message.
		/// </summary>
		private int BindData()
		{
			if(Cache[per.Userid]!=null)
			{ 
				DataView dv=(DataView)Cache[per.Userid];
				dg.Visible=true;
				dg.DataSource=dv;
				dg.DataBind();
				return 1;
			}
			else
				return 0;
		}

		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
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
		
	}
}

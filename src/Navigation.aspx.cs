/*
 * Shows a location trail built from the sTitle and sDetail query values. On the first load it
 * copies them into view state and the public fields, then writes an encoded "title->detail" text
 * into Label2.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace galdevio
{
	/// <summary>
	/// Navigation 的摘要说明。
	/// </summary>
	public class Navigation : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		public string strTitle;
		public string strDetail;
		private csqlcon con=new csqlcon();

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// A missing sTitle reads as null, not as an empty string, so it passes this check. The
			// null test below then leaves the label empty.
			if(!Page.IsPostBack && Request.QueryString["sTitle"]!="")
			{
				ViewState["strTitle"]=Request.QueryString["sTitle"];
				ViewState["strDetail"]=Request.QueryString["sDetail"];
				strTitle=Request.QueryString["sTitle"];
				strDetail=Request.QueryString["sDetail"];
				// Example: sTitle=Pay with sDetail=List gives " Pay->List", and with no sDetail
				// the text is " Pay". Both parts are HTML-encoded before display.
				Label2.Text=strTitle!=null ? " "+HttpUtility.HtmlEncode(strTitle)+(strDetail!=null ? "->"+HttpUtility.HtmlEncode(strDetail) : String.Empty) : String.Empty;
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
	}
}

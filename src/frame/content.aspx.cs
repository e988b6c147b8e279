/*
 * Code-behind for the main frame's content page; it declares a form and an image and does nothing
 * on load.
 */
namespace galdevio.frame
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	/// <summary>
	///		主程序的主页面
	/// </summary>
	public class content : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Image Image1;
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}

namespace galdevio
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for bottom.
	/// </summary>
	public class bottom : pagebase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label lbl;
        protected System.Web.UI.WebControls.Label Label1;

		/// <summary>
		/// Set on every request, postbacks included, so the label shows the text whether or not its
		/// view state is kept.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			lbl.Text="示范软件工作室 版权所有";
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
		///	Required method for Designer support - do not modify
		///	the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}

/*
 * Hooks the application and session lifecycle events for the site. Every handler is empty, so the
 * only work done here is creating a component container when the application object is
 * constructed.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace galdevio
{
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		private System.ComponentModel.IContainer components = null;

		public Global()
		{
			InitializeComponent();
		}

		protected void Application_Start(object sender, EventArgs e)
		{
		}

		protected void Session_Start(object sender, EventArgs e)
		{
		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{
		}

		protected void Application_EndRequest(object sender, EventArgs e)
		{
		}

		protected void Application_AuthenticateRequest(object sender, EventArgs e)
		{
		}

		protected void Application_Error(object sender, EventArgs e)
		{
		}

		protected void Session_End(object sender, EventArgs e)
		{
		}

		protected void Application_End(object sender, EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Creates the container held in components. Nothing is added to it here, and the
		/// constructor calls this once for each application instance.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}

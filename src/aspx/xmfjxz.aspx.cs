/*
 * Sends a file from the upfile folder as a download, choosing it by the file query value.
 * Page_Load maps the name to a server path, and FileDownload writes that file to the response as
 * an attachment and then ends the request.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.IO;

namespace galdevio.aspx
{
	/// <summary>
	/// xmfjxz 的摘要说明。
	/// </summary>
	public class xmfjxz : System.Web.UI.Page
	{
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Path.GetFileName keeps only the last segment of the query value, so x/y/report.doc
			// becomes report.doc.
			string AttachFullPath=this.Page.MapPath("../upfile/" + Path.GetFileName(Request.QueryString["file"]));
			
			FileDownload(AttachFullPath);


		}


	    private void FileDownload(string FullFileName)//FileDownload方法的参数为所要下载文件的下载完整路径
        {   
			//实例化新的FileInfo对象
            FileInfo FI=new FileInfo(FullFileName);//下载路径为:该文件在该服务器上的完整路径
   
			#region ExpFile
			// Headers and buffered output are cleared first, so only the file bytes and the
			// headers set below reach the client.
			Response.Clear();//清空临时缓存数据
            Response.ClearHeaders();//清空页头信息
            Response.Buffer=false;//不启用缓冲区
            Response.ContentType="application/octet-stream";//设置内容类型为二进制流
            //设置以附件的方式发送文件信息,并设置文件名
            Response.AppendHeader("Content-Disposition","attachment;filename="+ HttpUtility.UrlEncode(FI.Name,System.Text.Encoding.UTF8));
            // FileInfo.Length throws FileNotFoundException when no file exists at the mapped path.
            Response.AppendHeader("Content-Length",FI.Length.ToString());//设置要传输的数据流大小              
            Response.WriteFile(FI.FullName);//以流的方式写入文件      
            Response.Flush();//向输出流发送且清空所有缓存区               
            // Response.End stops the page here, so nothing rendered afterwards is appended to the
            // file.
            Response.End();//停止当前页面的执行             
            #endregion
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

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}

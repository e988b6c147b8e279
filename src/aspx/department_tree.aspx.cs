/*
 * Shows departments as a tree so the user can pick one and hand its ID and name back to the window
 * that opened this page. On the first request the tree is built from t_system_department,
 * recursing by parent_id. A node click raises the tree's selection event, whose handler copies the
 * node's text and ID into deptname and deptid. The confirm and cancel handlers then put a closing
 * script in msg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;

namespace galdevio.aspx
{
	/// <summary>
	/// department_tree 的摘要说明。
	/// </summary>
	public class department_tree : pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button Button1;

		private csqlcon con=new csqlcon();
		public string msg="";
		protected Microsoft.Web.UI.WebControls.TreeView tvDepart;
		public string deptid;
		public string deptname;
		protected System.Web.UI.WebControls.Button btn_cancel;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				this.tvDepart.Nodes.Clear();
				BuildTree(0,null);
			}
			// Clicking a node queues the server-side selection event with the clicked node's
			// index, so the next postback runs tvDepart_SelectedIndexChange.
			tvDepart.Attributes["onclick"] = "javascript: if(this.clickedNodeIndex != null)this.queueEvent('onselectedindexchange', '' + ',' + this.clickedNodeIndex)";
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
			this.tvDepart.SelectedIndexChange += new Microsoft.Web.UI.WebControls.SelectEventHandler(this.tvDepart_SelectedIndexChange);
		}
		#endregion
		/// <summary>
		/// Adds each row whose parent_id equals intFather under pNode, or as a root when pNode is
		/// null, ordered by sort_id, then recurses on that row's ID. For example, BuildTree(0,null)
		/// makes the parent_id 0 rows roots, and a root with ID 3 then gains the rows whose
		/// parent_id is 3. The whole table is read again on every call.
		/// </summary>
		private void BuildTree(int intFather,Microsoft.Web.UI.WebControls.TreeNode pNode)
		{
			string findex=@"parent_id = "+intFather.ToString();
			string nsortcol=@"sort_id";
			string sql="select * from t_system_department";
			DataSet ds=this.con.getdataset(sql);
			
			DataRow[] drs=ds.Tables[0].Select(findex,nsortcol);
			foreach(DataRow dr in drs)
			{
				Microsoft.Web.UI.WebControls.TreeNode childNode =new Microsoft.Web.UI.WebControls.TreeNode ();
				childNode.Text =dr["dept_Name"].ToString();
				childNode.NodeData =dr["ID"].ToString();
				if(pNode==null)
				{
					tvDepart.Nodes.Add(childNode);
					// Roots start expanded and deeper levels start collapsed.
					childNode.Expanded =true;
				}
				else
				{
					pNode.Nodes.Add(childNode);
					childNode.Expanded =false;
				}
				// ID must hold an integer, since int.Parse throws otherwise.
				BuildTree(int.Parse(dr["ID"].ToString()),childNode);
			}
		}

		private void tvDepart_SelectedIndexChange(object sender, Microsoft.Web.UI.WebControls.TreeViewSelectEventArgs e)
		{
			deptname=tvDepart.GetNodeFromIndex(tvDepart.SelectedNodeIndex).Text;
			deptid=tvDepart.GetNodeFromIndex(tvDepart.SelectedNodeIndex).NodeData;
		}


		protected void Button1_Click(object sender, System.EventArgs e)
		{
		   // Emits a script that returns an object with the selected ID and Name through
		   // window.returnValue and closes the window.
		   msg= @"var ret = new Object();ret.ID='"+deptid+"';ret.Name='"+deptname+"'; window.returnValue =ret;window.close();";
		}

		protected void btn_cancel_Click(object sender, System.EventArgs e)
		{
			// Cancel returns the same shape with empty ID and Name.
			msg="var ret = new Object();ret.ID='';ret.Name=''; window.returnValue =ret;window.close();";
		}
	}
}

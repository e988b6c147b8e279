/*
 * Maintains the distinct info_type values of t_system_baseinfo, showing each as a root node that
 * links to fieldinfo.aspx with the type in typeId. The tree is built once, on the first request.
 * Adding a type inserts a row and appends a node in place. Deleting or renaming a type changes
 * every row with that info_type and then reloads the page. Each handler reports its outcome by
 * putting an alert script in msg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data.OleDb;


namespace galdevio.aspx.sys
{
	/// <summary>
	/// baseinfo1 的摘要说明。
	/// </summary>
	public class baseinfo1 : pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button btn_add;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btn_save;
		protected System.Web.UI.WebControls.Label lbl_base_type;
		protected System.Web.UI.WebControls.TextBox tb_info_type;
		protected Microsoft.Web.UI.WebControls.TreeView tvBase;

		protected void Page_Load(object sender, System.EventArgs e)
		{

			if (!this.IsPostBack)
			{		
				tvBase.Nodes.Clear();
				BuildTree0();
				// Returning false from the confirm dialog cancels the delete postback.
				this.btnDelete.Attributes.Add("onClick","javascript:return confirm('操作会同时删除子类型和此基础类型,且不可恢复。确定要删除吗？');");
			}
		}

		/// <summary>
		/// Adds a node named name under pNode, or as a root when pNode is null, then one child per
		/// distinct info_type, each linking to fieldinfo.aspx.
		/// </summary>
		private void BuildTree(string name,Microsoft.Web.UI.WebControls.TreeNode  pNode)
		{
			Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
			node.Text = name;
			node.NodeData =name;
			if (pNode == null)
				tvBase.Nodes.Add(node);
			else
				pNode.Nodes.Add(node);

			node.Expanded = true;

			string str;
			str = "select distinct info_type from t_system_baseinfo ";
			DataSet ds = con.getdataset(str);
			DataRow[] drs = ds.Tables[0].Select();
			foreach(DataRow dr in drs)
			{
				string value = dr["info_type"].ToString();
				Microsoft.Web.UI.WebControls.TreeNode child = new Microsoft.Web.UI.WebControls.TreeNode();
				child.Text = dr["menu_name"].ToString();
				child.NodeData =value;
				node.Nodes.Add(child);
				child.Expanded = true;
				child.NavigateUrl = "fieldinfo.aspx?typeId="+HttpUtility.UrlEncode(value)+"";
			}
		}

		private void BuildTree0()
		{
			string str;
			// DISTINCT yields one row per type however many rows share it, and the roots come out
			// sorted by info_type.
			str = "select distinct info_type from t_system_baseinfo order by info_type";
			DataSet ds = con.getdataset(str);
			DataRow[] drs = ds.Tables[0].Select();
			foreach(DataRow dr in drs)
			{
				string value = dr["info_type"].ToString();
				Microsoft.Web.UI.WebControls.TreeNode child = new Microsoft.Web.UI.WebControls.TreeNode();
				child.Text = value;
				child.NodeData =value;
				tvBase.Nodes.Add(child);
				child.Expanded = true;
				// UrlEncode keeps spaces, ampersands and similar characters in a type name from
				// breaking the typeId query value.
				child.NavigateUrl = "fieldinfo.aspx?typeId="+HttpUtility.UrlEncode(value)+"";
			}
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

		}
		#endregion

		private csqlcon con=new csqlcon();
		public string msg;
		public string url;

		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			string strType=tb_info_type.Text.Trim();//需要判断是否已经存在了
			// A name that is empty after trimming ends the handler with no message.
			if(strType.Length==0)
				return ;
			// Single quotes are doubled, so a'b becomes 'a''b' in the SQL literal.
			string strSQL="select * from t_system_baseinfo where info_type='"+strType.Replace("'","''")+"'";
			DataTable dtTable=this.con.getdatatable(strSQL,"a");
			// Any existing row with this info_type counts as a duplicate, so no second type of the
			// same name is inserted.
			if(dtTable.Rows.Count>0)
			{
				this.msg="alert('该类型已经存在!')";
			}
			else
			{
				strSQL=" insert into t_system_baseinfo(info_type) values('"+strType.Replace("'","''")+"')";
				try
				{					
					con.executesql(strSQL);
					this.msg="alert('保存成功!')";
				}
				catch(Exception ex)
				{					
				   this.msg="alert('保存失败!')";
				   // Returning here keeps the tree from gaining a node for a type that was not
				   // saved.
				   return;
				}

				#region 新增后刷新树结构
				Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
				node.Text = strType;
				node.NodeData =strType;
				node.NavigateUrl = "fieldinfo.aspx?typeId="+HttpUtility.UrlEncode(strType)+"";
				this.tvBase.Nodes.Add(node);
				// The new node becomes the selected one, so Delete or Modify act on it without
				// another click.
				this.tvBase.SelectedNodeIndex=node.GetNodeIndex();
				#endregion
			}

		}

		#region 部门删除
		private void sqlDeleteID(string id)
		{
			// Deletes the single department row with this id.
			string strsql ="delete t_system_department where id='"+id.Replace("'","''")+"'";

			con.executesql(strsql);

		}
		public string sid = "";
		/// <summary>
		/// Collects the IDs of all departments below id, depth first, as a comma-separated list
		/// appended to sid. For example, children 5 and 6, with 9 under 5, give "5,9,6". sid is not
		/// reset here, so repeated calls within one request keep appending.
		/// </summary>
		private void allid(string id)
		{
			string strsql = "select * from t_system_department where parent_id='"+id.Replace("'","''")+"'";
			DataSet ds = con.getdataset(strsql);
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				string nid=ds.Tables[0].Rows[i]["id"].ToString();

				if(sid=="")
				{
					sid = nid;
				}
				else
				{
					sid = sid +","+nid;
				}
				allid(nid);				
			}
		}
		#endregion

		protected void btnDelete_Click(object sender, System.EventArgs e)
		{
			// An empty SelectedNodeIndex means no node is selected.
			if( this.tvBase.SelectedNodeIndex==string.Empty )
			{
				this.msg="alert('请选择一个类型!')";
			}
			else
			{
				string strType=this.tvBase.GetNodeFromIndex(tvBase.SelectedNodeIndex).Text;

				// The type is matched by the node's text, and this one name is refused.
				if(strType=="角色类型")
				{
					ShowMessage("该类型不能删除!");
					return ;
				}

				try
				{
					con.executesql(@"delete from t_system_baseinfo where info_type ='"+strType.Replace("'","''")+"'");
					// After deletion the page reloads to drop the node, and the parent's fieldinfo
					// frame goes back to fieldinfo.aspx with no type.
					this.msg="alert('删除成功!'); window.location=window.location.href;parent.frames.fieldinfo.location='fieldinfo.aspx'";
					
				}
				catch(Exception ex)
				{
					this.msg="alert('删除失败!')";
				} 

			}

		}


		protected void btnModify_Click(object sender, System.EventArgs e)
		{
			//修改类型名称
			string strOldType=this.tvBase.GetNodeFromIndex(tvBase.SelectedNodeIndex).Text;
			string strNewType=this.tb_info_type.Text.Trim();
			if(strNewType.Length==0)
				return;

			try
			{
				// Renames the type by rewriting info_type on every row with the old name; the
				// reload then rebuilds the tree under the new name.
				con.executesql(@"update t_system_baseinfo set info_type='"+strNewType.Replace("'","''")+"' where info_type ='"+strOldType.Replace("'","''")+"'");
				this.msg="alert('修改成功!');window.location=window.location.href;";
			}
			catch(Exception ex)
			{
				this.msg="alert('修改失败!')";
			} 

		}
	}
}

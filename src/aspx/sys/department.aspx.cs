/*
 * Shows the department table as a tree and handles adding, editing and deleting departments.
 * BuildTree recurses from parent_id 0, giving each node its row ID in NodeData and a link to the
 * person list. Add and modify only compose a modal-dialog URL in url. Delete gathers the selected
 * department and all its descendants into the view-state list sid, removes those departments and
 * their persons, and reports the outcome as script in msg.
 */
namespace galdevio.aspx.sys
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;

	public class department : pagebase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnModify;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected Microsoft.Web.UI.WebControls.TreeView tvDept;

		csqlcon con=new csqlcon();
		public string msg;
		public string url;
		string sql="";
		/// <summary>
		/// Comma-separated department IDs built during a delete; reads as empty when never set.
		/// </summary>
		public string sid
		{
			set
			{
				ViewState["sid"]=value;
			}
			get
			{
				object ob=ViewState["sid"];
				if(ob==null) return ""; else return(string)ob;
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				tvDept.Nodes.Clear();
				BuildTree(0,null);
				btnDelete.Attributes.Add("onClick","javascript:return confirm('操作会同时删除子部门和此部门人员,且不可恢复。确定要删除吗？');");

			}
		}

		/// <summary>
		///  构造树型目录
		/// </summary>
		/// <param name="intFather">父节点的ID</param>
		/// <param name="pNode">父节点</param>
		/// 
		private void BuildTree(int intFather,Microsoft.Web.UI.WebControls.TreeNode pNode)
		{  						
			// Each call reloads the whole table and filters it in memory by parent_id, sorted by
			// sort_id, so the table is queried once per node plus once for the root.
			string exp="parent_id = "+ intFather.ToString();
			string sort="sort_id" ;
			string ssql="select * from t_system_department";
			DataSet ds=con.getdataset(ssql);
			DataRow[] foundRows=ds.Tables[0].Select(exp,sort);
			
			foreach(DataRow dr in foundRows)			
			{
				Microsoft.Web.UI.WebControls.TreeNode objNode=new Microsoft.Web.UI.WebControls.TreeNode();			
				objNode.Text=dr["dept_Name"].ToString();
				objNode.NodeData=dr["ID"].ToString();

				if(pNode==null)
				{
					tvDept.Nodes.Add(objNode);
					objNode.Expanded=true;
				}
				else
				{
					pNode.Nodes.Add(objNode);
					objNode.Expanded=true;

				}
				objNode.NavigateUrl="person_list.aspx?deptid="+ dr["ID"].ToString()+"&deptname="+dr["dept_Name"].ToString();
				// Recursion stops at nodes with no children; parent_id links must form a tree,
				// since a cycle would recurse without end.
				BuildTree(int.Parse(dr["ID"].ToString()),objNode);

			}

		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
		}
		#endregion
		
		protected void btnAdd_Click(object sender, System.EventArgs e)
		{
			string parentid="";
			// With no node selected, the new department goes under parent 0, the top level. The
			// inner page's parameters are joined with ~ rather than &, so they stay inside the
			// single url parameter of showModal.aspx.
			if(tvDept.SelectedNodeIndex=="")
				parentid="0";
			else
				parentid=tvDept.GetNodeFromIndex(tvDept.SelectedNodeIndex).NodeData;
			Session["title"]="部门信息";
            url="../showModal.aspx?url=sys/department_edit.aspx?action=add~id="+parentid+"~title=部门信息"; 
		}

		/// <summary>
		/// 删除部门
		/// </summary>
		private void sqlDeleteID(string id)
		{
			string deleteCommand="delete t_system_department where id="+int.Parse(id);
			con.executesql(deleteCommand);
		
		}

		/// <summary>
		/// Depth-first walk that appends every descendant ID of id to sid, one query per
		/// department: for dept 3 with children 5 and 7, where 5 has child 9, sid becomes 5,9,7.
		/// </summary>
		private void allid(string id)
		{
			string sql="select * from t_system_department where parent_id="+int.Parse(id);
			DataSet ds=con.getdataset(sql);
			
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{				
				string strvalue=ds.Tables[0].Rows[i]["id"].ToString();
				if(sid=="")	
				{
					sid=strvalue;
				}
				else
				{
					sid=sid+","+strvalue;
				}
				allid(strvalue);
			}
			

		}

		protected void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (tvDept.SelectedNodeIndex==string.Empty)
			{
				ShowMessage("请选择一个部门!");
				return;
			}
			string id=tvDept.GetNodeFromIndex(tvDept.SelectedNodeIndex).NodeData;
			try
			{
				id=int.Parse(id).ToString();
				sid="";
				allid(id);
				// The selected ID is appended last, giving 5,9,7,3 in that example; sid is cleared
				// first because it persists in view state across postbacks.
				if(sid=="")	
				{
					sid=id;
				}
				else
				{
					sid=sid+","+id;
				}

				string idList=IdList(sid);
				sql="delete from t_system_department where id in ("+idList+") ";
				con.executesql(sql);
				// Persons in any removed department are deleted too, except the one whose per_id
				// is admin.
				sql="delete from t_system_person where per_id<>'admin' and dept_id in ("+idList+")";
				con.executesql(sql);

				msg="alert('删除成功！');window.location=window.location.href;window.parent.person.location.href='person_list.aspx';";
			}
			catch
			{
				msg="alert('删除失败！')";
			}
		}

		/// <summary>
		/// 将逗号分隔的部门ID转换为整数列表
		/// </summary>
		private static string IdList(string ids)
		{
			// Re-parses each ID as an integer, so a non-numeric entry throws and the delete ends
			// in the failure message.
			string[] parts=ids.Split(',');
			for(int i=0;i<parts.Length;i++)
			{
				parts[i]=int.Parse(parts[i].Trim()).ToString();
			}
			return string.Join(",",parts);
		}

		protected void btnModify_Click(object sender, System.EventArgs e)
		{
			if (tvDept.SelectedNodeIndex==string.Empty)
			{
				ShowMessage("请选择一个部门!");
				return;
			}
			string id=tvDept.GetNodeFromIndex(tvDept.SelectedNodeIndex).NodeData;
			url="../showModal.aspx?url=sys/department_edit.aspx?action=modi~id="+id+"~title=部门信息"; 
		}
	}
}

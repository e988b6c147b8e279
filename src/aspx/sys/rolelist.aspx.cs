/*
 * Builds a tree of roles for a navigation frame. A root node named by the caller holds one child
 * for each base-info row of type "角色类型", in sort_id order. The type query value is kept in view
 * state. It names the target frame and picks the link each role opens: the menu page for "menu",
 * the role-users page for "user", and no link otherwise.
 */
#region ' Class Name:rolelist

#endregion

#region 引用的命名空间
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
#endregion


namespace galdevio.aspx.sys
{
	/// <summary>
	/// rolelist 的摘要说明。
	/// </summary>
    public class rolelist : System.Web.UI.Page
    {
        public string msg;
        public string sid = "";//选择的第几个
        public string id = ""; // id
        public string sql = "";
        public string url;
        private csqlcon con = new csqlcon();

        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Microsoft.Web.UI.WebControls.TreeView tvMenu;


        /// <summary>
        /// Stored in view state so the value read on the first load is still available on
        /// postbacks. An absent entry reads as an empty string.
        /// </summary>
        public string type
        {
            get
            {
                object obj = ViewState["type"];
                return (obj == null) ? "" : ViewState["type"].ToString();
            }

            set { ViewState["type"] = value; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                type =this.Request.Params["type"];
                tvMenu.Nodes.Clear();
                tvMenu.Target = type;
                BuildTree("角色列表", null);

            }
        }

        /// <summary>
        /// When pNode is null, as in the call from Page_Load, the new node becomes a tree root and
        /// each role is added under it, expanded. When a parent is given, the node goes under that
        /// parent and the roles are added beside it, collapsed.
        /// </summary>
        private void BuildTree(string name, Microsoft.Web.UI.WebControls.TreeNode pNode)
        {
            string rolename = "";
            string roledesc = "";
            string id = "";

            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode();
            node.Text = name;
            node.NodeData = name;
            if (pNode == null)
                tvMenu.Nodes.Add(node);
            else
                pNode.Nodes.Add(node);

            node.Expanded = true;
            // 取得节点列表
            string strSql = "select id,info_name,info_desc from t_system_baseinfo where info_type='角色类型' order by sort_id";
            DataSet rsMenu = con.getdataset(strSql);
            DataRow[] rMenu = rsMenu.Tables[0].Select();
            foreach (System.Data.DataRow r in rMenu)
            {
                rolename = r["info_name"].ToString();
                roledesc = r["info_desc"].ToString();
                id = r["id"].ToString();
                Microsoft.Web.UI.WebControls.TreeNode n1 = new Microsoft.Web.UI.WebControls.TreeNode();
                // The role description becomes a hover title on the span that wraps the role name.
                n1.Text = "<span onmouseover=javascript:title='" + roledesc + "'>" + rolename + "</span>";
                n1.NodeData = rolename;

                if (pNode == null)
                {
                    node.Nodes.Add(n1);
                    n1.Expanded = true;
                }
                else
                {
                    pNode.Nodes.Add(n1);
                    n1.Expanded = false;

                }
                if (type == "menu")
                {
                    // Example: role id 5 named Admin with type=menu links to
                    // menu.aspx?roleid=5&rolename=Admin.
                    n1.NavigateUrl = "menu.aspx?roleid=" + id + "&rolename=" + rolename;//menu.aspx角色权限
                }
                if (type == "user")
                {
                    n1.NavigateUrl = "roleusers.aspx?roleid=" + id + "&rolename=" + rolename;
                }
            }
        }

        
    }
}

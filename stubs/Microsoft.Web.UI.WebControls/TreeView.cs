// Stand-in for the TreeView of the IE Web Controls (Microsoft.Web.UI.WebControls), which no registry serves.
// Renders nested lists; a click records the node's index in a hidden field, posted back as the selection.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace Microsoft.Web.UI.WebControls
{
	public delegate void SelectEventHandler(object sender, TreeViewSelectEventArgs e);

	/// <summary>
	/// These event arguments are empty in this stub, unlike the IE Web Controls, whose
	/// TreeViewSelectEventArgs carries the old and new node indexes.
	/// </summary>
	public class TreeViewSelectEventArgs : EventArgs
	{
	}

	public class TreeView : System.Web.UI.WebControls.WebControl, IPostBackDataHandler
	{
		private TreeNodeCollection nodes = new TreeNodeCollection(null);

		public event SelectEventHandler SelectedIndexChange;

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		public string Target
		{
			get { return (string)ViewState["Target"] ?? ""; }
			set { ViewState["Target"] = value; }
		}

		public string SelectedNodeIndex
		{
			get { return (string)ViewState["SelectedNodeIndex"] ?? ""; }
			set { ViewState["SelectedNodeIndex"] = value; }
		}

		public TreeNode GetNodeFromIndex(string index)
		{
			TreeNode node = null;
			TreeNodeCollection list = nodes;
			foreach (string part in index.Split('.'))
			{
				node = list[int.Parse(part)];
				list = node.Nodes;
			}
			return node;
		}

		protected override object SaveViewState()
		{
			return new Pair(base.SaveViewState(), nodes);
		}

		protected override void LoadViewState(object state)
		{
			Pair pair = (Pair)state;
			base.LoadViewState(pair.First);
			nodes = (TreeNodeCollection)pair.Second;
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == SelectedNodeIndex)
				return false;
			SelectedNodeIndex = posted;
			return true;
		}

		public void RaisePostDataChangedEvent()
		{
			if (SelectedIndexChange != null)
				SelectedIndexChange(this, new TreeViewSelectEventArgs());
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.RegisterClientScriptBlock(typeof(TreeView), "tree",
				"<script type='text/javascript'>function tvSelect(a,h,i){document.getElementById(h).value=i;" +
				"var l=a.parentNode.parentNode.parentNode.getElementsByTagName('a');" +
				"for(var k=0;k<l.length;k++)l[k].style.background='';a.style.background='#c0d8f8';}" +
				"function tvToggle(s){var u=s.parentNode.lastChild;var o=u.style.display=='none';u.style.display=o?'':'none';s.innerHTML=o?'-':'+';}</script>");
		}

		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write("<input type='hidden' name='" + UniqueID + "' id='" + ClientID + "_sel' value='" + SelectedNodeIndex + "' />");
			RenderNodes(writer, nodes);
		}

		private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection list)
		{
			writer.Write("<ul style='list-style:none;padding-left:16px;margin:0'>");
			foreach (TreeNode node in list)
			{
				string index = node.GetNodeIndex();
				writer.Write("<li>");
				if (node.Nodes.Count > 0)
					writer.Write("<span style='cursor:pointer' onclick='tvToggle(this)'>" + (node.Expanded ? "-" : "+") + "</span> ");
				writer.Write("<a href='" + HttpUtility.HtmlAttributeEncode(node.NavigateUrl == "" ? "javascript:void(0)" : node.NavigateUrl) + "'");
				if (node.NavigateUrl != "" && Target != "")
					writer.Write(" target='" + HttpUtility.HtmlAttributeEncode(Target) + "'");
				writer.Write(" onclick=\"tvSelect(this,'" + ClientID + "_sel','" + index + "')\"");
				if (index == SelectedNodeIndex)
					writer.Write(" style='background:#c0d8f8'");
				writer.Write(">" + node.Text + "</a>");
				if (node.Nodes.Count > 0)
				{
					writer.Write(node.Expanded ? "<div>" : "<div style='display:none'>");
					RenderNodes(writer, node.Nodes);
					writer.Write("</div>");
				}
				writer.Write("</li>");
			}
			writer.Write("</ul>");
		}
	}
}

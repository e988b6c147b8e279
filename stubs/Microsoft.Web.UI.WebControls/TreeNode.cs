// Stand-in for the TreeNode of the IE Web Controls (Microsoft.Web.UI.WebControls).
using System;
using System.Collections.Generic;

namespace Microsoft.Web.UI.WebControls
{
	[Serializable]
	public class TreeNode
	{
		internal TreeNodeCollection Collection;
		private TreeNodeCollection nodes;
		public string Text = "";
		public string NodeData = "";
		public string NavigateUrl = "";
		public bool Expanded;

		public TreeNode()
		{
			nodes = new TreeNodeCollection(this);
		}

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		public string GetNodeIndex()
		{
			string index = Collection.IndexOf(this).ToString();
			return Collection.Owner == null ? index : Collection.Owner.GetNodeIndex() + "." + index;
		}
	}

	[Serializable]
	public class TreeNodeCollection : List<TreeNode>
	{
		internal readonly TreeNode Owner;

		internal TreeNodeCollection(TreeNode owner)
		{
			Owner = owner;
		}

		public new void Add(TreeNode node)
		{
			node.Collection = this;
			base.Add(node);
		}
	}
}

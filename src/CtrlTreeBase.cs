using System.Collections.Generic;

namespace Library
{
	/// <summary>
	/// Holds child nodes: the root of a CtrlTree, or a node.
	/// </summary>
	public class CtrlTreeBase
	{
		private List<CtrlTreeNode> nodes = new List<CtrlTreeNode>();

		internal CtrlTree Tree;

		/// <summary>
		/// The holder of this one, null above the top.
		/// </summary>
		public CtrlTreeBase Parent { get; private set; }

		/// <summary>
		/// The number of child nodes.
		/// </summary>
		public int NodeCount
		{
			get { return nodes.Count; }
		}

		/// <summary>
		/// Get a child node.
		/// </summary>
		public CtrlTreeNode this[int i]
		{
			get { return nodes[i]; }
		}

		/// <summary>
		/// Add a child node.
		/// </summary>
		public void NodeAdd(CtrlTreeNode n)
		{
			n.Parent = this;

			nodes.Add(n);

			if (Owner != null)
			{
				Owner.Arrange();
			}
		}

		/// <summary>
		/// Remove all child nodes.
		/// </summary>
		public void NodeClear()
		{
			nodes.Clear();

			if (Owner != null)
			{
				Owner.Arrange();
			}
		}

		internal CtrlTree Owner
		{
			get { return Parent == null ? Tree : Parent.Owner; }
		}
	}
}

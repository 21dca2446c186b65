using System.Drawing;

namespace Library
{
	/// <summary>
	/// A node of a CtrlTree.
	/// </summary>
	public class CtrlTreeNode : CtrlTreeBase
	{
		/// <summary>
		/// Initialize
		/// </summary>
		public CtrlTreeNode(string text, object tag)
		{
			MyText = text;

			Tag = tag;
		}

		/// <summary>
		/// The text shown.
		/// </summary>
		public string MyText;

		/// <summary>
		/// The tooltip text.
		/// </summary>
		public string MyTip;

		/// <summary>
		/// The image shown before the text.
		/// </summary>
		public Image MyImage;

		/// <summary>
		/// Data of the caller.
		/// </summary>
		public object Tag;

		/// <summary>
		/// Show a check box before the image.
		/// </summary>
		public bool CheckBox;

		internal bool Expanded;

		/// <summary>
		/// The width of the check box.
		/// </summary>
		public int SizeOfCheck { get; internal set; }

		/// <summary>
		/// The width before the check box and image, holding the fold glyph.
		/// </summary>
		public int SizeOfIndent { get; internal set; }

		/// <summary>
		/// The node's row in the tree's content coordinates.
		/// </summary>
		public Rectangle Area { get; internal set; }

		/// <summary>
		/// Make this the tree's selected node.
		/// </summary>
		public void Select()
		{
			Owner.Select(this);
		}
	}
}

namespace Library
{
	/// <summary>
	/// Handles the selection of a tree node.
	/// </summary>
	public delegate void EventTreeNodeSelect(CtrlTreeNode n);
}

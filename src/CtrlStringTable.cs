using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// A hidden control that holds a form's messages.
	/// </summary>
	public class CtrlStringTable : Control
	{
		/// <summary>
		/// The messages.
		/// </summary>
		public StringTable Table;
	}
}

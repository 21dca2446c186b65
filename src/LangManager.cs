using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// Collects the texts of controls for translation.
	/// </summary>
	public static class LangManager
	{
		/// <summary>
		/// Write the text of a control, its children and its messages into the element.
		/// </summary>
		public static void PushControl(XmlElement e, Control c)
		{
			e.SetAttribute("Text", c.Text);

			if (c is CtrlStringTable)
			{
				foreach (XmlNode x in ((CtrlStringTable)c).Table.Root.ChildNodes)
				{
					e.AppendChild(e.OwnerDocument.ImportNode(x, true));
				}
			}

			foreach (Control child in c.Controls)
			{
				PushControl((XmlElement)e.AppendChild(e.OwnerDocument.CreateElement(child.Name)), child);
			}
		}
	}
}

using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// Initialization data kept as XML.
	/// </summary>
	public class InitFile
	{
		private XmlDocument doc = new XmlDocument();

		/// <summary>
		/// Read the file; with no file the data starts empty.
		/// </summary>
		public void FileLoad(string name)
		{
			if (File.Exists(name))
			{
				doc.Load(name);
			}
			else
			{
				doc.LoadXml("<Init />");
			}
		}

		/// <summary>
		/// Write the file.
		/// </summary>
		public void FileSave(string name)
		{
			doc.Save(name);
		}

		/// <summary>
		/// Give the form the location and size saved under its name.
		/// </summary>
		public void FormLoad(Form f)
		{
			XmlElement e = doc.DocumentElement[f.Name];

			if (e != null)
			{
				f.Location = new Point(int.Parse(e.GetAttribute("X")), int.Parse(e.GetAttribute("Y")));

				f.Size = new Size(int.Parse(e.GetAttribute("Width")), int.Parse(e.GetAttribute("Height")));
			}
		}

		/// <summary>
		/// Record the form's location and size under its name.
		/// </summary>
		public void FormSave(Form f)
		{
			XmlElement e = doc.DocumentElement[f.Name] ?? (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(f.Name));

			e.SetAttribute("X", f.Location.X.ToString());

			e.SetAttribute("Y", f.Location.Y.ToString());

			e.SetAttribute("Width", f.Size.Width.ToString());

			e.SetAttribute("Height", f.Size.Height.ToString());
		}
	}
}

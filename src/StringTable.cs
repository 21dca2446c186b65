using System.Xml;

namespace Library
{
	/// <summary>
	/// Texts by key, read from XML of the form &lt;StringTable&gt;&lt;Key Text="..." /&gt;&lt;/StringTable&gt;.
	/// </summary>
	public class StringTable
	{
		internal XmlElement Root;

		/// <summary>
		/// Initialize
		/// </summary>
		public StringTable(string xml)
		{
			XmlDocument doc = new XmlDocument();

			doc.LoadXml(xml);

			Root = doc.DocumentElement;
		}

		/// <summary>
		/// Get the text stored under the key.
		/// </summary>
		public string this[string key]
		{
			get { return Root[key].GetAttribute("Text"); }
		}
	}
}

using System.Drawing;
using System.IO;
using System.Resources;

namespace Library
{
	/// <summary>
	/// Loads resources from .NET resources files.
	/// </summary>
	public class ResLoad
	{
		/// <summary>
		/// Load the bitmap named "file|name".
		/// </summary>
		public Bitmap LoadImage(string name)
		{
			string[] part = name.Split('|');

			using (ResourceSet r = new ResourceSet(part[0]))
			{
				return new Bitmap(new MemoryStream((byte[])r.GetObject(part[1])));
			}
		}
	}
}

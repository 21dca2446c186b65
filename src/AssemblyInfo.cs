using System;
using System.IO;

namespace Library
{
	/// <summary>
	/// Facts about the running program.
	/// </summary>
	public class AssemblyInfo
	{
		/// <summary>
		/// The folder of the running program, ending in the separator.
		/// </summary>
		public string RPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
	}
}

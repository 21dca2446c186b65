using System;
using System.Globalization;
using System.Windows.Forms;
using Library;

/// <summary>
/// Plays a calling program: Example.exe [path [rate]] opens the dialog and prints the folder picked.
/// </summary>
static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		FormFolder f = new FormFolder(args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 1);

		if (args.Length > 0)
		{
			f.PathName = args[0];
		}

		if (f.ShowDialog() == DialogResult.OK)
		{
			Console.WriteLine(f.PathName);
		}
	}
}

/*
 * Tests the folder dialog through its public members plus a private tree field read by reflection.
 * Each test builds a scratch folder tree under the temp path or touches files beside the program.
 * Show runs a callback once the modal dialog is shown and sets Cancel if the callback set no
 * result, so ShowDialog can return.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Library;
using Xunit;

/// <summary>
/// The dialog's jobs, in one class as they share the files beside the program.
/// </summary>
public class FormFolderTests
{
	private static CtrlTree Tree(FormFolder f)
	{
		// The tree lives in the non-public instance field TreeFolder, which the dialog does not
		// expose.
		return (CtrlTree)typeof(FormFolder).GetField("TreeFolder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
	}

	private static string Folders()
	{
		// A fresh GUID folder keeps tests apart; it holds a (with child b) and c, so the root has
		// two subfolders.
		string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		Directory.CreateDirectory(Path.Combine(root, "a", "b"));

		Directory.CreateDirectory(Path.Combine(root, "c"));

		return root;
	}

	private static DialogResult Show(FormFolder f, Action shown)
	{
		// Shown fires once the form is laid out and visible, and setting DialogResult then ends
		// the modal loop.
		f.Shown += delegate
		{
			shown();

			if (f.DialogResult == DialogResult.None)
			{
				f.DialogResult = DialogResult.Cancel;
			}
		};

		return f.ShowDialog();
	}

	[Fact]
	public void OpenListsDrivesAndNeedsItsImageFile()
	{
		Assert.Equal(Directory.GetLogicalDrives().Length, Tree(new FormFolder(1f)).Root.NodeCount);

		string file = new AssemblyInfo().RPath + "LibFormFolder.NETRes";

		// The finally block moves the resource file back even if the assertion fails.
		File.Move(file, file + ".away");

		try
		{
			Assert.Contains(file, Assert.Throws<Exception>(() => new FormFolder(1f)).Message);
		}
		finally
		{
			File.Move(file + ".away", file);
		}
	}

	[Fact]
	public void OpenGrowsByRateAndRemembersSizeAndPlace()
	{
		File.Delete(new AssemblyInfo().RPath + "LibFormFolder.Init");

		FormFolder f = new FormFolder(1.5f);

		// The callback records the sizes at rate 1.5, then moves the form so that closing saves
		// these bounds.
		Show(f, delegate { f.Tag = new Size[] { f.ClientSize, f.MinimumSize }; f.Bounds = new Rectangle(30, 40, 500, 400); });

		Assert.Equal(new Size[] { new Size(435, 369), new Size(360, 360) }, f.Tag);

		FormFolder next = new FormFolder(1f);

		// The second dialog, at rate 1, reads the saved init file, so its bounds match what the
		// first one left.
		Show(next, delegate { next.Tag = next.Bounds; });

		Assert.Equal(new Rectangle(30, 40, 500, 400), next.Tag);
	}

	[Fact]
	public void SelectingAFolderListsItsSubfoldersOnce()
	{
		FormFolder f = new FormFolder(1f);

		f.PathName = Folders();

		// Selecting the selected node again must not add its children twice; the root holds a and
		// c, so the count stays 2.
		Tree(f).NodeSelected.Select();

		Assert.Equal(2, Tree(f).NodeSelected.NodeCount);
	}

	[Fact]
	public void PathNameSelectsEachPartAndReadsBack()
	{
		string root = Folders();

		string s = Path.DirectorySeparatorChar.ToString();

		FormFolder f = new FormFolder(1f);

		Assert.Equal("", f.PathName);

		f.PathName = Path.Combine(root, "a", "b");

		Assert.Equal(Path.Combine(root, "a", "b") + s, f.PathName);

		// A missing last part stops at the deepest existing folder, read back as root/a with a
		// trailing separator.
		f.PathName = Path.Combine(root, "a", "none");

		Assert.Equal(Path.Combine(root, "a") + s, f.PathName);

		f.PathName = "";

		Assert.Equal(Directory.GetCurrentDirectory().TrimEnd(s[0]) + s, f.PathName);
	}

	[Fact]
	public void OkEndsTheDialogWhenAFolderIsSelected()
	{
		FormFolder f = new FormFolder(1f);

		f.PathName = Folders();

		Assert.Equal(DialogResult.OK, Show(f, delegate { f.AcceptButton.PerformClick(); }));
	}

	[Fact]
	public void HitTestGivesTheNodeAtAScrolledPoint()
	{
		FormFolder f = new FormFolder(1f);

		f.PathName = Path.Combine(Folders(), "a", "b");

		CtrlTree t = Tree(f);

		int x = 0, y = 0, below = 0;

		Show(f, delegate
		{
			// Area is in content coordinates; adding the scroll offset gives the client point, and
			// HitTest subtracts it back, so y ends equal to Area.Y.
			y = t.NodeSelected.Area.Y + t.AutoScrollPosition.Y;

			f.Tag = t.HitTest(ref x, ref y);

			// This is the first point past the content's end, so no row's Area contains it.
			below = t.AutoScrollMinSize.Height + t.AutoScrollPosition.Y;

			t.Tag = t.HitTest(ref x, ref below);
		});

		Assert.Same(t.NodeSelected, f.Tag);

		Assert.Equal(t.NodeSelected.Area.Y, y);

		Assert.Null(t.Tag);
	}

	[Fact]
	public void TextsAreWrittenForTranslation()
	{
		XmlElement e = new XmlDocument().CreateElement("FormFolder");

		new FormFolder(e);

		Assert.Equal("Select a Folder", e.GetAttribute("Text"));

		string[] texts = { "OK", "Cancel", "Error", "Cannot access folder.", "Select a folder." };

		string[] paths = { "PanelPush/PushOK", "PanelPush/PushCancel", "TableMess/ErrHeading", "TableMess/ErrNoAccess", "TableMess/ErrSelect" };

		for (int i = 0; i < texts.Length; i++)
		{
			Assert.Equal(texts[i], e.SelectSingleNode(paths[i] + "/@Text").Value);
		}
	}

	[Fact]
	public void StringTableGivesTheTextOfAKey()
	{
		// Lookup goes by element name and returns its Text attribute, so Key gives B.
		Assert.Equal("B", new StringTable("<StringTable><A Text=\"A\" /><Key Text=\"B\" /></StringTable>")["Key"]);
	}
}

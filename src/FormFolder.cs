using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// A dialog for selecting a folder.
	/// </summary>
	public class FormFolder : Form
	{
		#region Control Events

		private void FormFolder_Load(object sender, EventArgs e)
		{
			TheSizer.Update(GrowRate);

			TheSizer.FormMin(GrowRate);

			Init.FileLoad(IName);

			Init.FormLoad(this);
		}

		private void FormFolder_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK &&
				PathName.Length == 0)
			{
				string head = TableMess.Table["ErrHeading"];

				string text = TableMess.Table["ErrSelect"];

				MessageBox.Show(this, text, head,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);

				// Cancelling keeps the dialog open when OK is pressed with no folder selected. The
				// settings below are then not saved.
				e.Cancel = true;
			}

			if (!e.Cancel)
			{
				// The form state is written before the file is saved, so the saved file holds the
				// size and position at closing.
				Init.FormSave(this);

				Init.FileSave(IName);
			}
		}

		private void TreeFolder_TreeNodeSelect(CtrlTreeNode n)
		{
			if (n != null)
			{
				TreeFolder.Suspend();

				// The tag is false until the node's subfolders have been listed once. It is set
				// true only after a successful listing, so a folder that failed to open is tried
				// again the next time it is picked.
				if (((bool)n.Tag) == false)
				{
					Cursor = Cursors.WaitCursor;

					try
					{
						// Nodes left by a listing that failed part way are removed before it is tried again.
						n.NodeClear();

						// Try to get the list of folders in the selected folder

						string[] f_list = Directory.GetDirectories(PathName, "*");

						foreach (string f_name in f_list)
						{
							DirectoryInfo d = new DirectoryInfo(f_name);

							// Folders with the System attribute are left out of the tree.
							if ((d.Attributes & FileAttributes.System) == 0)
							{
								// Create a node for the folder names found

								CtrlTreeNode n_new = new CtrlTreeNode(
									f_name.Substring(f_name.LastIndexOf(Path.DirectorySeparatorChar) + 1), false);

								n_new.MyTip = f_name;

								n_new.MyImage = new Bitmap(b_folder);

								n.NodeAdd(n_new);
							}
						}

						n.Tag = true;
					}
					catch
					{
						string head = TableMess.Table["ErrHeading"];

						string text = TableMess.Table["ErrNoAccess"];

						// Dislpay a message for failures

						MessageBox.Show(this, text, head,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}

					Cursor = Cursors.Default;
				}

				TreeFolder.BringIntoViewAll(n);

				TreeFolder.Resume();
			}
		}

		private void TreeFolder_DoubleClick(object sender, EventArgs e)
		{
			Point mouse = Cursor.Position;

			Point point = TreeFolder.PointToScreen(Point.Empty);

			int x = mouse.X - point.X;
			int y = mouse.Y - point.Y;

			CtrlTreeNode n = TreeFolder.HitTest(ref x, ref y);

			if (n != null)
			{
				// Makes the hit point relative to the node, so a double-click counts only to the
				// right of the indent and any check box, on the node's text or image.
				x -= n.Area.Location.X;
				y -= n.Area.Location.Y;

				int text_x = n.SizeOfIndent;

				if (n.CheckBox)
				{
					text_x += 1 + n.SizeOfCheck + 1;
				}

				if (x >= text_x)
				{
					// The double-click accepts only when OK is enabled, the same as pressing the
					// button.
					if (PushOK.Enabled)
					{
						PushOK.PerformClick();
					}
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (b_folder != null)
				{
					b_folder.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Windows Designer Code
		private System.ComponentModel.IContainer components;
		private CtrlTree TreeFolder;
		private CtrlStringTable TableMess;
		private Panel PanelPush;
		private Button PushCancel;
		private Button PushOK;

		/// <summary>
		/// Initialize the dialog
		/// </summary>
		private void InitializeComponent()
		{
			this.TreeFolder = new CtrlTree();
			this.TableMess = new CtrlStringTable();
			this.PanelPush = new Panel();
			this.PushCancel = new Button();
			this.PushOK = new Button();
			this.PanelPush.SuspendLayout();
			this.SuspendLayout();
			// 
			// TreeFolder
			// 
			this.TreeFolder.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom)
						| AnchorStyles.Left)
						| AnchorStyles.Right))));
			this.TreeFolder.ColorOfBack = SystemColors.Window;
			this.TreeFolder.ColorOfLine = SystemColors.GrayText;
			this.TreeFolder.HideSelect = false;
			this.TreeFolder.HotTracking = false;
			this.TreeFolder.ImageBackStretch = null;
			this.TreeFolder.ImageBackTile = null;
			this.TreeFolder.ImageForeStretch = null;
			this.TreeFolder.ImageForeTile = null;
			this.TreeFolder.Location = new Point(4, 4);
			this.TreeFolder.Name = "TreeFolder";
			this.TreeFolder.NodeSelected = null;
			this.TreeFolder.NodeTracked = null;
			this.TreeFolder.ShowLines = false;
			this.TreeFolder.Size = new Size(283, 211);
			this.TreeFolder.TabIndex = 0;
			this.TreeFolder.TabStop = false;
			this.TreeFolder.TipActive = false;
			this.TreeFolder.UseVisualStyleBackColor = false;
			this.TreeFolder.DoubleClick += new EventHandler(this.TreeFolder_DoubleClick);
			this.TreeFolder.TreeNodeSelect += new EventTreeNodeSelect(this.TreeFolder_TreeNodeSelect);
			// 
			// TableMess
			// 
			this.TableMess.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.TableMess.Location = new Point(240, 224);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new Size(48, 16);
			this.TableMess.TabIndex = 2;
			this.TableMess.Table = new StringTable("<StringTable><ErrHeading Text=\"Error\" /><ErrNoAccess Text=\"Cannot access" +
					" folder.\" /><ErrSelect Text=\"Select a folder.\" /></StringTable>");
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// PanelPush
			// 
			this.PanelPush.Anchor = AnchorStyles.Bottom;
			this.PanelPush.Controls.Add(this.PushCancel);
			this.PanelPush.Controls.Add(this.PushOK);
			this.PanelPush.Location = new Point(68, 220);
			this.PanelPush.Name = "PanelPush";
			this.PanelPush.Size = new Size(156, 24);
			this.PanelPush.TabIndex = 1;
			// 
			// PushCancel
			// 
			this.PushCancel.DialogResult = DialogResult.Cancel;
			this.PushCancel.Location = new Point(80, 0);
			this.PushCancel.Name = "PushCancel";
			this.PushCancel.Size = new Size(75, 23);
			this.PushCancel.TabIndex = 1;
			this.PushCancel.Text = "Cancel";
			this.PushCancel.UseVisualStyleBackColor = true;
			// 
			// PushOK
			// 
			this.PushOK.DialogResult = DialogResult.OK;
			this.PushOK.Location = new Point(0, 0);
			this.PushOK.Name = "PushOK";
			this.PushOK.Size = new Size(75, 23);
			this.PushOK.TabIndex = 0;
			this.PushOK.Text = "OK";
			this.PushOK.UseVisualStyleBackColor = true;
			// 
			// FormFolder
			// 
			this.AcceptButton = this.PushOK;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.PushCancel;
			this.ClientSize = new Size(290, 246);
			this.ControlBox = false;
			this.Controls.Add(this.PanelPush);
			this.Controls.Add(this.TableMess);
			this.Controls.Add(this.TreeFolder);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(240, 240);
			this.Name = "FormFolder";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "Select a Folder";
			this.Load += new EventHandler(this.FormFolder_Load);
			this.FormClosing += new FormClosingEventHandler(this.FormFolder_FormClosing);
			this.PanelPush.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region New Components
		private string IName;

		/// <summary>
		/// Used to load and save initialization data at function Show()
		/// </summary>
		public InitFile Init;

		private Sizer TheSizer;

		private float GrowRate;

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="e"></param>
		public FormFolder(XmlElement e)
		{
			InitializeComponent();

			LangManager.PushControl(e, this);
		}

		private int draw_style;

		/// <summary>
		/// Draw Style: 0 = XP, 1 = Vista or higher.
		/// </summary>
		public int DrawStyle
		{
			get { return draw_style; }
		}

		private Bitmap b_folder;

		/// <summary>
		/// Initialize
		/// </summary>
		public FormFolder(float grow_rate)
		{
			InitializeComponent();

			// Create an application resource loader

			AssemblyInfo a = new AssemblyInfo();

			IName = a.RPath + "LibFormFolder.Init";

			Init = new InitFile();

			TheSizer = new Sizer(this);

			GrowRate = grow_rate;

			// Choose draw style

			if (Environment.OSVersion.Version.Major < 6)
			{
				draw_style = 0;
			}
			else
			{
				draw_style = 1;
			}

			// Load bitmaps

			string file = a.RPath + "LibFormFolder.NETRes";

			if (File.Exists(file))
			{
				ResLoad r = new ResLoad();

				string[] n = new string[] { "FolderXP.BMP", "FolderVista.BMP" };

				// The bitmap index follows the draw style: 0 picks the XP image and 1 picks the
				// Vista image.
				b_folder = r.LoadImage(file + "|" + n[draw_style]);

				// Black pixels in the folder image become transparent.
				b_folder.MakeTransparent(Color.Black);
			}
			else
			{
				throw new Exception("Library.FormFolder - File \"" + file + "\" is missing");
			}

			// Generate the logical drives

			string[] d_list = Directory.GetLogicalDrives();

			foreach (string d in d_list)
			{
				// The drive name is cut to the text up to and including the colon, for example
				// "C:\" becomes "C:". This keeps PathName consistent with the parts produced by
				// splitting a path at the separator.
				CtrlTreeNode n_drive = new CtrlTreeNode(d.Substring(0, d.IndexOf(':') + 1), false);

				n_drive.MyTip = d;

				// Each node gets its own copy of the folder bitmap, so b_folder is disposed
				// separately in Dispose.
				n_drive.MyImage = new Bitmap(b_folder);

				// Add the node as child of the root.

				TreeFolder.Root.NodeAdd(n_drive);
			}
		}

		/// <summary>
		/// Get or set the selected path name.
		/// </summary>
		public string PathName
		{
			get
			{
				string name = string.Empty;

				// Builds the path by walking from the selected node up to the root, prepending
				// each node's text and the separator. For drive node "C:" with child "Temp" this
				// gives "C:\Temp\". With nothing selected it returns an empty string.
				for (CtrlTreeBase n = TreeFolder.NodeSelected; n != null; n = n.Parent)
				{
					if (n is CtrlTreeNode)
					{
						CtrlTreeNode o = (CtrlTreeNode)n;

						name = o.MyText + Path.DirectorySeparatorChar + name;
					}
				}

				return name;
			}
			set
			{
				string path_left = value.Trim();

				if (path_left.Length == 0)
				{
					path_left = Directory.GetCurrentDirectory();
				}
				else
				{
					path_left = Path.GetFullPath(path_left);
				}

				CtrlTreeBase parent = TreeFolder.Root;

				foreach (string node_text in path_left.Split(Path.DirectorySeparatorChar))
				{
					bool found = false;

					// For each node of the parent...

					int count = parent.NodeCount;

					for (int i = 0; i < count; i++)
					{
						CtrlTreeNode n = parent[i];

						// Does item match node text...?

						if (string.Compare(node_text, n.MyText, true) == 0)
						{
							// Select the node

							n.Select();

							parent = n;

							found = true;

							break;
						}
					}

					if (found == false)
					{
						// Stops at the first segment with no matching node, so the deepest folder
						// reached stays selected and the rest of the path is ignored.
						return;
					}
				}
			}
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// A scrolling tree of nodes.
	/// </summary>
	public class CtrlTree : ScrollableControl
	{
		private List<CtrlTreeNode> rows = new List<CtrlTreeNode>();

		private ToolTip tip = new ToolTip();

		private bool suspended;

		private CtrlTreeNode in_view;

		/// <summary>
		/// Initialize
		/// </summary>
		public CtrlTree()
		{
			Root.Tree = this;

			AutoScroll = true;

			DoubleBuffered = true;
		}

		/// <summary>
		/// Holds the top nodes; not drawn.
		/// </summary>
		public readonly CtrlTreeBase Root = new CtrlTreeBase();

		/// <summary>
		/// The selected node, or null.
		/// </summary>
		public CtrlTreeNode NodeSelected { get; set; }

		/// <summary>
		/// The node under the mouse, or null.
		/// </summary>
		public CtrlTreeNode NodeTracked { get; set; }

		/// <summary>
		/// Raised when a node is selected.
		/// </summary>
		public event EventTreeNodeSelect TreeNodeSelect;

		/// <summary>
		/// The background colour.
		/// </summary>
		public Color ColorOfBack;

		/// <summary>
		/// The colour of the lines.
		/// </summary>
		public Color ColorOfLine;

		/// <summary>
		/// Draw lines to the nodes.
		/// </summary>
		public bool ShowLines;

		/// <summary>
		/// Highlight the selected node only while the tree has focus.
		/// </summary>
		public bool HideSelect;

		/// <summary>
		/// Underline the node under the mouse.
		/// </summary>
		public bool HotTracking;

		/// <summary>
		/// Show the tip of the node under the mouse.
		/// </summary>
		public bool TipActive;

		/// <summary>
		/// Use the system's window colour as background.
		/// </summary>
		public bool UseVisualStyleBackColor;

		/// <summary>
		/// Images drawn under the nodes, stretched or tiled.
		/// </summary>
		public Image ImageBackStretch, ImageBackTile;

		/// <summary>
		/// Images drawn over the nodes, stretched or tiled.
		/// </summary>
		public Image ImageForeStretch, ImageForeTile;

		/// <summary>
		/// Stop laying out and repainting until Resume().
		/// </summary>
		public void Suspend()
		{
			suspended = true;
		}

		/// <summary>
		/// Lay out and repaint.
		/// </summary>
		public void Resume()
		{
			suspended = false;

			Arrange();
		}

		/// <summary>
		/// Unfold the node and those above it, and scroll it and its children into view.
		/// </summary>
		public void BringIntoViewAll(CtrlTreeNode n)
		{
			for (CtrlTreeNode p = n; p != null; p = p.Parent as CtrlTreeNode)
			{
				p.Expanded = true;
			}

			in_view = n;

			Arrange();
		}

		/// <summary>
		/// Turn a client point into content coordinates and get the node there, or null.
		/// </summary>
		public CtrlTreeNode HitTest(ref int x, ref int y)
		{
			x -= AutoScrollPosition.X;

			y -= AutoScrollPosition.Y;

			foreach (CtrlTreeNode n in rows)
			{
				if (n.Area.Contains(x, y))
				{
					return n;
				}
			}

			return null;
		}

		internal void Select(CtrlTreeNode n)
		{
			NodeSelected = n;

			Invalidate();

			if (TreeNodeSelect != null)
			{
				TreeNodeSelect(n);
			}
		}

		internal void Arrange()
		{
			if (suspended)
			{
				return;
			}

			int h = Math.Max(Font.Height, 16) + 2;

			int w = 0;

			rows.Clear();

			AddRows(Root, h, h, ref w);

			for (int i = 0; i < rows.Count; i++)
			{
				rows[i].Area = new Rectangle(0, i * h, w, h);
			}

			AutoScrollMinSize = new Size(w, rows.Count * h);

			if (in_view != null && Visible)
			{
				int bottom = in_view.NodeCount == 0 ? in_view.Area.Bottom : in_view[in_view.NodeCount - 1].Area.Bottom;

				int height = ClientSize.Height - (HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0);

				int top = Math.Min(in_view.Area.Top, Math.Max(-AutoScrollPosition.Y, bottom - height));

				AutoScrollPosition = new Point(-AutoScrollPosition.X, top);

				in_view = null;
			}

			Invalidate();
		}

		private void AddRows(CtrlTreeBase b, int indent, int h, ref int w)
		{
			for (int i = 0; i < b.NodeCount; i++)
			{
				CtrlTreeNode n = b[i];

				n.SizeOfIndent = indent;

				n.SizeOfCheck = h - 2;

				rows.Add(n);

				w = Math.Max(w, TextLeft(n) + TextRenderer.MeasureText(n.MyText, Font).Width);

				if (n.Expanded)
				{
					AddRows(n, indent + h, h, ref w);
				}
			}
		}

		private int TextLeft(CtrlTreeNode n)
		{
			return n.SizeOfIndent + (n.CheckBox ? 1 + n.SizeOfCheck + 1 : 0) + (n.MyImage == null ? 0 : n.MyImage.Width + 2);
		}

		private void DrawImages(Graphics g, Image stretch, Image tile)
		{
			if (stretch != null)
			{
				g.DrawImage(stretch, ClientRectangle);
			}

			if (tile != null)
			{
				using (TextureBrush b = new TextureBrush(tile))
				{
					g.FillRectangle(b, ClientRectangle);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.Clear(UseVisualStyleBackColor ? SystemColors.Window : ColorOfBack);

			DrawImages(g, ImageBackStretch, ImageBackTile);

			using (Pen line = new Pen(ColorOfLine))
			using (Font under = new Font(Font, FontStyle.Underline))
			{
				foreach (CtrlTreeNode n in rows)
				{
					Rectangle r = n.Area;

					r.Offset(AutoScrollPosition);

					Rectangle glyph = new Rectangle(r.X + n.SizeOfIndent - r.Height, r.Y, r.Height, r.Height);

					int x = r.X + n.SizeOfIndent;

					if (ShowLines)
					{
						int c = glyph.X + r.Height / 2;

						g.DrawLine(line, c, r.Top, c, r.Bottom);

						g.DrawLine(line, c, r.Y + r.Height / 2, x, r.Y + r.Height / 2);
					}

					if (n.NodeCount > 0)
					{
						TextRenderer.DrawText(g, n.Expanded ? "-" : "+", Font, glyph, ForeColor);
					}

					if (n.CheckBox)
					{
						ControlPaint.DrawCheckBox(g, x + 1, r.Y + 1, n.SizeOfCheck, n.SizeOfCheck, ButtonState.Normal);

						x += 1 + n.SizeOfCheck + 1;
					}

					if (n.MyImage != null)
					{
						g.DrawImage(n.MyImage, x, r.Y + (r.Height - n.MyImage.Height) / 2);
					}

					Font f = HotTracking && n == NodeTracked ? under : Font;

					Rectangle text = new Rectangle(r.X + TextLeft(n), r.Y, TextRenderer.MeasureText(n.MyText, f).Width, r.Height);

					bool selected = n == NodeSelected && (Focused || !HideSelect);

					if (selected)
					{
						g.FillRectangle(SystemBrushes.Highlight, text);
					}

					TextRenderer.DrawText(g, n.MyText, f, text, selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter);
				}
			}

			DrawImages(g, ImageForeStretch, ImageForeTile);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			int x = e.X;

			int y = e.Y;

			CtrlTreeNode n = HitTest(ref x, ref y);

			if (n != null && x >= n.SizeOfIndent)
			{
				n.Select();
			}
			else if (n != null && x >= n.SizeOfIndent - n.Area.Height && n.NodeCount > 0)
			{
				n.Expanded = !n.Expanded;

				Arrange();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			int x = e.X;

			int y = e.Y;

			CtrlTreeNode n = HitTest(ref x, ref y);

			if (n != NodeTracked)
			{
				NodeTracked = n;

				if (HotTracking)
				{
					Invalidate();
				}

				if (TipActive)
				{
					tip.SetToolTip(this, n == null ? null : n.MyTip);
				}
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			Arrange();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			Arrange();
		}
	}
}

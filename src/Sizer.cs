using System.Drawing;
using System.Windows.Forms;

namespace Library
{
	/// <summary>
	/// Grows a form, its controls and its font by a rate.
	/// </summary>
	public class Sizer
	{
		private Form form;

		private Size min;

		/// <summary>
		/// Initialize
		/// </summary>
		public Sizer(Form f)
		{
			form = f;

			min = f.MinimumSize;
		}

		/// <summary>
		/// Grow the form, its controls and its font by the rate.
		/// </summary>
		public void Update(float rate)
		{
			form.Scale(new SizeF(rate, rate));

			form.Font = new Font(form.Font.FontFamily, form.Font.Size * rate, form.Font.Style);
		}

		/// <summary>
		/// Set the minimum size to the designed one times the rate.
		/// </summary>
		public void FormMin(float rate)
		{
			form.MinimumSize = new Size((int)(min.Width * rate), (int)(min.Height * rate));
		}
	}
}

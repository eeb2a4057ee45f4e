// Stand-in for the vendor's colour picker button, its colour settings and visual style names.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
	public enum VisualStyle
	{
		Office2003
	}

	public enum ColorUISelectedGroup
	{
		None,
		CustomColors
	}

	public class ColorUI
	{
		public ColorUISelectedGroup SelectedColorGroup { get; set; }
	}

	/// <summary>A button whose click lets the user choose a colour.</summary>
	public class ColorPickerButton : Button
	{
		private ColorUI colorUI = new ColorUI();

		public event EventHandler ColorSelected;

		public ColorUI ColorUI
		{
			get { return this.colorUI; }
		}

		public Size ColorUISize { get; set; }

		public ColorUISelectedGroup SelectedColorGroup { get; set; }

		public Color SelectedColor { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// This stub opens the standard Windows Forms colour dialog, whereas Syncfusion's
			// button drops down its own colour palette control.
			ColorDialog dialog = new ColorDialog();
			dialog.Color = this.SelectedColor;
			if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
			{
				this.SelectedColor = dialog.Color;
				if (this.ColorSelected != null)
				{
					this.ColorSelected(this, EventArgs.Empty);
				}
			}
			dialog.Dispose();
		}
	}

	public static class Office2003Colors
	{
		public static Color DockBarColorLight
		{
			get { return Color.FromArgb(227, 239, 255); }
		}

		public static void UpdateMenuColors()
		{
			ToolStripManager.RenderMode = ToolStripManagerRenderMode.Professional;
		}
	}
}

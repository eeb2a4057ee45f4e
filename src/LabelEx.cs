/*
 * Paints the normal label first, then draws an underline in the chosen style and colour below the
 * text. The line's position assumes the text is centred both ways in the label. The style sets the
 * pen width, the dash pattern, a zigzag in place of a straight line, and a second line. Setting
 * either property invalidates the label, so a change repaints at once.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// A label that underlines its text in the chosen style and colour. The enum members follow
	/// the order of the underline style and colour lists in TM1ControlFormatSettings, which casts
	/// the selected index to them.
	/// </summary>
	public class LabelEx : System.Windows.Forms.Label
	{
		public enum UnderlineStyle
		{
			None,
			Normal,
			Word,
			Double,
			Dotted,
			Dash,
			DashDot,
			DashDotDot,
			Wave,
			Thick,
			Hairline,
			DoubleWave,
			HeavyWave,
			LongDash
		}

		public enum UnderlineColor
		{
			Black,
			Blue,
			Cyan,
			LimeGreen,
			Magenta,
			Red,
			Yellow,
			White,
			DarkBlue,
			DarkCyan,
			Green,
			DarkMagenta,
			Brown,
			OliveGreen,
			DarkGray,
			Gray
		}

		/// <summary>
		/// Indexed by (int)UnderlineColor, so its 16 entries must stay in the enum's order;
		/// OliveGreen is drawn as Color.Olive.
		/// </summary>
		private static readonly Color[] underlineColors = new Color[] {
			Color.Black, Color.Blue, Color.Cyan, Color.LimeGreen, Color.Magenta, Color.Red, Color.Yellow, Color.White,
			Color.DarkBlue, Color.DarkCyan, Color.Green, Color.DarkMagenta, Color.Brown, Color.Olive, Color.DarkGray, Color.Gray};

		private UnderlineStyle selectionUnderlineStyle = UnderlineStyle.None;
		private UnderlineColor selectionUnderlineColor = UnderlineColor.Black;

		public UnderlineStyle SelectionUnderlineStyle
		{
			get { return this.selectionUnderlineStyle; }
			set
			{
				this.selectionUnderlineStyle = value;
				this.Invalidate();
			}
		}

		public UnderlineColor SelectionUnderlineColor
		{
			get { return this.selectionUnderlineColor; }
			set
			{
				this.selectionUnderlineColor = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// None, or a label with no text, leaves only the base painting.
			if (this.selectionUnderlineStyle == UnderlineStyle.None || this.Text.Length == 0)
			{
				return;
			}
			SizeF size = e.Graphics.MeasureString(this.Text, this.Font);
			// For a label 100 wide and 20 high with text measuring 60 by 14, left is 20 and y is
			// 17, the bottom edge of the centred text.
			float left = (this.Width - size.Width) / 2;
			float y = (this.Height + size.Height) / 2;
			bool heavy = this.selectionUnderlineStyle == UnderlineStyle.Thick || this.selectionUnderlineStyle == UnderlineStyle.HeavyWave;
			using (Pen pen = new Pen(underlineColors[(int)this.selectionUnderlineColor], heavy ? 2 : 1))
			{
				// Any style not listed here keeps a solid pen; LongDash is drawn exactly as Dash.
				switch (this.selectionUnderlineStyle)
				{
					case UnderlineStyle.Dotted:
						pen.DashStyle = DashStyle.Dot;
						break;
					case UnderlineStyle.Dash:
					case UnderlineStyle.LongDash:
						pen.DashStyle = DashStyle.Dash;
						break;
					case UnderlineStyle.DashDot:
						pen.DashStyle = DashStyle.DashDot;
						break;
					case UnderlineStyle.DashDotDot:
						pen.DashStyle = DashStyle.DashDotDot;
						break;
				}
				if (this.selectionUnderlineStyle == UnderlineStyle.Wave || this.selectionUnderlineStyle == UnderlineStyle.DoubleWave
					|| this.selectionUnderlineStyle == UnderlineStyle.HeavyWave)
				{
					// Each 4-pixel step draws a V, down 2 then up 2; 60-wide text starting at 20
					// gives 15 steps, ending at 80.
					for (float x = left; x < left + size.Width; x += 4)
					{
						e.Graphics.DrawLine(pen, x, y, x + 2, y + 2);
						e.Graphics.DrawLine(pen, x + 2, y + 2, x + 4, y);
					}
				}
				else
				{
					e.Graphics.DrawLine(pen, left, y, left + size.Width, y);
				}
				// For DoubleWave this second line is straight, 3 pixels below the wave.
				if (this.selectionUnderlineStyle == UnderlineStyle.Double || this.selectionUnderlineStyle == UnderlineStyle.DoubleWave)
				{
					e.Graphics.DrawLine(pen, left, y + 3, left + size.Width, y + 3);
				}
			}
		}
	}
}

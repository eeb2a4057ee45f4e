/*
 * Provides a Windows Forms user control for editing one cell's text format, with a live preview
 * label. The format covers font color, background, bold, italic, underline flag, underline style
 * and color, and border style and color. A caller assigns FormatSetting to load a
 * UserFormatSetting into the controls, and reads it back to get the edited values as HTML color
 * strings, combo texts and FontStyle flags. While the user edits, the checkbox, combo and
 * color-picker events call ResetPreviewBox, which rebuilds the preview from the current controls.
 * ResetPreviewBox takes the font name and size from the stored setting. That setting is only
 * created by the FormatSetting setter, so it must be assigned before the getter or any editing
 * event runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	public class TM1ControlFormatSettings : System.Windows.Forms.UserControl
	{
		#region Declarations

		private System.ComponentModel.IContainer components;
		private LabelEx lblDemoBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox cbxUnderStyle;
		private Syncfusion.Windows.Forms.ColorPickerButton colorText;
		private System.Windows.Forms.Label lblFontColor;
		private System.Windows.Forms.Label lblUnderStyle;
		private Syncfusion.Windows.Forms.ColorPickerButton colorBackground;
		private System.Windows.Forms.Label lblFontBackColor;
		private System.Windows.Forms.CheckBox bold;
		private System.Windows.Forms.CheckBox italic;
		private System.Windows.Forms.CheckBox underline;
        private System.Windows.Forms.ToolTip FormatControlToolTip;
        /// <summary>
        /// Backing store for IndexPtr; nothing else in this class reads or writes it.
        /// </summary>
        private int _backArrayIndex;
        /// <summary>
        /// Created by the FormatSetting setter and null until then. The getter, ResetPreviewBox
        /// (font name and size) and the color handlers all use this one instance.
        /// </summary>
        private UserFormatSetting _userFormatSetting;
		/// <summary>
		/// A disabled, 4-pixel-wide swatch beside the underline color combo, colored only by the
		/// setter.
		/// </summary>
		private Syncfusion.Windows.Forms.ColorPickerButton colorUnderline;
		private System.Windows.Forms.CheckBox border;
		private System.Windows.Forms.Label lblBorderStyle;
		private Syncfusion.Windows.Forms.ColorPickerButton colorBorder;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox cbxBorderStyle;
		private System.Windows.Forms.ComboBox cbxUnderlineColor;
		private Syncfusion.Windows.Forms.Tools.TextBoxExt syncTextBox;
		#endregion

		#region Properties
        public int IndexPtr 
        {
            get { return _backArrayIndex; }
            set { _backArrayIndex = value; }
        }
        /// <summary>
        /// Get returns the properties for this cell as modified by the user.
        /// Set initializes the format controls to these values.
        /// </summary>
        public UserFormatSetting FormatSetting
        {
            get
            {
                // XOR from Regular (0) toggles each flag once, so it acts as OR; bold and
                // underline checked give Bold ^ Underline = 1 ^ 4 = 5.
                FontStyle _fontStyle = FontStyle.Regular;
                if (bold.Checked)
                    _fontStyle ^= FontStyle.Bold;
                if (italic.Checked)
                    _fontStyle ^= FontStyle.Italic;
                if (underline.Checked)
                    _fontStyle ^= FontStyle.Underline;

                // The stored object is changed in place and that same instance is returned, so a
                // caller keeping it also sees later writes by the color handlers.
                _userFormatSetting.Style = _fontStyle;
                // Transparent is the value the setter resets each picker to, so it maps back to an
                // empty string for no color. Any other color becomes an HTML string; a custom RGB
                // 255,128,0 becomes #FF8000.
                if(colorBackground.BackColor == Color.FromKnownColor(KnownColor.Transparent))
                    _userFormatSetting.BackColor = "";
                else
                    _userFormatSetting.BackColor = System.Drawing.ColorTranslator.ToHtml(colorBackground.BackColor);
                if(colorText.BackColor == Color.FromKnownColor(KnownColor.Transparent))
                    _userFormatSetting.FontColor = "";
                else
                    _userFormatSetting.FontColor = System.Drawing.ColorTranslator.ToHtml(colorText.BackColor);
                // one assumes user wants black (not transparent)underline color even if style is set.
                _userFormatSetting.UnderlineColor = (cbxUnderlineColor.Text == "Black") ? "" : cbxUnderlineColor.Text;
                // Underline and UnderlineStyle both receive the style combo text; the setter reads
                // back only Underline.
                _userFormatSetting.Underline = (cbxUnderStyle.Text == "None") ? "" : cbxUnderStyle.Text;
                _userFormatSetting.UnderlineStyle = (cbxUnderStyle.Text == "None") ? "" : cbxUnderStyle.Text;
                if (colorBorder.BackColor == Color.FromKnownColor(KnownColor.Transparent))
                    _userFormatSetting.BorderColor = "";
                else
                    _userFormatSetting.BorderColor = System.Drawing.ColorTranslator.ToHtml(colorBorder.BackColor);
                // The border checkbox is not read here, so the border style combo alone decides
                // the stored value.
                _userFormatSetting.BorderStyle = (cbxBorderStyle.Text == "None") ? "" : cbxBorderStyle.Text;
                
                return _userFormatSetting;
            }
            set
            {
                // start off resetting all controls.
                cbxBorderStyle.Text = "None";
                // Bold is left out of this reset because it is always assigned from Style further
                // down.
                cbxUnderStyle.Text = "None";
                cbxUnderlineColor.Text = "Black";
                underline.Checked = false;
                border.Checked = false;
                italic.Checked = false;
                colorBorder.BackColor = Color.FromKnownColor(KnownColor.Transparent);
                colorUnderline.BackColor = Color.FromKnownColor(KnownColor.Transparent);
                colorBackground.BackColor = Color.FromKnownColor(KnownColor.Transparent);
                colorText.BackColor = Color.FromKnownColor(KnownColor.Transparent);
                lblDemoBox.BackColor = Color.FromKnownColor(KnownColor.Transparent);
                lblDemoBox.ForeColor = Color.FromKnownColor(KnownColor.Black);
                lblDemoBox.SelectionUnderlineStyle = LabelEx.UnderlineStyle.None;

                // Every later step reads this new object rather than value.
                _userFormatSetting = new UserFormatSetting(value);
                if(_userFormatSetting.FontColor.Length > 0)
                    colorText.BackColor = ColorTranslator.FromHtml(_userFormatSetting.FontColor);

                if(_userFormatSetting.BackColor.Length > 0) 
                {
                    colorBackground.BackColor = ColorTranslator.FromHtml(_userFormatSetting.BackColor);
                    lblDemoBox.BackColor = colorBackground.BackColor;
                }

                // Each box tests its own bit; a Style of Bold | Italic (3) checks bold and italic
                // and leaves underline clear.
                bold.Checked = (_userFormatSetting.Style & FontStyle.Bold) == FontStyle.Bold;
                italic.Checked = (_userFormatSetting.Style & FontStyle.Italic) == FontStyle.Italic;
                underline.Checked = (_userFormatSetting.Style & FontStyle.Underline) == FontStyle.Underline;
                if(_userFormatSetting.Underline.Length > 0)
                    cbxUnderStyle.Text = _userFormatSetting.Underline;
                if (_userFormatSetting.UnderlineColor.Length > 0) 
                {
                    // The stored underline color is a combo item name. Color.FromName takes any
                    // text; a name that is no known color, such as OliveGreen, gives a transparent
                    // one.
                    colorUnderline.BackColor = Color.FromName(_userFormatSetting.UnderlineColor);
                    cbxUnderlineColor.Text = _userFormatSetting.UnderlineColor;
                }
                // A non-empty underline style turns the underline box on even when Style lacks the
                // Underline flag, so the next get adds Underline to Style.
                if (!underline.Checked && _userFormatSetting.Underline.Length > 0)
                    underline.Checked = true;
                // Any stored border style checks the border box; an empty one leaves the combo at
                // None.
                if (_userFormatSetting.BorderStyle.Length > 0) 
                {
                    border.Checked = true;
                    cbxBorderStyle.Text = _userFormatSetting.BorderStyle;
                }
                if (_userFormatSetting.BorderColor.Length > 0)
                    colorBorder.BackColor = ColorTranslator.FromHtml(_userFormatSetting.BorderColor);

                FontStyle _fontStyle = FontStyle.Regular;
                // The label text is held in tmp and blanked while the font and underline
                // properties change, then put back as the last step.
                string tmp = lblDemoBox.Text;
                lblDemoBox.Text = "";
                if (bold.Checked)
                    _fontStyle ^= FontStyle.Bold;
                if (italic.Checked)
                    _fontStyle ^= FontStyle.Italic;
                if (underline.Checked)
                    _fontStyle ^= FontStyle.Underline;
                
                // Name and size come only from the stored setting; the checkboxes supply just the
                // style flags.
                Font tmpFont = new Font(_userFormatSetting.FontName, _userFormatSetting.emSize, _fontStyle);
                Font oldFont = lblDemoBox.Font;
                lblDemoBox.Font = tmpFont;
                // The preview's first font is the control's own; only the ones made here are freed.
                if (oldFont != this.Font)
                    oldFont.Dispose();
                lblDemoBox.ForeColor = colorText.BackColor;
                // The combo index is cast straight to the LabelEx enum, so item order must match
                // the enum numbering; Double at index 3 becomes value 3.
                if (_userFormatSetting.Underline.Length > 0) 
                {
                    lblDemoBox.SelectionUnderlineStyle = (LabelEx.UnderlineStyle)(cbxUnderStyle.SelectedIndex);
                }
                // Same index-to-enum cast for colors; Red at index 5 becomes UnderlineColor value
                // 5.
                if (_userFormatSetting.UnderlineColor.Length > 0)
                    lblDemoBox.SelectionUnderlineColor = (LabelEx.UnderlineColor)(cbxUnderlineColor.SelectedIndex);
                lblDemoBox.Text = tmp;
            }
        }
		/// <summary>
		/// Paint some (hopefully) representative text in the preview box.
		/// </summary>
		private void ResetPreviewBox()
		{
            // Unlike the setter, everything here is read from the current controls, including the
            // background color.
            FontStyle _fontStyle = FontStyle.Regular;
            string tmp = lblDemoBox.Text;
            lblDemoBox.Text = "";
            if (underline.Checked)
                _fontStyle ^= FontStyle.Underline;
            if (bold.Checked)
                _fontStyle ^= FontStyle.Bold;
            if (italic.Checked)
                _fontStyle ^= FontStyle.Italic;
            
            Font tmpFont = new Font(_userFormatSetting.FontName, _userFormatSetting.emSize, _fontStyle);
            Font oldFont = lblDemoBox.Font;
            lblDemoBox.Font = tmpFont;
            // The preview's first font is the control's own and must stay alive; each font built
            // here replaces and frees the previous one.
            if (oldFont != this.Font)
                oldFont.Dispose();
            lblDemoBox.ForeColor = colorText.BackColor;
            lblDemoBox.BackColor = colorBackground.BackColor;
            // set Underline, then Underline Color
            if (cbxUnderStyle.SelectedIndex >= 0) 
            {
                lblDemoBox.SelectionUnderlineStyle = (LabelEx.UnderlineStyle)(cbxUnderStyle.SelectedIndex);
            }
            if (cbxUnderlineColor.SelectedIndex >= 0)
                lblDemoBox.SelectionUnderlineColor = (LabelEx.UnderlineColor)(cbxUnderlineColor.SelectedIndex);
            lblDemoBox.Text = tmp;
        }
		#endregion
        #region boring constructor and dispose and Designer stuff
		/// <summary>
		/// Adding to the container lets it dispose this control along with its other components.
		/// </summary>
		public TM1ControlFormatSettings(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			// The pickers exist only after InitializeComponent, so their color group is switched
			// from the designer value None to CustomColors afterwards.
			colorBackground.ColorUI.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.CustomColors;
			colorText.ColorUI.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.CustomColors;
		}
		public TM1ControlFormatSettings() : base()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
			colorBackground.ColorUI.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.CustomColors;
			colorText.ColorUI.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.CustomColors;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the tooltip, which was created with it as its container.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TM1ControlFormatSettings));
			this.components = new System.ComponentModel.Container();
			this.colorText = new Syncfusion.Windows.Forms.ColorPickerButton();
			this.lblFontBackColor = new System.Windows.Forms.Label();
			this.lblFontColor = new System.Windows.Forms.Label();
			this.cbxUnderStyle = new System.Windows.Forms.ComboBox();
			this.cbxBorderStyle = new System.Windows.Forms.ComboBox();
			this.lblUnderStyle = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDemoBox = new Lanrovan.Controls.LabelEx();
			this.bold = new System.Windows.Forms.CheckBox();
			this.italic = new System.Windows.Forms.CheckBox();
			this.underline = new System.Windows.Forms.CheckBox();
			this.colorBackground = new Syncfusion.Windows.Forms.ColorPickerButton();
			this.FormatControlToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.colorUnderline = new Syncfusion.Windows.Forms.ColorPickerButton();
			this.border = new System.Windows.Forms.CheckBox();
			this.colorBorder = new Syncfusion.Windows.Forms.ColorPickerButton();
			this.lblBorderStyle = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cbxUnderlineColor = new System.Windows.Forms.ComboBox();
			this.syncTextBox = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// colorText
			// 
			this.colorText.ColorUISize = new System.Drawing.Size(208, 230);
			this.colorText.Location = new System.Drawing.Point(8, 8);
			this.colorText.Name = "colorText";
			this.colorText.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.None;
			this.colorText.Size = new System.Drawing.Size(24, 23);
			this.colorText.TabIndex = 1;
			this.colorText.ColorSelected += new System.EventHandler(this.colorText_ColorSelected);
			// 
			// lblFontBackColor
			// 
			this.lblFontBackColor.Location = new System.Drawing.Point(40, 40);
			this.lblFontBackColor.Name = "lblFontBackColor";
			this.lblFontBackColor.Size = new System.Drawing.Size(136, 24);
			this.lblFontBackColor.TabIndex = 5;
			this.lblFontBackColor.Text = resources.GetString("lblFontBackColor.Text");
			this.lblFontBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFontColor
			// 
			this.lblFontColor.Location = new System.Drawing.Point(40, 8);
			this.lblFontColor.Name = "lblFontColor";
			this.lblFontColor.Size = new System.Drawing.Size(136, 24);
			this.lblFontColor.TabIndex = 1;
			this.lblFontColor.Text = resources.GetString("lblFontColor.Text");
			this.lblFontColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbxUnderStyle
			// 
			this.cbxUnderStyle.Items.AddRange(new object[] {
															   "None",
															   "Normal",
															   "Word",
															   "Double",
															   "Dotted",
															   "Dash",
															   "DashDot",
															   "DashDotDot",
															   "Wave",
															   "Thick",
															   "Hairline",
															   "DoubleWave",
															   "HeavyWave",
															   "LongDash"});
			this.cbxUnderStyle.Location = new System.Drawing.Point(328, 136);
			this.cbxUnderStyle.Name = "cbxUnderStyle";
			this.cbxUnderStyle.Size = new System.Drawing.Size(88, 21);
			this.cbxUnderStyle.TabIndex = 10;
			this.cbxUnderStyle.TabStop = false;
			this.cbxUnderStyle.Text = "None";
			this.cbxUnderStyle.SelectedIndexChanged += new System.EventHandler(this.underline_CheckedChanged);
			// 
			// cbxBorderStyle
			// 
			this.cbxBorderStyle.Items.AddRange(new object[] {
																"None",
																"Solid"});
			this.cbxBorderStyle.Location = new System.Drawing.Point(312, 200);
			this.cbxBorderStyle.Name = "cbxBorderStyle";
			this.cbxBorderStyle.Size = new System.Drawing.Size(104, 21);
			this.cbxBorderStyle.TabIndex = 9;
			this.cbxBorderStyle.TabStop = false;
			this.cbxBorderStyle.Text = "None";
			this.cbxBorderStyle.SelectedIndexChanged += new System.EventHandler(this.cbxBorderStyle_SelectedIndexChanged);
			// 
			// lblUnderStyle
			// 
			this.lblUnderStyle.Location = new System.Drawing.Point(224, 136);
			this.lblUnderStyle.Name = "lblUnderStyle";
			this.lblUnderStyle.Size = new System.Drawing.Size(88, 16);
			this.lblUnderStyle.TabIndex = 8;
			this.lblUnderStyle.Text = "Underline Style:";
			this.lblUnderStyle.Click += new System.EventHandler(this.lblUnderStyle_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.lblDemoBox});
			this.panel1.ForeColor = System.Drawing.Color.White;
			this.panel1.Location = new System.Drawing.Point(8, 160);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(168, 40);
			this.panel1.TabIndex = 3;
			// 
			// lblDemoBox
			// 
			this.lblDemoBox.BackColor = System.Drawing.Color.Transparent;
			this.lblDemoBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDemoBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDemoBox.Location = new System.Drawing.Point(0, 0);
			this.lblDemoBox.Name = "lblDemoBox";
			this.lblDemoBox.SelectionUnderlineColor = Lanrovan.Controls.LabelEx.UnderlineColor.Black;
			this.lblDemoBox.SelectionUnderlineStyle = Lanrovan.Controls.LabelEx.UnderlineStyle.None;
			this.lblDemoBox.Size = new System.Drawing.Size(164, 36);
			this.lblDemoBox.TabIndex = 0;
			this.lblDemoBox.Text = resources.GetString("lblDemoBox.Text");
			this.lblDemoBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// bold
			// 
			this.bold.Location = new System.Drawing.Point(8, 80);
			this.bold.Name = "bold";
			this.bold.Size = new System.Drawing.Size(168, 16);
			this.bold.TabIndex = 3;
			this.bold.Text = resources.GetString("bold.Text");
			this.bold.CheckedChanged += new System.EventHandler(this.bold_CheckedChanged);
			// 
			// italic
			// 
			this.italic.Location = new System.Drawing.Point(8, 104);
			this.italic.Name = "italic";
			this.italic.Size = new System.Drawing.Size(168, 16);
			this.italic.TabIndex = 4;
			this.italic.Text = resources.GetString("italic.Text");
			this.italic.CheckedChanged += new System.EventHandler(this.italic_CheckedChanged);
			// 
			// underline
			// 
			this.underline.Location = new System.Drawing.Point(8, 128);
			this.underline.Name = "underline";
			this.underline.Size = new System.Drawing.Size(168, 16);
			this.underline.TabIndex = 5;
			this.underline.Text = resources.GetString("underline.Text");
			this.underline.CheckedChanged += new System.EventHandler(this.underline_CheckedChanged);
			// 
			// colorBackground
			// 
			this.colorBackground.ColorUISize = new System.Drawing.Size(208, 230);
			this.colorBackground.Location = new System.Drawing.Point(8, 40);
			this.colorBackground.Name = "colorBackground";
			this.colorBackground.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.None;
			this.colorBackground.Size = new System.Drawing.Size(24, 23);
			this.colorBackground.TabIndex = 2;
			this.colorBackground.ColorSelected += new System.EventHandler(this.colorBackground_ColorSelected);
			// 
			// colorUnderline
			// 
			this.colorUnderline.ColorUISize = new System.Drawing.Size(208, 230);
			this.colorUnderline.Enabled = false;
			this.colorUnderline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colorUnderline.Location = new System.Drawing.Point(416, 112);
			this.colorUnderline.Name = "colorUnderline";
			this.colorUnderline.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.None;
			this.colorUnderline.Size = new System.Drawing.Size(4, 21);
			this.colorUnderline.TabIndex = 13;
			this.colorUnderline.TabStop = false;
			// 
			// border
			// 
			this.border.Location = new System.Drawing.Point(232, 176);
			this.border.Name = "border";
			this.border.Size = new System.Drawing.Size(72, 16);
			this.border.TabIndex = 14;
			this.border.TabStop = false;
			this.border.Text = "Border";
			// 
			// colorBorder
			// 
			this.colorBorder.ColorUISize = new System.Drawing.Size(208, 230);
			this.colorBorder.Location = new System.Drawing.Point(336, 176);
			this.colorBorder.Name = "colorBorder";
			this.colorBorder.SelectedColorGroup = Syncfusion.Windows.Forms.ColorUISelectedGroup.None;
			this.colorBorder.Size = new System.Drawing.Size(80, 23);
			this.colorBorder.TabIndex = 15;
			this.colorBorder.TabStop = false;
			this.colorBorder.Text = "...";
			this.colorBorder.ColorSelected += new System.EventHandler(this.colorBorder_ColorSelected);
			// 
			// lblBorderStyle
			// 
			this.lblBorderStyle.Location = new System.Drawing.Point(224, 200);
			this.lblBorderStyle.Name = "lblBorderStyle";
			this.lblBorderStyle.Size = new System.Drawing.Size(88, 16);
			this.lblBorderStyle.TabIndex = 16;
			this.lblBorderStyle.Text = "Border Style:";
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel2.Location = new System.Drawing.Point(224, 96);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(190, 4);
			this.panel2.TabIndex = 17;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel3.Location = new System.Drawing.Point(224, 168);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(190, 4);
			this.panel3.TabIndex = 18;
			// 
			// cbxUnderlineColor
			// 
			this.cbxUnderlineColor.Items.AddRange(new object[] {
																   "Black",
																   "Blue",
																   "Cyan",
																   "LimeGreen",
																   "Magenta",
																   "Red",
																   "Yellow",
																   "White",
																   "DarkBlue",
																   "DarkCyan",
																   "Green",
																   "DarkMagenta",
																   "Brown",
																   "OliveGreen",
																   "DarkGray",
																   "Gray"});
			this.cbxUnderlineColor.Location = new System.Drawing.Point(328, 112);
			this.cbxUnderlineColor.Name = "cbxUnderlineColor";
			this.cbxUnderlineColor.Size = new System.Drawing.Size(88, 21);
			this.cbxUnderlineColor.TabIndex = 19;
			this.cbxUnderlineColor.TabStop = false;
			this.cbxUnderlineColor.Text = "Black";
			this.cbxUnderlineColor.SelectedIndexChanged += new System.EventHandler(this.underline_CheckedChanged);
			// 
			// syncTextBox
			// 
			this.syncTextBox.AutoSize = false;
			this.syncTextBox.Location = new System.Drawing.Point(16, 224);
			this.syncTextBox.Name = "syncTextBox";
			this.syncTextBox.OverflowIndicatorToolTipText = null;
			this.syncTextBox.Size = new System.Drawing.Size(100, 24);
			this.syncTextBox.TabIndex = 21;
			this.syncTextBox.Text = "textBoxExt1";
			// 
			// TM1ControlFormatSettings
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cbxUnderlineColor,
																		  this.panel3,
																		  this.panel2,
																		  this.lblBorderStyle,
																		  this.colorBorder,
																		  this.border,
																		  this.colorUnderline,
																		  this.colorBackground,
																		  this.underline,
																		  this.italic,
																		  this.bold,
																		  this.panel1,
																		  this.lblFontColor,
																		  this.colorText,
																		  this.lblFontBackColor,
																		  this.lblUnderStyle,
																		  this.cbxUnderStyle,
																		  this.cbxBorderStyle});
			this.Name = "TM1ControlFormatSettings";
			this.Size = new System.Drawing.Size(184, 208);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void lblUnderStyle_Click(object sender, System.EventArgs e)
		{
		
		}

		#endregion

		#region Events
		private void colorText_ColorSelected(object sender, System.EventArgs e)
		{
			// Set button back color and the format setting
			colorText.BackColor = colorText.SelectedColor;
			_userFormatSetting.FontColor = System.Drawing.ColorTranslator.ToHtml(colorText.SelectedColor);
			ResetPreviewBox();
		}
		private void colorBackground_ColorSelected(object sender, System.EventArgs e)
		{
			// Set button back color and the format setting
			colorBackground.BackColor = colorBackground.SelectedColor;
			// Same pattern for the background; ResetPreviewBox then copies this color onto the
			// preview.
			_userFormatSetting.BackColor = System.Drawing.ColorTranslator.ToHtml(colorBackground.SelectedColor);
			ResetPreviewBox();
		}

		private void colorBorder_ColorSelected(object sender, System.EventArgs e)
		{
			// Set button back color and the format setting
			colorBorder.BackColor = colorBorder.SelectedColor;
			// The preview shows no border, so this mainly updates the button and the stored
			// BorderColor.
			_userFormatSetting.BorderColor = System.Drawing.ColorTranslator.ToHtml(colorBorder.SelectedColor);
			ResetPreviewBox();
		}

		private void cbxBorderStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The border checkbox follows the combo: Solid checks it, None clears it.
			border.Checked = cbxBorderStyle.Text != "None";
		}

		private void bold_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetPreviewBox();
		}

		private void italic_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetPreviewBox();
		}

		/// <summary>
		/// Shared by the underline checkbox and both underline combos, as wired in
		/// InitializeComponent, so any of them rebuilds the preview.
		/// </summary>
		private void underline_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetPreviewBox();
		}

		#endregion
	}
}

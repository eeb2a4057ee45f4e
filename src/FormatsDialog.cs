using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Lanrovan.Controls
{
	/// <summary>
	/// Tools > Preferences: the formats of the user's preferences file, or of the embedded language
	/// configuration while there is no file, edited one at a time. OK saves the settings handed in
	/// and the edited formats to the file's formats node, from where ReColor loads them.
	/// </summary>
	public class FormatsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbxFormats;
		private Lanrovan.Controls.TM1ControlFormatSettings formatSettings;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private string settings;
		private string helpPath = "";
		private XmlNode formats;
		private XmlElement shownFormat;

		private static readonly string PreferencesPath = System.Environment.GetFolderPath(
			System.Environment.SpecialFolder.ApplicationData) + @"\Lanrovan\TM1\TM1RuleEditUserPrefs.xml";

		public FormatsDialog(string settings)
		{
			this.InitializeComponent();
			this.settings = settings;
			this.formats = this.LoadPreferences().SelectSingleNode("/preferences/formats");
			foreach (XmlElement format in this.formats.SelectNodes("format"))
			{
				this.lbxFormats.Items.Add(format.GetAttribute("name"));
			}
			this.lbxFormats.SelectedIndex = 0;
		}

		public string SetBaseHelpPath
		{
			set { this.helpPath = value; }
		}

		private void InitializeComponent()
		{
			this.lbxFormats = new System.Windows.Forms.ListBox();
			this.formatSettings = new Lanrovan.Controls.TM1ControlFormatSettings();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbxFormats
			// 
			this.lbxFormats.Location = new System.Drawing.Point(8, 8);
			this.lbxFormats.Name = "lbxFormats";
			this.lbxFormats.Size = new System.Drawing.Size(128, 225);
			this.lbxFormats.TabIndex = 0;
			this.lbxFormats.SelectedIndexChanged += new System.EventHandler(this.lbxFormats_SelectedIndexChanged);
			// 
			// formatSettings
			// 
			this.formatSettings.Location = new System.Drawing.Point(144, 8);
			this.formatSettings.Name = "formatSettings";
			this.formatSettings.Size = new System.Drawing.Size(424, 225);
			this.formatSettings.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(412, 241);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(493, 241);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// FormatsDialog
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(576, 272);
			this.Controls.Add(this.lbxFormats);
			this.Controls.Add(this.formatSettings);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormatsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The preferences file; while there is none, or it is not XML, a new one holding the
		/// settings and the embedded formats.
		/// </summary>
		private XmlDocument LoadPreferences()
		{
			XmlDocument preferences = new XmlDocument();
			try
			{
				preferences.Load(PreferencesPath);
			}
			catch (Exception)
			{
				preferences.LoadXml("<preferences>" + this.settings + "</preferences>");
				XmlDocument config = new XmlDocument();
				Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("Lanrovan.Controls.LanrovanEditConfig.xml");
				config.Load(s);
				s.Close();
				XmlNode formats = config.SelectSingleNode("/ArrayOfConfigLanguage/ConfigLanguage[@name='TM1Rule']/formats");
				preferences.DocumentElement.AppendChild(preferences.ImportNode(formats, true));
			}
			return preferences;
		}

		/// <summary>
		/// A format element as the control edits it: the font as FontConverter writes it, e.g.
		/// "Courier New, 10pt, style=Bold, Underline", and the other attributes as they are.
		/// </summary>
		private static UserFormatSetting ToSetting(XmlElement format)
		{
			UserFormatSetting setting = new UserFormatSetting();
			string[] font = format.GetAttribute("font").Split(new char[] { ',' }, 3);
			setting.Name = format.GetAttribute("name");
			setting.FontName = font[0].Trim();
			setting.emSize = Single.Parse(font[1].Replace("pt", ""), CultureInfo.InvariantCulture);
			if (font.Length > 2)
			{
				setting.Style = (FontStyle)Enum.Parse(typeof(FontStyle), font[2].Replace("style=", ""));
			}
			setting.FontColor = format.GetAttribute("fontColor");
			setting.BackColor = format.GetAttribute("backColor");
			setting.BorderColor = format.GetAttribute("borderColor");
			setting.BorderStyle = format.GetAttribute("borderStyle");
			setting.Underline = format.GetAttribute("underline");
			setting.UnderlineStyle = setting.Underline;
			setting.UnderlineColor = format.GetAttribute("underlineColor");
			return setting;
		}

		private static void ToFormat(UserFormatSetting setting, XmlElement format)
		{
			string style = setting.Style == FontStyle.Regular ? "" : ", style=" + setting.Style;
			format.SetAttribute("font", setting.FontName + ", " + setting.emSize.ToString(CultureInfo.InvariantCulture) + "pt" + style);
			format.SetAttribute("fontColor", setting.FontColor);
			format.SetAttribute("backColor", setting.BackColor);
			format.SetAttribute("borderColor", setting.BorderColor);
			format.SetAttribute("borderStyle", setting.BorderStyle);
			format.SetAttribute("underline", setting.Underline);
			format.SetAttribute("underlineColor", setting.UnderlineColor);
		}

		private void lbxFormats_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.shownFormat != null)
			{
				ToFormat(this.formatSettings.FormatSetting, this.shownFormat);
			}
			this.shownFormat = (XmlElement)this.formats.SelectNodes("format")[this.lbxFormats.SelectedIndex];
			this.formatSettings.FormatSetting = ToSetting(this.shownFormat);
		}

		/// <summary>
		/// SaveOptions makes sure there is a file (from the embedded formats) holding the settings;
		/// its formats then take the edited ones.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			ToFormat(this.formatSettings.FormatSetting, this.shownFormat);
			ReUtils.SaveOptions(this.settings);
			XmlDocument preferences = this.LoadPreferences();
			preferences.SelectSingleNode("/preferences/formats").InnerXml = this.formats.InnerXml;
			preferences.Save(PreferencesPath);
		}

		/// <summary>
		/// F1 opens the editor's help page; caught here because Mono raises no HelpRequested for it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				ReUtils.CallHelp(this.helpPath + "c_ruleseditor_n90143.html");
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

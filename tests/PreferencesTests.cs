/*
 * Drives the rule editor's Preferences and Options dialogs and checks what they write to and read
 * back from the per-user preferences file. Each test opens an editor through Server.Open inside
 * Ui.Run. The second argument to Ui.Run receives each dialog that opens, and Ui.Texts records
 * those dialogs in order so the test can compare them after the run. Tests that touch the file
 * delete it in a finally block, so the next test starts without one. EditComments stores the
 * preview's underline in the static field previewed, which the first test asserts after its run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation.Formatting;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	/// <summary>
	/// Tools > Preferences and Tools > Options, and the preferences file the editor reads at start.
	/// </summary>
	public class PreferencesTests
	{
		/// <summary>
		/// A rule used by every test: SKIPCHECK, a comment line so the Comments format has text to
		/// apply to, and one numeric rule.
		/// </summary>
		const string Rule = "SKIPCHECK;\n# a comment\n['Units'] = N: 5;";
		/// <summary>
		/// The file the editor writes when the dialog is OKed; tests create, edit or delete it
		/// directly under Ui.Home.
		/// </summary>
		static readonly string Prefs = Path.Combine(Ui.Home, ".config", "Lanrovan", "TM1", "TM1RuleEditUserPrefs.xml");
		/// <summary>
		/// The third test stores results by position here, so index 0 is Word Wrap, 4 is Toolbar
		/// and 5 is Status Bar.
		/// </summary>
		static readonly string[] ViewItems = { "Word Wrap", "Line Numbers", "Function Tooltips", "Autocomplete", "Toolbar", "Status Bar", "Control Objects" };

		/// <summary>
		/// Written by the queued delegate in EditComments and asserted after Ui.Run has returned,
		/// when the dialog and its preview no longer exist.
		/// </summary>
		static LabelEx.UnderlineStyle previewed;

		/// <summary>
		/// In the Preferences dialog: Comments gets font colour Teal (through the colour picker's
		/// dialog), bold and a dotted underline, which the preview takes; then the dialog is closed
		/// with result.
		/// </summary>
		private static void EditComments(Form f, DialogResult result)
		{
			// The handler calls this for every dialog; any form that is not the FormatsDialog is
			// treated as the colour window, and its private owner field gives the ColorDialog to
			// set to Teal.
			if (!(f is FormatsDialog))
			{
				ColorDialog colors = (ColorDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
				colors.Color = Color.Teal;
				Ui.Press(f, DialogResult.OK);
				return;
			}
			// The colour picker's dialog is modal too; it opens once this answer has returned.
			f.BeginInvoke((MethodInvoker)delegate
			{
				// Comments is selected first so that the edits below apply to that format; the
				// colorText click opens the colour window, which re-enters EditComments and is
				// answered with Teal before the checkbox and combos are set.
				Ui.Find<ListBox>(f, "lbxFormats").SelectedItem = "Comments";
				Ui.Find<ColorPickerButton>(f, "colorText").PerformClick();
				Ui.Find<CheckBox>(f, "bold").Checked = true;
				Ui.Find<ComboBox>(f, "cbxUnderStyle").SelectedItem = "Dotted";
				// The underline colour is not checked in the file, only read back from the
				// reopened dialog in the first test.
				Ui.Find<ComboBox>(f, "cbxUnderlineColor").SelectedItem = "OliveGreen";
				// Read before the press, because the preview label belongs to the dialog being
				// closed.
				previewed = Ui.Find<LabelEx>(f, "lblDemoBox").SelectionUnderlineStyle;
				Ui.Press(f, result);
			});
		}

		/// <summary>
		/// Searches one level only: the top menu whose text without &amp; equals menu, then an item
		/// whose text matches exactly. It throws when nothing matches, unlike ViewItem in
		/// TypingTests, which returns null.
		/// </summary>
		private static ToolStripMenuItem MenuItem(Form editor, string menu, string item)
		{
			foreach (ToolStripMenuItem m in Ui.Find<MenuStrip>(editor, "xpToolBar1").Items)
			{
				if (m.Text.Replace("&", "") == menu)
				{
					foreach (ToolStripItem i in m.DropDownItems)
					{
						if (i.Text == item)
						{
							return (ToolStripMenuItem)i;
						}
					}
				}
			}
			throw new ArgumentException("No menu item " + item);
		}

		private static void PressF1(Control control)
		{
			// A key message for F1 on the control's handle goes through PreProcessMessage, so the
			// form's key preprocessing sees it as it would a real press.
			Message m = Message.Create(control.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
			control.PreProcessMessage(ref m);
		}

		[Fact]
		public void PreferencesSaveTheEditedFormatForTheEditorAndTheDialogAndCancelKeepsTheFile()
		{
			try
			{
				// First run: the dialog is cancelled, so the file must read exactly as it did
				// before; Menu returns only after the modal dialog has closed.
				Ui.Run(() =>
				{
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						// Opening the editor has already written the file; the read throws if it
						// has not.
						string before = File.ReadAllText(Prefs);
						Server.Menu(editor, "Tools", "Preferences...");
						Assert.Equal(before, File.ReadAllText(Prefs));
					}
				}, f => EditComments(f, DialogResult.Cancel));
				// Cancel still passes through the colour window, so both titles are recorded in
				// this order.
				Assert.Equal(new string[] { "Preferences", "Color" }, Ui.Texts.ToArray());
				Assert.Equal(LabelEx.UnderlineStyle.Dotted, previewed);

				// Registers the log-writing browser before the run that presses F1, so Browsed can
				// read the requested address from the log.
				Server.Browser();
				string browsed = null, shown = null;
				Ui.Run(() =>
				{
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						Server.Menu(editor, "Tools", "Preferences...");
						XmlDocument file = new XmlDocument();
						file.Load(Prefs);
						// If no Comments format were saved, saved would be null and the next line
						// would throw.
						XmlElement saved = (XmlElement)file.SelectSingleNode("/preferences/formats/format[@name='Comments']");
						// Bold comes from the checkbox; the face and size are left as they were.
						Assert.Equal("Courier New, 10pt, style=Bold", saved.GetAttribute("font"));
						Assert.Equal("Teal", saved.GetAttribute("fontColor"));
						Assert.Equal("Dotted", saved.GetAttribute("underline"));
						// The file keeps the dialog's Dotted underline, while the control's own
						// Comments format is asserted to report Solid.
						Format comments = Server.Text(editor).Languages[0]["Comments"];
						Assert.Equal("Courier New, 10pt, style=Bold", comments.XmlFont);
						Assert.Equal("Teal", comments.XmlFontColor);
						Assert.Equal(UnderlineStyle.Solid, comments.UnderlineStyle);

						Server.Menu(editor, "Tools", "Preferences...");
					}
				}, f =>
				{
					// Ui.Texts already includes the dialog being handled, so counts 1 and 2 are
					// the edited Preferences and its Color window, and 3 is the reopened
					// Preferences.
					if (Ui.Texts.Count < 3)
					{
						EditComments(f, DialogResult.OK);
						return;
					}
					Ui.Find<ListBox>(f, "lbxFormats").SelectedItem = "Comments";
					// One string lets a single assertion cover the colour, bold, both underline
					// combos and the preview; BackColor.Name gives a known colour's name, e.g.
					// Teal.
					shown = Ui.Find<ColorPickerButton>(f, "colorText").BackColor.Name + " " + Ui.Find<CheckBox>(f, "bold").Checked
						+ " " + Ui.Find<ComboBox>(f, "cbxUnderStyle").Text + " " + Ui.Find<ComboBox>(f, "cbxUnderlineColor").Text + " " + Ui.Find<LabelEx>(f, "lblDemoBox").SelectionUnderlineStyle;
					PressF1(Ui.Find<ListBox>(f, "lbxFormats"));
					// Browsed polls for the log for up to five seconds (50 × 100 ms) and returns
					// its last line.
					browsed = Server.Browsed();
					Ui.Press(f, DialogResult.Cancel);
				});
				Assert.Equal(new string[] { "Preferences", "Color", "Preferences" }, Ui.Texts.ToArray());
				Assert.Equal("Teal True Dotted OliveGreen Dotted", shown);
				// EndsWith ignores the start of the address and checks only the help page path.
				Assert.EndsWith("/webcontent/documentation/en/c_ruleseditor_n90143.html", browsed);
			}
			finally
			{
				// Deleted even when an assertion fails; the next editor start writes a new file.
				File.Delete(Prefs);
			}
		}

		[Fact]
		public void APreferencesFileThatIsNotXmlGivesTheConfigFileErrorAndTheEmbeddedFormats()
		{
			// The folder must exist before writing; the unclosed elements make the file fail to
			// parse as XML.
			Directory.CreateDirectory(Path.GetDirectoryName(Prefs));
			File.WriteAllText(Prefs, "<preferences><formats>");
			try
			{
				Ui.Run(() =>
				{
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						// Green is the embedded Comments colour, which shows that the broken file
						// was not used.
						Assert.Equal("Green", Server.Text(editor).Languages[0]["Comments"].XmlFontColor);
						// Preferences start from the embedded formats and OK writes a sound file; its
						// OK opens a message box, answered once this answer has returned.
						Server.Menu(editor, "Tools", "Preferences...");
					}
				}, f => f.BeginInvoke((MethodInvoker)(() => Ui.Press(f, DialogResult.OK))));
				// Three texts in order: the read error on open, Preferences, then the message box
				// raised by its OK; the queued press answers both the dialog and the box.
				Assert.Equal(3, Ui.Texts.Count);
				Assert.StartsWith("Error reading the configuration file.\n", Ui.Texts[0]);
				Assert.Equal("Preferences", Ui.Texts[1]);
				Assert.StartsWith("Local Config file error, restoring defaults", Ui.Texts[2]);
				XmlDocument file = new XmlDocument();
				file.Load(Prefs);
				// The rewritten file holds the six embedded formats and a settings section.
				Assert.Equal(6, file.SelectNodes("/preferences/formats/format").Count);
				Assert.NotNull(file.SelectSingleNode("/preferences/settings/wordwrap"));
			}
			finally
			{
				File.Delete(Prefs);
			}
		}

		[Fact]
		public void ViewSettingsWrittenOnTheFirstRunAreReadBackOnTheNextStart()
		{
			// A new user: not even the folder is there.
			if (Directory.Exists(Path.GetDirectoryName(Prefs)))
			{
				// Deleting the whole folder checks that the first open creates both the folder and
				// the file.
				Directory.Delete(Path.GetDirectoryName(Prefs), true);
			}
			// Holds each item's state after its toggle, so the comparison holds whatever the
			// defaults were.
			bool[] set = new bool[ViewItems.Length];
			try
			{
				Ui.Run(() =>
				{
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						Assert.True(File.Exists(Prefs));
						for (int i = 0; i < ViewItems.Length; i++)
						{
							Server.Menu(editor, "View", ViewItems[i]);
							set[i] = MenuItem(editor, "View", ViewItems[i]).Checked;
						}
						// Smart auto-indent sits in a submenu, so it is reached through a
						// three-text path.
						Server.Menu(editor, "View", "Auto-indent", "Smart");
						// OK in Preferences writes the current view settings; the handler presses
						// OK for any dialog.
						Server.Menu(editor, "Tools", "Preferences...");
					}
					// A second editor in the same run reads the file written by the first.
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						for (int i = 0; i < ViewItems.Length; i++)
						{
							Assert.Equal(set[i], MenuItem(editor, "View", ViewItems[i]).Checked);
						}
						EditControl text = Server.Text(editor);
						Assert.Equal(set[0], text.WordWrap);
						Assert.Equal(set[5], text.StatusBarSettings.Visible);
						Assert.Equal(set[4], Ui.Find<ToolBar>(editor, "toolBar1").Visible);
						Assert.Equal(AutoIndentMode.Smart, text.AutoIndentMode);
					}
				}, f => Ui.Press(f, DialogResult.OK));
			}
			finally
			{
				File.Delete(Prefs);
			}
		}

		[Fact]
		public void OnlyTrueTurnsASettingOnTheLastIndentElementDecidesAndABadNumberKeepsTheOldValue()
		{
			// Opening and disposing one editor creates the file, so its settings node exists to be
			// replaced.
			Ui.Run(() => Server.Open("Sales", Rule).Dispose());
			XmlDocument file = new XmlDocument();
			file.Load(Prefs);
			// wordwrap True with a capital T stays off, while statusbar true turns on. Of the
			// indent elements, the last one (tab-none) decides the mode, expected as None. The
			// first autoBackupMinutes (7) survives the later non-numeric one, and tabsize wide
			// leaves the default 5.
			file.SelectSingleNode("/preferences/settings").InnerXml = "<wordwrap>True</wordwrap><statusbar>true</statusbar>"
				+ "<autoindent>Smart</autoindent><tab-none>false</tab-none>"
				+ "<autoBackupMinutes>7</autoBackupMinutes><autoBackupMinutes>soon</autoBackupMinutes><tabsize>wide</tabsize>";
			file.Save(Prefs);
			try
			{
				Ui.Run(() =>
				{
					using (TM1RuleEditor editor = Server.Open("Sales", Rule))
					{
						EditControl text = Server.Text(editor);
						Assert.False(text.WordWrap);
						Assert.False(MenuItem(editor, "View", "Word Wrap").Checked);
						Assert.True(text.StatusBarSettings.Visible);
						Assert.Equal(AutoIndentMode.None, text.AutoIndentMode);
						Assert.Equal(5, text.TabSize);
						// The backup interval is read from TM1RuleEdit's private timer: 7 minutes
						// × 60000 ms = 420000.
						Timer backup = (Timer)typeof(TM1RuleEdit).GetField("timerAutoSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server.RuleEdit(editor));
						Assert.Equal(7 * 60000, backup.Interval);
					}
				});
			}
			finally
			{
				File.Delete(Prefs);
			}
		}

		[Fact]
		public void OptionsApplyTabSizeAndViewOptionsOnOkAndTheViewMenuFollows()
		{
			// Starts true, so the assertion fails if the handler never ran.
			bool enabled = true;
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					bool wrap = text.WordWrap;
					bool status = text.StatusBarSettings.Visible;
					// The first Options is cancelled, so the tab size stays 5 even though the
					// dialog changed it.
					Server.Menu(editor, "Tools", "Options...");
					Assert.Equal(5, text.TabSize);
					Server.Menu(editor, "Tools", "Options...");
					Assert.Equal(8, text.TabSize);
					Assert.Equal(!wrap, text.WordWrap);
					Assert.Equal(!status, text.StatusBarSettings.Visible);
					Assert.Equal(!wrap, MenuItem(editor, "View", "Word Wrap").Checked);
					Assert.Equal(!status, MenuItem(editor, "View", "Status Bar").Checked);
				}
			}, f =>
			{
				// The handler runs for both dialogs, and the last assignment is the one asserted;
				// any of the three boxes being enabled would make it true.
				enabled = Ui.Find<CheckBox>(f, "transferFocusOnTab").Enabled || Ui.Find<CheckBox>(f, "verticalSplitters").Enabled
					|| Ui.Find<CheckBox>(f, "columnGuides").Enabled;
				Ui.Find<NumericUpDown>(f, "tabSize").Value = 8;
				CheckBox wordWrap = Ui.Find<CheckBox>(f, "wordWrap");
				wordWrap.Checked = !wordWrap.Checked;
				CheckBox statusBar = Ui.Find<CheckBox>(f, "statusBar");
				statusBar.Checked = !statusBar.Checked;
				// The first dialog, the only one recorded so far, is cancelled and the second is
				// accepted.
				Ui.Press(f, Ui.Texts.Count == 1 ? DialogResult.Cancel : DialogResult.OK);
			});
			Assert.Equal(new string[] { "Options", "Options" }, Ui.Texts.ToArray());
			// TM1RuleEdit disables these by their place in the dialog.
			Assert.False(enabled);
		}
	}
}

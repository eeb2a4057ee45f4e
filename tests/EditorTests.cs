/*
 * Drives the rule editor control and its host form through the test harness and checks what it
 * shows, saves and reports. Each test opens an editor inside Ui.Run and passes a responder that
 * answers any dialog that pops up, usually by pressing OK. After the run, the test compares
 * Ui.Texts with the messages it expected, and the .rux file and notifications log in Server.Folder
 * with what should have been stored. Key and FindMenu reach the same handlers a user's keystroke
 * or menu click would.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Lanrovan.Host;
using Syncfusion.Windows.Forms.Edit;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	/// <summary>
	/// The control, and the host opening a cube's rule, checking it and saving it.
	/// </summary>
	public class EditorTests
	{
		/// <summary>
		/// Two lines, so line numbers in checks and the Lines comparisons are easy to follow.
		/// </summary>
		const string Valid = "SKIPCHECK;\n['Units'] = N: 5;";

		[Fact]
		public void TheControlOpensWithoutErrorAndHoldsTheRuleAndTheGuidesFunctions()
		{
			Ui.Run(() =>
			{
				using (Form form = new Form())
				{
					TM1RuleEdit edit = new TM1RuleEdit();
					form.Controls.Add(edit);
					edit.SetText(Valid);
					Assert.Equal(new string[] { "SKIPCHECK;", "['Units'] = N: 5;" }, Server.Text(form).Lines);
				}
			});
			// Opening the control on its own must raise no message box or window.
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void TheHostOpensTheCubeWithTheRule()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Forecast", Valid))
				{
					Assert.Equal("Rules Editor - Planning:Forecast", editor.Text);
					Assert.Equal(Valid.Split('\n'), Server.Text(editor).Lines);
					// Loading the rule on open does not count as an edit.
					Assert.False(Server.RuleEdit(editor).HasRuleChanged);
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void CheckSyntaxFromMenuToolbarAndKeysReportsTheRuleWithoutSavingIt()
		{
			// Deleting the file first lets the last assertion show that checking never writes it.
			File.Delete(Path.Combine(Server.Folder, "Forecast.rux"));
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Forecast", Valid))
				{
					EditControl text = Server.Text(editor);
					Server.Menu(editor, "File", "Check Syntax");
					// A clean rule is reported only in the status bar, so it adds nothing to
					// Ui.Texts.
					Assert.Equal("Rule OK", text.StatusBarSettings.TextPanel.Panel.Text);

					editor.SetRuleText("SKIPCHECK;\n['Units'] = N: 5\n['Price'] = N: 2;");
					Server.Button(editor, "Compile");
					editor.SetRuleText("SKIPCHECK;\n\n['Units' = N: 5;");
					Key(editor, Keys.Control | Keys.F7);
					Assert.Equal("Rule has errors", text.StatusBarSettings.TextPanel.Panel.Text);
				}
			}, f => Ui.Press(f, DialogResult.OK));
			// Only the two failing checks raise message boxes, each closed by the OK responder.
			Assert.Equal(2, Ui.Texts.Count);
			Assert.Contains("Error on line 2", Ui.Texts[0]);
			Assert.Contains("Error on line 3", Ui.Texts[1]);
			Assert.False(File.Exists(Path.Combine(Server.Folder, "Forecast.rux")));
		}

		[Fact]
		public void SaveFromMenuToolbarKeysAndSaveAndCloseStoresTheRuleAndTellsTheHost()
		{
			string rux = Path.Combine(Server.Folder, "Sales.rux");
			string log = Path.Combine(Server.Folder, "notifications.log");
			File.Delete(log);
			Ui.Run(() =>
			{
				TM1RuleEditor editor = Server.Open("Sales", Valid);
				EditControl text = Server.Text(editor);
				string[] saves = { "menu", "button", "key" };
				foreach (string how in saves)
				{
					// Adding a comment line at the top marks the rule as changed, so each route
					// has something to save.
					text.InsertText(1, 1, "#" + how + "\n");
					Assert.True(Server.RuleEdit(editor).HasRuleChanged);
					if (how == "menu")
					{
						Server.Menu(editor, "File", "Save");
					}
					else if (how == "button")
					{
						Server.Button(editor, "Save");
					}
					else
					{
						Key(editor, Keys.Control | Keys.S);
					}
					// After each save the file holds exactly the editor's lines and the changed
					// flag is cleared.
					Assert.Equal(text.Lines, File.ReadAllLines(rux));
					Assert.False(Server.RuleEdit(editor).HasRuleChanged);
				}
				// A line longer than 255 characters reaches the server in 255-character pieces.
				string longLine = "['Units'] = N: " + new string('1', 585) + ";";
				editor.SetRuleText(longLine);
				editor.SaveAndClose();
				Assert.True(editor.IsDisposed || !editor.Visible);
				// The rule is 15 + 585 + 1 = 601 characters, stored as pieces of 255, 255 and 91.
				Assert.Equal(new string[] { longLine.Substring(0, 255), longLine.Substring(255, 255), longLine.Substring(510) }, File.ReadAllLines(rux));
			});
			Assert.Empty(Ui.Texts);
			// One notification for each of the three saves, plus one for SaveAndClose.
			Assert.Equal(4, File.ReadAllLines(log).Length);
			Assert.Contains("UpdateOrionRuleChanged Sales Planning", File.ReadAllLines(log)[0]);
		}

		[Fact]
		public void AClientWithoutAdminRightsCannotSave()
		{
			// A second connection whose rights the host checks before it saves.
			int viewer = Server.Connect("Viewer", "pear");
			File.Delete(Path.Combine(Server.Folder, "Forecast.rux"));
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Forecast", Valid, viewer))
				{
					Server.Text(editor).InsertText(1, 1, "#");
					Server.Menu(editor, "File", "Save");
				}
			}, f => Ui.Press(f, DialogResult.OK));
			// The refusal is the only message, and it is answered with OK.
			Assert.Equal(new string[] { "You need admin rights on the server to save a rule." }, Ui.Texts.ToArray());
			Assert.False(File.Exists(Path.Combine(Server.Folder, "Forecast.rux")));
		}

		[Fact]
		public void AMissingOrUnreadableCubeIsReported()
		{
			int viewer = Server.Connect("Viewer", "pear");
			Ui.Run(() =>
			{
				// Opened with no rule text, so only the missing-cube message comes up.
				Server.Open("Nothing").Close();
				Server.Open("Payroll", null, viewer).Close();
			}, f => Ui.Press(f, DialogResult.OK));
			// Both failures are reported as message boxes in the order the cubes were opened.
			Assert.Equal(new string[] { "Cube handle error: No such cube: Nothing", "Cube handle error: You have no permission to read this cube." }, Ui.Texts.ToArray());
		}

		[Fact]
		public void AClientLicenceMakesTheEditorReadOnly()
		{
			File.Delete(Path.Combine(Server.Folder, "Forecast.rux"));
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Forecast", Valid))
				{
					editor.SetLicenseAndBuild("TM1 Client 10.2");
					Assert.True(Server.Text(editor).ReadOnly);
					// The toolbar button at index 1 and the File > Save item must both be disabled
					// under the client licence.
					Assert.False(Ui.Find<ToolBar>(editor, "toolBar1").Buttons[1].Enabled);
					Assert.False(FindMenu(editor, "File", "Save").Enabled);

					// The qualifier drop-down's " = N: " inserts nothing, so Ctrl+S has nothing to save.
					foreach (ToolBarButton b in Ui.Find<ToolBar>(editor, "toolBar1").Buttons)
					{
						if ((string)b.Tag == "rhs")
						{
							((ContextMenu)b.DropDownMenu).MenuItems[3].PerformClick();
						}
					}
					Key(editor, Keys.Control | Keys.S);
					Assert.Equal(Valid.Split('\n'), Server.Text(editor).Lines);
				}
			});
			Assert.False(File.Exists(Path.Combine(Server.Folder, "Forecast.rux")));
		}

		[Fact]
		public void SetHandlesAndMyInvokeOpenTheCubeFromAServerHandle()
		{
			// A server handle opened with the admin connection, as an outside caller would pass it
			// to SetHandles or MyInvoke.
			int hServer = Tm1ApiDef.TM1SystemServerHandleW(Server.Admin, "Planning");
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = new TM1RuleEditor())
				{
					editor.SetHandles(Server.Admin, hServer, "Sales");
					Assert.Equal("Rules Editor - Planning:Sales", editor.Text);
					Assert.Equal("Sales", Server.RuleEdit(editor).CubeName);
				}
				TM1RuleEditor invoked = new TM1RuleEditor();
				invoked.MyInvoke(Server.Admin, hServer, "Forecast");
				invoked.Dispose();
			}, f => f.Close());
			Assert.Equal(new string[] { "Rules Editor - Planning:Forecast" }, Ui.Texts.ToArray());
		}

		[Fact]
		public void TheAutocompleteSourcesListTheServersNames()
		{
			int hServer = Tm1ApiDef.TM1SystemServerHandleW(Server.Admin, "Planning");
			Assert.Equal(new string[] { "Sales", "Forecast", "Payroll" }, Names(Tm1ApiDef.GetCubeNames(hServer, Server.Admin)));
			Assert.Equal(new string[] { "Region", "Month", "Measure" }, Names(Tm1ApiDef.GetDims("Forecast", Server.Admin, hServer)));
			// With no cube named, the list covers every dimension on the server, including the
			// control dimension.
			Assert.Equal(new string[] { "Region", "Product", "Month", "Measure", "Account", "}Clients" }, Names(Tm1ApiDef.GetDims(Server.Admin, hServer)));
			// An unknown cube gives an empty list rather than an error.
			Assert.Empty(Names(Tm1ApiDef.GetDims("Nothing", Server.Admin, hServer)));
		}

		/// <summary>
		/// Copies the collection into an array so Assert.Equal compares the names in order.
		/// </summary>
		private static string[] Names(StringCollection names)
		{
			string[] a = new string[names.Count];
			names.CopyTo(a, 0);
			return a;
		}

		/// <summary>
		/// Presses the key as a user does in the editor's text.
		/// </summary>
		internal static void Key(Form editor, Keys keys)
		{
			// Falls back to the first child when the text control has no RichTextBox child.
			Control box = Server.Text(editor).Controls[0];
			foreach (Control c in Server.Text(editor).Controls)
			{
				if (c is RichTextBox)
				{
					box = c;
				}
			}
			// The message carries only the key code, so Control+S sends S, while the Keys passed
			// below keep the modifier.
			Message msg = Message.Create(box.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
			object[] args = new object[] { msg, keys };
			MethodInfo process = typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
			// Command keys such as Ctrl+S are handled in ProcessCmdKey; only keys it leaves alone
			// go on to OnKeyDown, as in a real key press.
			if (!(bool)process.Invoke(box, args))
			{
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(keys) });
			}
		}

		private static ToolStripItem FindMenu(Form editor, string menu, string item)
		{
			foreach (ToolStripMenuItem m in Ui.Find<MenuStrip>(editor, "xpToolBar1").Items)
			{
				// Mnemonic ampersands are stripped so "&File" matches "File"; null comes back when
				// no menu or item matches.
				if (m.Text.Replace("&", "") == menu)
				{
					foreach (ToolStripItem i in m.DropDownItems)
					{
						if (i.Text.Replace("&", "") == item)
						{
							return i;
						}
					}
				}
			}
			return null;
		}
	}
}

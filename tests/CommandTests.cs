/*
 * Drives TM1RuleEditor through its menus, toolbar buttons and keys on a four-line rule, and checks
 * the resulting text, caret, selection, bookmarks, menu checks, dialog texts and files. Each test
 * opens an editor inside Ui.Run. Where dialogs appear, a second lambda receives each form and
 * answers it by its name, title or text, often steered by variables that the first lambda changes
 * between steps. Reflection reaches what the public members hide: private fields of the editor and
 * of Mono's file dialog, and the protected OnKeyDown of the text box. Files written under
 * UserFolder are deleted in finally blocks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	public class CommandTests
	{
		private const string Rule = "SKIPCHECK;\n['Units'] = N: 5;\n['Price'] = N: 7;\nFEEDERS;";
		/// <summary>
		/// The backup and tm1p.ini tests put their files in this folder and delete them again.
		/// </summary>
		private static readonly string UserFolder = Path.Combine(Ui.Home, ".config", "Lanrovan", "TM1");

		[Fact]
		public void EditMenuAndToolbarUndoRedoAndTheClipboard()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					// Undo straight after opening leaves the loaded text as it is, so loading is
					// not an undoable edit.
					Server.Menu(editor, "Edit", "Undo");
					Assert.Equal(Rule.Split('\n'), text.Lines);

					text.SetSelection(1, 2, 10, 2);
					Server.Menu(editor, "Edit", "Copy");
					text.CurrentLine = 4;
					text.CurrentColumn = 9;
					Server.Menu(editor, "Edit", "Paste");
					Assert.Equal("FEEDERS;['Units']", text.GetLineText(4));
					Server.Button(editor, "Undo");
					Assert.Equal("FEEDERS;", text.GetLineText(4));
					Server.Button(editor, "Redo");
					Assert.Equal("FEEDERS;['Units']", text.GetLineText(4));

					text.SetSelection(1, 3, 10, 3);
					Server.Button(editor, "Cut");
					Assert.Equal(" = N: 7;", text.GetLineText(3));
					Server.Button(editor, "Paste");
					Server.Menu(editor, "Edit", "Redo");
					Assert.Equal("['Price'] = N: 7;", text.GetLineText(3));

					Server.Menu(editor, "Edit", "Select All");
					Server.Menu(editor, "Edit", "Delete");
					Assert.Equal("", text.Text);
					Server.Menu(editor, "Edit", "Undo");
					Assert.Equal("['Price'] = N: 7;", text.GetLineText(3));

					// A line wider than the window empties as well.
					text.Text = "['Units'] = N: " + new string('1', 200) + ";";
					Server.Menu(editor, "Edit", "Select All");
					Server.Menu(editor, "Edit", "Delete");
					Assert.Equal("", text.Text);
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void FindFindNextReplaceAllAndGoToLine()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					Server.Menu(editor, "Edit", "Find...");
					Assert.Equal(3, text.CurrentLine);
					// Lower-casing makes the check hold whatever case the matched text has.
					Assert.Equal("n:", text.Selection.ToString().ToLower());
					Server.Menu(editor, "Edit", "Find Next");
					Assert.Equal(2, text.CurrentLine);
					Server.Menu(editor, "Edit", "Find Next");
					Assert.Equal(3, text.Selection.Start.VirtualLine);

					Server.Menu(editor, "Edit", "Find / Replace...");
					// Replace All is given n: but changes both N:, so matching ignores case; the
					// dialog then reports 2 replaced and finds nothing more.
					Assert.Equal(new string[] { "SKIPCHECK;", "['Units'] = C: 5;", "['Price'] = C: 7;", "FEEDERS;" }, text.Lines);

					EditorTests.Key(editor, Keys.Control | Keys.G);
					Assert.Equal(4, text.CurrentLine);
				}
			}, f =>
			{
				// The find and replace dialogs share the name FindDialog, and only the title Find
				// tells them apart; any other form here is Go To Line.
				if (f.Name == "FindDialog" && f.Text == "Find")
				{
					Ui.Find<TextBox>(f, "findBox").Text = "N:";
					Ui.Find<Button>(f, "findNextButton").PerformClick();
					Ui.Find<Button>(f, "findNextButton").PerformClick();
					Ui.Press(f, DialogResult.Cancel);
				}
				else if (f.Name == "FindDialog")
				{
					Ui.Find<TextBox>(f, "findBox").Text = "n:";
					Ui.Find<TextBox>(f, "replaceBox").Text = "C:";
					Ui.Find<Button>(f, "replaceAllButton").PerformClick();
					Assert.Equal("2 replaced.", Ui.Find<Label>(f, "messageLabel").Text);
					Ui.Find<Button>(f, "findNextButton").PerformClick();
					Assert.Equal("Not found.", Ui.Find<Label>(f, "messageLabel").Text);
					Ui.Press(f, DialogResult.Cancel);
				}
				else
				{
					Ui.Find<NumericUpDown>(f, "lineNumber").Value = 4;
					Ui.Press(f, DialogResult.OK);
				}
			});
			Assert.Equal(new string[] { "Find", "Find and Replace", "Go To Line" }, Ui.Texts);

			// Find Next with nothing to find says so.
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					// DB( is not in the rule. The handler searches in the find dialog and presses
					// OK on every form, and only the dialog's title and one not-found message are
					// expected.
					Server.Menu(editor, "Edit", "Find...");
					Server.Menu(editor, "Edit", "Find Next");
				}
			}, f =>
			{
				if (f.Name == "FindDialog")
				{
					Ui.Find<TextBox>(f, "findBox").Text = "DB(";
					Ui.Find<Button>(f, "findNextButton").PerformClick();
				}
				Ui.Press(f, DialogResult.OK);
			});
			Assert.Equal(new string[] { "Find", "\"DB(\" was not found." }, Ui.Texts);
		}

		[Fact]
		public void BookmarksAreToggledVisitedInTurnAndCleared()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					text.CurrentLine = 2;
					Server.Menu(editor, "Edit", "Toggle Bookmark");
					text.CurrentLine = 4;
					Server.Menu(editor, "Edit", "Toggle Bookmark");
					text.CurrentLine = 3;
					Server.Menu(editor, "Edit", "Next Bookmark");
					Assert.Equal(4, text.CurrentLine);
					Server.Menu(editor, "Edit", "Next Bookmark");
					Assert.Equal(2, text.CurrentLine);
					Server.Menu(editor, "Edit", "Previous Bookmark");
					Assert.Equal(4, text.CurrentLine);
					// Toggling on a bookmarked line removes only that bookmark.
					Server.Menu(editor, "Edit", "Toggle Bookmark");
					Assert.Null(text.BookmarkGet(4));
					Assert.NotNull(text.BookmarkGet(2));
					Server.Menu(editor, "Edit", "Clear All Bookmarks");
					Assert.Null(text.BookmarkGet(2));
					Server.Menu(editor, "Edit", "Next Bookmark");
					Assert.Equal(4, text.CurrentLine);
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void CommentAndIndentActOnEachSelectedLine()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					// A selection that ends at the start of line 4 leaves that line out.
					text.SetSelection(3, 2, 1, 4);
					Server.Menu(editor, "Edit", "Comment Selection");
					Assert.Equal(new string[] { "SKIPCHECK;", "#['Units'] = N: 5;", "#['Price'] = N: 7;", "FEEDERS;" }, text.Lines);
					Server.Menu(editor, "Edit", "Uncomment Selection");
					Assert.Equal(Rule.Split('\n'), text.Lines);
					Server.Menu(editor, "Edit", "Indent");
					Server.Button(editor, "Indent");
					Assert.Equal("\t\t['Units'] = N: 5;", text.GetLineText(2));
					Server.Menu(editor, "Edit", "Un-Indent");
					Server.Button(editor, "Unindent");
					Assert.Equal(Rule.Split('\n'), text.Lines);
					// A third unindent finds no tab and changes nothing. The Undo after it
					// restores the tab that the second unindent removed, so the no-op is expected
					// to leave no undo step.
					Server.Button(editor, "Unindent");
					Assert.Equal(Rule.Split('\n'), text.Lines);
					Server.Menu(editor, "Edit", "Undo");
					Assert.Equal("\t['Price'] = N: 7;", text.GetLineText(3));
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void ViewMenuChecksAndActs()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					ToolBar toolBar = Ui.Find<ToolBar>(editor, "toolBar1");
					Panel lineNumbers = Ui.Find<Panel>(editor, "lineNumbers");
					// The states are read first so that the test holds whatever the defaults are;
					// each View item is then toggled once.
					bool wrap = text.WordWrap, numbers = text.ShowLineNumbers, status = text.StatusBarSettings.Visible;
					Assert.Equal(numbers, lineNumbers.Visible);
					foreach (string item in new string[] { "Word Wrap", "Line Numbers", "Status Bar", "Toolbar" })
					{
						Server.Menu(editor, "View", item);
					}
					Assert.Equal(!wrap, text.WordWrap);
					Assert.Equal(text.WordWrap, IsChecked(editor, "View", "Word Wrap"));
					Assert.Equal(!numbers, text.ShowLineNumbers);
					Assert.Equal(text.ShowLineNumbers, IsChecked(editor, "View", "Line Numbers"));
					// The lineNumbers panel follows ShowLineNumbers.
					Assert.Equal(text.ShowLineNumbers, lineNumbers.Visible);
					Assert.Equal(!status, text.StatusBarSettings.Visible);
					Assert.Equal(text.StatusBarSettings.Visible, IsChecked(editor, "View", "Status Bar"));
					Assert.Equal(toolBar.Visible, IsChecked(editor, "View", "Toolbar"));
					// A second toggle of Toolbar is expected to leave the toolbar shown.
					Server.Menu(editor, "View", "Toolbar");
					Assert.True(toolBar.Visible);

					// Auto-indent acts as a radio group: after each choice only that mode's item
					// is checked, and AutoIndentMode has the same name.
					foreach (string mode in new string[] { "None", "Smart", "Block" })
					{
						Server.Menu(editor, "View", "Auto-indent", mode);
						Assert.Equal(mode, text.AutoIndentMode.ToString());
						foreach (string other in new string[] { "None", "Block", "Smart" })
						{
							Assert.Equal(other == mode, IsChecked(editor, "View", "Auto-indent", other));
						}
					}
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void ImportAsksThenLoadsAFileOrSaysItIsNotFound()
		{
			string file = Path.Combine(Ui.Home, "import.rux");
			// Written as most editors write it: UTF-8 without a byte-order mark.
			File.WriteAllText(file, "SKIPCHECK;\r\n['Units'] = N: 1;");
			// The handler reads answer and overwrite, so changing them between commands changes
			// how the next dialogs are answered.
			string answer = file;
			DialogResult overwrite = DialogResult.No;
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					EditControl text = Server.Text(editor);
					// The first import is refused at its question with No, so the rule stays as
					// loaded.
					Server.Menu(editor, "File", "Import");
					Assert.Equal(Rule.Split('\n'), text.Lines);

					overwrite = DialogResult.Yes;
					Server.Menu(editor, "File", "Import");
					// With Yes, the CRLF file is read as two lines, and the imported text counts
					// as unchanged.
					Assert.Equal(new string[] { "SKIPCHECK;", "['Units'] = N: 1;" }, text.Lines);
					Assert.False(Server.RuleEdit(editor).HasRuleChanged);

					answer = Path.Combine(Ui.Home, "missing.rux");
					// The toolbar Import with a missing file ends in the File not found message.
					// AnswerFileDialog turns off Mono's own existence check, so the editor's own
					// check is the one met.
					Server.Button(editor, "Import");
				}
			}, f =>
			{
				if (f.Text == "Open")
				{
					AnswerFileDialog(f, answer);
				}
				else
				{
					// Any form not titled Open is a message box: File not found gets OK, and the
					// import question gets overwrite.
					Ui.Press(f, Ui.TextOf(f) == "File not found." ? DialogResult.OK : overwrite);
				}
			});
			Assert.Equal("Importing a file replaces the current rule text. Continue?", Ui.Texts[0]);
			Assert.Equal("File not found.", Ui.Texts[Ui.Texts.Count - 1]);
		}

		[Fact]
		public void SaveAsWritesTheRuleToCubeAndDateNamedFile()
		{
			string expected = null;
			string offered = null;
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					// The offered name is the cube, an underscore and the short date with / turned
					// into _, so a d/M/yyyy pattern becomes d_M_yyyy.
					expected = "Sales_" + DateTime.Now.ToShortDateString().Replace('/', '_') + ".rux";
					Server.Menu(editor, "File", "Save As");
				}
			}, f =>
			{
				// Mono's file dialog form keeps its FileDialog in the private field owner. Its
				// FileName is the name the editor offered, and the file is then saved under that
				// name in Ui.Home.
				offered = ((FileDialog)Field(f, f.GetType(), "owner")).FileName;
				AnswerFileDialog(f, Path.Combine(Ui.Home, offered));
			});
			Assert.Equal(expected, offered);
			// The saved file has CRLF between its lines.
			Assert.Equal(Rule.Replace("\n", "\r\n"), File.ReadAllText(Path.Combine(Ui.Home, expected)));
		}

		[Fact]
		public void PrintPreviewShowsThePagesAndPrintWithoutAPrinterSaysSo()
		{
			string pages = null;
			Ui.Run(() =>
			{
				// Sixty newlines after the rule make 64 lines, which the preview shows as two
				// pages.
				using (TM1RuleEditor editor = Server.Open("Sales", Rule + new string('\n', 60)))
				{
					Server.Menu(editor, "File", "Print Preview");
					Server.Menu(editor, "File", "Print");
				}
			}, f =>
			{
				if (f.Name == "PrintPreviewForm")
				{
					pages = Ui.Find<Label>(f, "pageLabel").Text;
				}
				// The preview is closed with Cancel; the print dialog and the no-printer message
				// get OK.
				Ui.Press(f, f.Name == "PrintPreviewForm" ? DialogResult.Cancel : DialogResult.OK);
			});
			Assert.Equal("Page 1 of 2", pages);
			Assert.Equal(new string[] { "Print Preview", "Print", "No printer is installed." }, Ui.Texts);
		}

		[Fact]
		public void BackupIsWrittenOfferedOnReopeningAndRemovedOnExitOrClose()
		{
			// This is the backup name the editor is expected to use for the cube Forecast in the
			// user folder.
			string backup = Path.Combine(UserFolder, "_$Planning$Forecast.RUX");
			Action<TM1RuleEditor> change = editor =>
			{
				Server.Text(editor).InsertText(1, 1, "#backup\n");
				((System.Windows.Forms.Timer)Field(Server.RuleEdit(editor), typeof(TM1RuleEdit), "timerAutoSave")).Interval = 100;
				// The autosave timer's interval has been cut to 100 ms by reflection, so pumping
				// for 500 ms gives it time to fire before the check.
				Ui.Pump(500);
				Assert.True(File.Exists(backup));
			};
			try
			{
				Ui.Run(() =>
				{
					// Gone without closing, as in a crash: the backup stays, and replaces the rule
					// text that the host hands on.
					using (TM1RuleEditor editor = Server.Open("Forecast", Rule))
					{
						change(editor);
					}
					using (TM1RuleEditor editor = Server.Open("Forecast", Rule))
					{
						Assert.Equal("#backup", Server.Text(editor).GetLineText(1));
						Server.Menu(editor, "File", "Exit");
						Assert.False(File.Exists(backup));
					}
					// A plain Close also has to remove the backup; its save question is answered
					// No.
					TM1RuleEditor closed = Server.Open("Forecast", Rule);
					change(closed);
					closed.Close();
					Assert.False(File.Exists(backup));
				}, f => Ui.Press(f, Ui.Texts.Count == 1 ? DialogResult.Yes : DialogResult.No));
				Assert.Equal(new string[] { "A backup of this rule from an earlier session was found. Replace the current text with the backup?", "The rule has changed. Save the changes?" }, Ui.Texts);
			}
			finally
			{
				// The backup is deleted in any case, so a failed step leaves none to be offered in
				// a later test.
				File.Delete(backup);
			}
		}

		[Fact]
		public void ExitAndClosingAskToSaveUnsavedChanges()
		{
			DialogResult save = DialogResult.No;
			DialogResult exitAnyway = DialogResult.No;
			// Mono gives a message box's No button the result Cancel, so Cancel is set, not pressed.
			Action<Form> respond = f =>
			{
				string text = Ui.TextOf(f);
				// Messages that match neither question, such as rule errors, get OK.
				DialogResult result = text.StartsWith("The rule has changed.") ? save : text == "The rule was not saved. Exit anyway?" ? exitAnyway : DialogResult.OK;
				if (result == DialogResult.Cancel)
				{
					f.DialogResult = result;
				}
				else
				{
					Ui.Press(f, result);
				}
			};
			Ui.Run(() =>
			{
				// No at the save question discards the change and closes the editor after that
				// single question.
				TM1RuleEditor editor = Server.Open("Forecast", Rule);
				Server.Text(editor).InsertText(1, 1, "#");
				Server.Menu(editor, "File", "Exit");
				Assert.True(editor.IsDisposed);
			}, respond);
			Assert.Equal(new string[] { "The rule has changed. Save it before exiting?" }, Ui.Texts);

			// Yes saves; a rule with an error asks to exit anyway.
			save = DialogResult.Yes;
			Ui.Run(() =>
			{
				TM1RuleEditor editor = Server.Open("Forecast", Rule);
				EditControl text = Server.Text(editor);
				// The missing ] makes the save fail, and No to exit anyway keeps the editor open.
				text.InsertText(1, 1, "['Units' = N: 2;\n");
				Server.Menu(editor, "File", "Exit");
				Assert.False(editor.IsDisposed);
				text.DeleteText(text.Parser.GetCoordinatePoint(1, 1), text.Parser.GetCoordinatePoint(2, 1));
				Server.Menu(editor, "File", "Exit");
				Assert.True(editor.IsDisposed);
			}, respond);
			Assert.Contains("The rule was not saved. Exit anyway?", Ui.Texts);
			// The saved file holds the four rule lines.
			Assert.Equal(Rule.Split('\n'), File.ReadAllLines(Path.Combine(Server.Folder, "Forecast.rux")));

			// Closing the window: Cancel keeps it open, and so does a failed save (Ctrl+S, then Yes)
			// whose question to exit anyway is answered No; No closes it.
			save = DialogResult.Cancel;
			Ui.Run(() =>
			{
				TM1RuleEditor editor = Server.Open("Forecast", Rule);
				Server.Text(editor).InsertText(1, 1, "['Units' = N: 2;\n");
				// Ctrl+S on the broken rule only shows the error, which the filter below drops; it
				// asks neither question.
				EditorTests.Key(editor, Keys.Control | Keys.S);
				editor.Close();
				Assert.True(editor.Visible);
				// With Yes the save fails again, and No to exit anyway keeps the window open; a
				// final No then closes it.
				save = DialogResult.Yes;
				editor.Close();
				Assert.True(editor.Visible);
				save = DialogResult.No;
				editor.Close();
				Assert.True(editor.IsDisposed);
			}, respond);
			Assert.Equal(new string[] { "The rule has changed. Save the changes?", "The rule has changed. Save the changes?", "The rule was not saved. Exit anyway?",
				"The rule has changed. Save the changes?" }, Ui.Texts.FindAll(t => !t.Contains("Error on line 1")));
		}

		[Fact]
		public void HelpMenuToolbarF1AndF11ShowTheHelpPagesInTheDefaultBrowser()
		{
			// The help pages lie two folders above the editor's assembly, under
			// webcontent/documentation/en.
			string pages = "file:///" + Path.GetDirectoryName(Path.GetDirectoryName(typeof(TM1RuleEdit).Assembly.Location)) + "/webcontent/documentation/en/";
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", Rule))
				{
					// Rules Editor, the Help button and F1 open the editor page; Rules Functions
					// and F11 open the functions page.
					Assert.Equal(pages + "c_ruleseditor_n90143.html", Browse(() => Server.Menu(editor, "Help", "Rules Editor")));
					Assert.Equal(pages + "c_rulesfunctions_n80006.html", Browse(() => Server.Menu(editor, "Help", "Rules Functions")));
					Assert.Equal(pages + "c_ruleseditor_n90143.html", Browse(() => Server.Button(editor, "Help")));
					Assert.Equal(pages + "c_ruleseditor_n90143.html", Browse(() => PressKey(editor, Keys.F1)));
					Assert.Equal(pages + "c_rulesfunctions_n80006.html", Browse(() => PressKey(editor, Keys.F11)));
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void LanguageIniChoosesTheCulture()
		{
			string ini = Path.Combine(UserFolder, "tm1p.ini");
			CultureInfo culture = null;
			try
			{
				Directory.CreateDirectory(UserFolder);
				// Without tm1p.ini the language is ENG.
				Assert.Equal("ENG", ReUtils.LocalizationString());
				// The key matches whatever its case, and the value is trimmed and upper-cased, so
				// Language = fra gives FRA.
				File.WriteAllText(ini, "[TM1]\r\nLanguage = fra \r\n");
				Assert.Equal("FRA", ReUtils.LocalizationString());
				// The first language line decides: its empty value gives ENG even though the next
				// line says fra.
				File.WriteAllText(ini, "language=\r\nlanguage=fra\r\n");
				Assert.Equal("ENG", ReUtils.LocalizationString());
				// Three-letter codes map to two-letter ones; an unknown code gives an empty
				// string.
				Assert.Equal("de", ReUtils.LocalizationThreeToTwoLetters("DEU"));
				Assert.Equal("", ReUtils.LocalizationThreeToTwoLetters("xyz"));

				Ui.Run(() =>
				{
					culture = Thread.CurrentThread.CurrentCulture;
					// While the ini still gives ENG, building an editor leaves the culture alone;
					// with deu, it sets both cultures to de-DE.
					new TM1RuleEditor().Dispose();
					Assert.Equal(culture, Thread.CurrentThread.CurrentCulture);
					File.WriteAllText(ini, "language=deu\r\n");
					new TM1RuleEditor().Dispose();
					Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
					Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
				});
			}
			finally
			{
				File.Delete(ini);
				// Both cultures go back to the one read before the first editor, so later tests do
				// not run in de-DE.
				Ui.Run(() =>
				{
					Thread.CurrentThread.CurrentCulture = culture;
					Thread.CurrentThread.CurrentUICulture = culture;
				});
			}
		}

		/// <summary>The address the default browser is asked to show by the action.</summary>
		private static string Browse(Action action)
		{
			Server.Browser();
			action();
			return Server.Browsed();
		}

		private static void PressKey(Form editor, Keys key)
		{
			RichTextBox box = Ui.Find<RichTextBox>(editor, "textBox");
			// OnKeyDown is protected, so it is called by reflection, and the key goes to the box's
			// KeyDown handling without a key message.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(key) });
		}

		private static bool IsChecked(Form editor, params string[] path)
		{
			ToolStripItemCollection items = Ui.Find<MenuStrip>(editor, "xpToolBar1").Items;
			ToolStripMenuItem item = null;
			foreach (string text in path)
			{
				foreach (ToolStripItem i in items)
				{
					// Ampersands are dropped so that mnemonic markers do not stop a match; each
					// later path step looks in the found item's drop-down items.
					if (i.Text.Replace("&", "") == text)
					{
						item = (ToolStripMenuItem)i;
					}
				}
				items = item.DropDownItems;
			}
			return item.Checked;
		}

		private static object Field(object target, Type type, string name)
		{
			// The declaring type is passed in because GetField does not return private fields
			// declared in a base class, such as FileDialog's fields read from a subclass.
			return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
		}

		/// <summary>
		/// Answers Mono's file dialog as a user does: the name typed into its file name box, then
		/// its Open or Save button; the dialog's own check that the file exists is off.
		/// </summary>
		private static void AnswerFileDialog(Form form, string fileName)
		{
			// Mono's file dialog starts in the desktop folder and refuses any name while it is missing.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			// Mono's dialog form holds the FileDialog it shows in its private field owner.
			FileDialog dialog = (FileDialog)Field(form, form.GetType(), "owner");
			// With the check off, a missing file name is accepted and left for the editor to
			// report.
			dialog.CheckFileExists = false;
			((ComboBox)Field(dialog, typeof(FileDialog), "fileNameComboBox")).Text = fileName;
			((Button)Field(dialog, typeof(FileDialog), "openSaveButton")).PerformClick();
		}
	}
}

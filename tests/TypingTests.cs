/*
 * Exercises the rule editor as a user would: key and mouse events go straight to the RichTextBox
 * named textBox through its protected OnKeyDown, OnKeyPress, OnMouseDown and OnMouseMove, called
 * by reflection. Results are read from the EditControl, its choice list, the prompt and tooltip
 * labels, and the private contextMenu field. Positions are written as 1-based line and column and
 * turned into pixel points by At. Dialogs such as the subset editor go to the handler passed to
 * Ui.Run, and Ui.Texts records their titles for the final assertions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;
using Syncfusion.Windows.Forms.Edit.Interfaces;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	/// <summary>
	/// What happens while the user types and clicks in the rule: the choice list, the function
	/// prompt, tooltips, the checks of !names, key bindings and the context menu.
	/// </summary>
	public class TypingTests
	{
		[Fact]
		public void TypingAFunctionsFirstLettersListsItAndChoosingOneInsertsItsSyntax()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "SKIPCHECK;\n"))
				{
					EditControl text = Server.Text(editor);
					Assert.True(ViewItem(editor, "Autocomplete").Checked);
					text.CurrentLine = 2;
					Type(editor, "DA");
					// Two letters open the list, filtered by prefix: DA matches DATE and DAY.
					Assert.Equal(new string[] { "DATE", "DAY" }, Items(text));
					Type(editor, "Q");
					Assert.False(text.ContextChoiceController.IsVisible);
					Key(editor, Keys.Back);
					Type(editor, "T");
					Assert.Equal(new string[] { "DATE" }, Items(text));
					Key(editor, Keys.Escape);
					Assert.False(text.ContextChoiceController.IsVisible);

					Type(editor, "\nDA");
					Key(editor, Keys.Down);
					Key(editor, Keys.Tab);
					Assert.Equal(new string[] { "SKIPCHECK;", "DAT", "DAY(date)" }, text.Lines);
					Assert.False(text.ContextChoiceController.IsVisible);
					// After a choice, typing opens the list again.
					Type(editor, "\nDA");
					Assert.Equal(new string[] { "DATE", "DAY" }, Items(text));
				}
			});
			// No dialog or message box opened during the run.
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void TheListStaysClosedWithAutocompleteOffAndInAComment()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", ""))
				{
					EditControl text = Server.Text(editor);
					// With Autocomplete off no list opens; once it is back on, letters after # are
					// in a comment and still open none.
					View(editor, "Autocomplete", false);
					Type(editor, "DA");
					Assert.False(text.ContextChoiceController.IsVisible);
					View(editor, "Autocomplete", true);
					Type(editor, "\n# DA");
					Assert.False(text.ContextChoiceController.IsVisible);
				}
			});
		}

		[Fact]
		public void TypingAFunctionAndABracketPromptsItsSyntaxAndHelpUntilClosed()
		{
			// The expected help comes from RuleDataLoader rather than being written out here.
			string help = new RuleDataLoader().GetFunctionData("DAY").PopHelp;
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", ""))
				{
					Label prompt = Ui.Find<Label>(editor, "contextPrompt");
					// An opening bracket after a known function shows a prompt made of its syntax,
					// a newline and its help; the choice list stays closed.
					Type(editor, "['Units'] = N: DAY(");
					Assert.True(prompt.Visible);
					Assert.Equal("DAY(date)\n" + help, prompt.Text);
					Assert.False(Server.Text(editor).ContextChoiceController.IsVisible);
					Type(editor, "'x')");
					Assert.False(prompt.Visible);
					// A long prompt shows every line it wraps to.
					Type(editor, " + DB(");
					Assert.True(prompt.Visible);
					// The prompt must be taller than its text word-wrapped at its own width, so
					// that every wrapped line is visible.
					Assert.True(prompt.Height > TextRenderer.MeasureText(prompt.Text, prompt.Font, new Size(prompt.Width, 0), TextFormatFlags.WordBreak).Height);
					Key(editor, Keys.Escape);
					Assert.False(prompt.Visible);
					// Escape hides the prompt; X is not a known function, so X( brings up nothing.
					Type(editor, "1) + X(");
					Assert.False(prompt.Visible);
				}
			});
		}

		[Fact]
		public void HoveringOverAFunctionNameShowsItsHelp()
		{
			string help = new RuleDataLoader().GetFunctionData("DAY").PopHelp;
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "['Units'] = N: DAY('x');"))
				{
					Label tip = Ui.Find<Label>(editor, "contextToolTip");
					// In '['Units'] = N: DAY('x');' the prefix takes 15 characters, so DAY spans
					// columns 16–18; column 4 is inside 'Units', which has no help.
					Hover(editor, 1, 17);
					Assert.True(tip.Visible);
					Assert.Equal(help, tip.Text);
					Hover(editor, 1, 4);
					Assert.False(tip.Visible);
					// With Function Tooltips off, hovering on DAY shows nothing; the second click
					// turns the item back on.
					Server.Menu(editor, "View", "Function Tooltips");
					Hover(editor, 1, 16);
					Assert.False(tip.Visible);
					Server.Menu(editor, "View", "Function Tooltips");
				}
			});
		}

		[Fact]
		public void CubeDimensionAndAttributeWordsListTheServersNamesAndPutTheChosenOneInQuotes()
		{
			// The dimension names are read straight from the server through the Admin session, to
			// compare against the list.
			int hServer = Tm1ApiDef.TM1SystemServerHandleW(Server.Admin, "Planning");
			List<string> dims = Names(Tm1ApiDef.GetDims(Server.Admin, hServer));
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "['Units'] = N: DB(cube, e1);\n['Price'] = N: ATTRN(dimension, element, attribute);"))
				{
					EditControl text = Server.Text(editor);
					// Column 20 is inside the placeholder cube of DB(cube, e1); a right click
					// lists the server's cubes, and Return puts the first one in quotes.
					Click(editor, 1, 20, MouseButtons.Right);
					Assert.Equal(new string[] { "Sales", "Forecast", "Payroll" }, Items(text));
					Key(editor, Keys.Return);
					Assert.Equal("['Units'] = N: DB('Sales', e1);", text.Lines[0]);

					// With Control Objects off, names starting with } are left out. The Contains
					// check below makes sure the full list really has such names, so the two
					// comparisons differ.
					View(editor, "Control Objects", false);
					Click(editor, 2, 24, MouseButtons.Right);
					Assert.Equal(dims.FindAll(d => d[0] != '}').ToArray(), Items(text));
					Key(editor, Keys.Escape);
					View(editor, "Control Objects", true);
					Click(editor, 2, 24, MouseButtons.Right);
					Assert.Equal(dims.ToArray(), Items(text));
					Assert.Contains(dims, d => d[0] == '}');
					// Down moves to the second dimension, which the expected line gives as
					// Product.
					Key(editor, Keys.Down);
					Key(editor, Keys.Return);
					Assert.Equal("['Price'] = N: ATTRN('Product', element, attribute);", text.Lines[1]);

					// Column 44 falls in attribute; now that 'Product' fills the dimension
					// argument, the list shows that dimension's attributes.
					Click(editor, 2, 44, MouseButtons.Right);
					Assert.Equal(new string[] { "Weight", "Description", "SKU" }, Items(text));
					Key(editor, Keys.Return);
					Assert.Equal("['Price'] = N: ATTRN('Product', element, 'Weight');", text.Lines[1]);
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void TheBracketsButtonListsTheDimensionsAndPutsTheChosenElementInTheBrackets()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "SKIPCHECK;\n"))
				{
					EditControl text = Server.Text(editor);
					// The button opens the list even with autocomplete off.
					View(editor, "Autocomplete", false);
					text.CurrentLine = 2;
					// The button inserts '[ ] ' and lists the dimensions of Sales even with
					// Autocomplete off; Return on Region opens the subset editor, which the
					// handler answers with North.
					Server.Button(editor, "Brackets");
					Assert.Equal("[ ] ", text.Lines[1]);
					Assert.Equal(new string[] { "Region", "Product", "Month", "Measure" }, Items(text));
					Key(editor, Keys.Return);
					// Pumping lets the element chosen in the dialog reach the line before it is
					// read.
					Ui.Pump(500);
					Assert.Equal("['North' ] ", text.Lines[1]);
					View(editor, "Autocomplete", true);
				}
			}, f => Choose(f, "North"));
			Assert.Equal(new string[] { "Subset Editor: Region" }, Ui.Texts.ToArray());
		}

		[Fact]
		public void ARightClickOnASpaceAfterAClosingBracketListsTheQualifiers()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "['Units'] 5;"))
				{
					EditControl text = Server.Text(editor);
					// Column 10 is the space after the closing bracket; no context menu opens
					// alongside the list.
					Click(editor, 1, 10, MouseButtons.Right);
					Assert.Equal(new string[] { " = ", " => ", " = C: ", " = N: ", " = S: " }, Items(text));
					Assert.Null(Menu(text));
					Key(editor, Keys.Down);
					Key(editor, Keys.Down);
					// Two Downs select ' = C: ', which is inserted at the space and leaves two
					// spaces before 5.
					Key(editor, Keys.Return);
					Assert.Equal("['Units'] = C:  5;", text.Lines[0]);
				}
			});
		}

		[Fact]
		public void TheQualifierDropDownInsertsEachOfItsItems()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", ""))
				{
					// Clicks every item of the rhs button's drop-down in order; each insertion
					// follows the last with nothing between them.
					foreach (ToolBarButton b in Ui.Find<ToolBar>(editor, "toolBar1").Buttons)
					{
						if ((string)b.Tag == "rhs")
						{
							foreach (MenuItem item in ((ContextMenu)b.DropDownMenu).MenuItems)
							{
								item.PerformClick();
							}
						}
					}
					Assert.Equal(" =  =>  = C:  = N:  = S:  *  +  /  \\  ; ", Server.Text(editor).Text);
				}
			});
		}

		[Fact]
		public void ARightClickOnElementOpensTheSubsetEditorOnTheDimensionBeforeIt()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "['Units'] = N: DB('Sales', 'Region', element);\n['Price'] = N: ELISANC('Month', 'Year', element2);"))
				{
					EditControl text = Server.Text(editor);
					// Column 40 is inside element, after 'Region', so the subset editor opens on
					// Region and North is chosen.
					Click(editor, 1, 40, MouseButtons.Right);
					Assert.Equal("['Units'] = N: DB('Sales', 'Region', 'North');", text.Lines[0]);
					// Column 43 is inside element2; the editor opens on Month, the first argument,
					// not on 'Year' just before the word.
					Click(editor, 2, 43, MouseButtons.Right);
					Assert.Equal("['Price'] = N: ELISANC('Month', 'Year', 'Jan');", text.Lines[1]);
					// Cancel leaves the word, and no menu opens.
					text.Text = "DIMIX('Region', element)";
					Click(editor, 1, 18, MouseButtons.Right);
					Assert.Equal("DIMIX('Region', element)", text.Text);
					Assert.Null(Menu(text));
				}
			}, f =>
			{
				// A Region editor met after the first title has been recorded is the cancel case;
				// the others choose by title.
				if (Ui.TextOf(f) == "Subset Editor: Region" && Ui.Texts.Count > 1)
				{
					Ui.Press(f, DialogResult.Cancel);
				}
				else
				{
					Choose(f, Ui.TextOf(f) == "Subset Editor: Region" ? "North" : "Jan");
				}
			});
			Assert.Equal(new string[] { "Subset Editor: Region", "Subset Editor: Month", "Subset Editor: Region" }, Ui.Texts.ToArray());
		}

		[Fact]
		public void DynamicValueNamesAreCheckedAgainstTheCubesDimensionsASecondAfterTypingAndF5ReloadsThem()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", ""))
				{
					RichTextBox box = Ui.Find<RichTextBox>(editor, "textBox");
					Type(editor, "['Units'] = N: DB('Sales', !Region, !Nope, !Month, 'Units');");
					// Right after typing, every ! name is DarkMagenta; the check runs about a
					// second later, so Pump(1300) waits for it.
					Assert.Equal(Color.DarkMagenta.ToArgb(), Format(box, "!Nope").Color.ToArgb());
					Ui.Pump(1300);
					Assert.Equal(Color.DarkMagenta.ToArgb(), Format(box, "!Region").Color.ToArgb());
					Assert.False(Format(box, "!Region").Font.Underline);
					// A name that is not a dimension of the cube turns red and underlined.
					Assert.Equal(Color.Red.ToArgb(), Format(box, "!Nope").Color.ToArgb());
					Assert.True(Format(box, "!Nope").Font.Underline);

					// A dimension list read before a change on the server is only replaced by F5.
					FieldInfo dimList = typeof(TM1RuleEdit).GetField("dimList", BindingFlags.NonPublic | BindingFlags.Instance);
					// Emptying the private cached dimList makes !Region unknown at the next check,
					// which the typed space brings on.
					dimList.SetValue(Server.RuleEdit(editor), new StringCollection());
					Type(editor, " ");
					Ui.Pump(1300);
					Assert.Equal(Color.Red.ToArgb(), Format(box, "!Region").Color.ToArgb());
					// F5 reloads the list, so the check after the next space finds Region again.
					Key(editor, Keys.F5);
					Type(editor, " ");
					Ui.Pump(1300);
					Assert.Equal(Color.DarkMagenta.ToArgb(), Format(box, "!Region").Color.ToArgb());
				}
			});
		}

		[Fact]
		public void EveryKeyBindingRunsItsCommand()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Payroll", "SKIPCHECK;"))
				{
					EditControl text = Server.Text(editor);
					text.SelectAll();
					Key(editor, Keys.Control | Keys.I);
					Assert.Equal("\tSKIPCHECK;", text.Text);
					text.SelectAll();
					Key(editor, Keys.Control | Keys.U);
					Assert.Equal("SKIPCHECK;", text.Text);
					text.SelectAll();
					Key(editor, Keys.Control | Keys.F4);
					Assert.Equal("#SKIPCHECK;", text.Text);
					text.SelectAll();
					Key(editor, Keys.Control | Keys.F5);
					Assert.Equal("SKIPCHECK;", text.Text);
					Key(editor, Keys.Control | Keys.Z);
					Assert.Equal("#SKIPCHECK;", text.Text);
					Key(editor, Keys.Control | Keys.Y);
					Assert.Equal("SKIPCHECK;", text.Text);
					text.SelectAll();
					text.Copy();
					// Column 11 lies after the ten characters of SKIPCHECK;, so the paste appends
					// to the line.
					text.CurrentColumn = 11;
					Key(editor, Keys.Control | Keys.V);
					Assert.Equal("SKIPCHECK;SKIPCHECK;", text.Text);
				}
			});
			Assert.Empty(Ui.Texts);
		}

		[Fact]
		public void TheContextMenuHoldsMakeRegionWhichWrapsTheSelectionAndNoneOfTheRemovedItems()
		{
			Ui.Run(() =>
			{
				using (TM1RuleEditor editor = Server.Open("Sales", "SKIPCHECK;\n['Units'] = N: 5;"))
				{
					EditControl text = Server.Text(editor);
					text.SetSelection(1, 1, 11, 1);
					Click(editor, 1, 3, MouseButtons.Right);
					ContextMenuStrip menu = Menu(text);
					Assert.True(menu.Visible);
					List<string> items = new List<string>();
					foreach (ToolStripItem item in menu.Items)
					{
						items.Add(item.Text);
					}
					Assert.Equal(new string[] { "Cut", "Copy", "Paste", "Make Region" }, items.ToArray());
					menu.Items[3].PerformClick();
					menu.Close();
					// The selection is wrapped in #region and #endregion, with an empty line
					// before and after.
					Assert.Equal(new string[] { "", "#region", "SKIPCHECK;", "#endregion", "", "['Units'] = N: 5;" }, text.Lines);
				}
			});
		}

		/// <summary>
		/// Types the text as a user does: each character's key goes down, then the character is
		/// pressed; "\n" is the Return key.
		/// </summary>
		private static void Type(Form editor, string keys)
		{
			RichTextBox box = Ui.Find<RichTextBox>(editor, "textBox");
			foreach (char c in keys)
			{
				// Ordinary characters send KeyDown with Keys.None, and only \n sends Return; a
				// handler that sets SuppressKeyPress stops the KeyPress.
				KeyEventArgs down = new KeyEventArgs(c == '\n' ? Keys.Return : Keys.None);
				Invoke(box, "OnKeyDown", down);
				if (!down.SuppressKeyPress && c != '\n')
				{
					Invoke(box, "OnKeyPress", new KeyPressEventArgs(c));
				}
			}
		}

		/// <summary>
		/// The key as the text box gets it (the key bindings come before the menus' shortcuts).
		/// </summary>
		private static void Key(Form editor, Keys keys)
		{
			// Only KeyDown is sent, so no character is typed; bindings act on the key alone.
			Invoke(Ui.Find<RichTextBox>(editor, "textBox"), "OnKeyDown", new KeyEventArgs(keys));
		}

		/// <summary>A click on the left edge of the character at the line and column.</summary>
		private static void Click(Form editor, int line, int column, MouseButtons button)
		{
			// One click with the given button at the point that At works out.
			Point p = At(editor, line, column);
			Invoke(Ui.Find<RichTextBox>(editor, "textBox"), "OnMouseDown", new MouseEventArgs(button, 1, p.X, p.Y, 0));
		}

		/// <summary>The mouse comes to rest on the character at the line and column.</summary>
		private static void Hover(Form editor, int line, int column)
		{
			RichTextBox box = Ui.Find<RichTextBox>(editor, "textBox");
			Point p = At(editor, line, column);
			// Pumping before the move lets earlier hover state settle, and pumping after it waits
			// the system hover time plus 300 ms so the hover can fire.
			Ui.Pump(200);
			Cursor.Position = box.PointToScreen(p);
			Invoke(box, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
			Ui.Pump(SystemInformation.MouseHoverTime + 300);
		}

		private static Point At(Form editor, int line, int column)
		{
			EditControl text = Server.Text(editor);
			int index = column - 1;
			for (int i = 0; i < line - 1; i++)
			{
				index += text.Lines[i].Length + 1;
			}
			Point p = Ui.Find<RichTextBox>(editor, "textBox").GetPositionFromCharIndex(index);
			return new Point(p.X + 1, p.Y + 2);
		}

		private static void Invoke(Control control, string method, EventArgs e)
		{
			// Looks the method up on Control, so an override in textBox's own class still runs
			// through virtual dispatch.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>The texts of the open choice list; none when it is closed.</summary>
		private static string[] Items(EditControl text)
		{
			List<string> items = new List<string>();
			// A closed list gives an empty array rather than its stale items.
			if (text.ContextChoiceController.IsVisible)
			{
				foreach (IContextChoiceItem item in text.ContextChoiceController.Items)
				{
					items.Add(item.Text);
				}
			}
			return items.ToArray();
		}

		/// <summary>Sets a checked item of the View menu.</summary>
		private static void View(Form editor, string item, bool on)
		{
			// Clicks only when the state differs, so calling this twice leaves the item as set.
			if (ViewItem(editor, item).Checked != on)
			{
				ViewItem(editor, item).PerformClick();
			}
		}

		private static ToolStripMenuItem ViewItem(Form editor, string item)
		{
			// Searches the first level of every top menu, not just View, and returns null when
			// nothing matches.
			foreach (ToolStripMenuItem m in Ui.Find<MenuStrip>(editor, "xpToolBar1").Items)
			{
				foreach (ToolStripItem i in m.DropDownItems)
				{
					if (i.Text.Replace("&", "") == item)
					{
						return (ToolStripMenuItem)i;
					}
				}
			}
			return null;
		}

		/// <summary>The context menu shown last, while it is open.</summary>
		private static ContextMenuStrip Menu(EditControl text)
		{
			ContextMenuStrip menu = (ContextMenuStrip)typeof(EditControl).GetField("contextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(text);
			// Null when the field is unset or the menu is hidden, so tests can assert that no menu
			// opened.
			return menu != null && menu.Visible ? menu : null;
		}

		/// <summary>Chooses the element in the subset editor.</summary>
		private static void Choose(Form subsetEditor, string element)
		{
			Ui.Find<ListBox>(subsetEditor, "lstElements").SelectedItem = element;
			Ui.Press(subsetEditor, DialogResult.OK);
		}

		/// <summary>The colour and font of the first place the text is found.</summary>
		private static SelectionFormat Format(RichTextBox box, string text)
		{
			int caret = box.SelectionStart;
			// IndexOf finds the first occurrence only; if the text is absent it returns -1 and
			// Select throws.
			box.Select(box.Text.IndexOf(text), text.Length);
			SelectionFormat format = new SelectionFormat { Color = box.SelectionColor, Font = box.SelectionFont };
			// Puts the caret back with an empty selection, so later typing lands where it was.
			box.Select(caret, 0);
			return format;
		}

		private class SelectionFormat
		{
			public Color Color;
			public Font Font;
		}

		private static List<string> Names(StringCollection names)
		{
			// Copies the StringCollection into a List so that FindAll and Contains can be used on
			// it.
			List<string> list = new List<string>();
			foreach (string name in names)
			{
				list.Add(name);
			}
			return list;
		}
	}
}

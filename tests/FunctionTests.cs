/*
 * Exercises the Insert Function path: the function list dialog, the arguments dialog that follows
 * it, the help pages reached by F1 and the help link, and the parsing of the rules guide into
 * TM1Function objects. Most tests open the editor on Sales with the caret just before the rule's
 * ";" and then trigger the list from the menu, the toolbar or F7. The responder passed to Ui.Run
 * handles each modal form in turn, so it first checks whether the form is FunctionForm to tell the
 * list apart from the next dialog. Close answers the closing prompt with No, which leaves the
 * stored rule untouched.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	public class FunctionTests
	{
		private const string Rule = "['Units'] = N: ;";

		/// <summary>
		/// The editor on Sales with the caret before the rule's ";".
		/// </summary>
		private static TM1RuleEditor OpenBeforeSemicolon()
		{
			TM1RuleEditor editor = Server.Open("Sales", Rule);
			Server.Text(editor).CurrentLine = 1;
			// The rule is 16 characters long, so column 16 is the ";" and inserted text lands
			// before it.
			Server.Text(editor).CurrentColumn = Rule.Length;
			return editor;
		}

		/// <summary>
		/// Chooses the function in the function list with OK.
		/// </summary>
		private static void Choose(Form form, string name)
		{
			Ui.Find<ListBox>(form, "lbFunctions").SelectedItem = name;
			Ui.Press(form, DialogResult.OK);
		}

		private static void Close(Form editor)
		{
			// Editing marks the rule as changed, so closing asks about saving; answering No
			// discards the change.
			Ui.Run(() => editor.Close(), f => Ui.Press(f, DialogResult.No));
		}

		/// <summary>
		/// The address the browser is asked to show after action; the browser is reset first.
		/// </summary>
		private static string Browsed(Action action)
		{
			// Resetting first means a page recorded by an earlier action cannot be read as this
			// one's.
			Server.Browser();
			action();
			// Lets pending messages run before the address is read.
			Ui.Pump(200);
			return Server.Browsed();
		}

		/// <summary>
		/// F1 pressed in the control, as the message loop hands a key down to it.
		/// </summary>
		private static void PressF1(Control control)
		{
			Message m = Message.Create(control.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
			// PreProcessMessage is where a form's key handling sees F1 before the control itself
			// does.
			control.PreProcessMessage(ref m);
		}

		/// <summary>
		/// F7 pressed in the editor's text.
		/// </summary>
		private static void PressF7(Form editor)
		{
			// Calls OnKeyDown directly, because F7 is handled there and not as a command key.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Find<RichTextBox>(editor, "textBox"), new object[] { new KeyEventArgs(Keys.F7) });
		}

		[Fact]
		public void FunctionWithArgumentsOpensOneLabelledInputPerArgumentAndInsertsTheCall()
		{
			TM1RuleEditor editor = Ui.Run(() => OpenBeforeSemicolon());
			string shown = null, labels = null, help = null;
			Ui.Run(() => Server.Menu(editor, "Insert", "Function"), f =>
			{
				if (f is FunctionForm)
				{
					Ui.Find<ListBox>(f, "lbFunctions").SelectedItem = "DIMNM";
					// Read right after the selection, so it shows the syntax and help for DIMNM.
					shown = Ui.Find<Label>(f, "lblSyntax").Text + " " + Ui.Find<TextBox>(f, "tbHelp").Text;
					Ui.Press(f, DialogResult.OK);
					return;
				}
				GroupBox args = Ui.Find<GroupBox>(f, "groupBoxArgs");
				labels = "";
				foreach (Control c in args.Controls)
				{
					if (c is Label)
					{
						// Joins the label captions with ";" in control order, giving one label per
						// argument.
						labels += c.Text + ";";
					}
				}
				Ui.Find<TextBox>(f, "arg_0").Text = "!Region";
				TextBox index = Ui.Find<TextBox>(f, "arg_1");
				// With arg_1 focused, tbHelp shows that argument's help instead of the function's.
				index.Focus();
				index.Text = "1";
				help = Ui.Find<TextBox>(f, "tbHelp").Text;
				Ui.Find<Button>(f, "btnOk").PerformClick();
			});
			Assert.Equal(new string[] { "Insert Function", "Function Arguments" }, Ui.Texts.ToArray());
			Assert.Equal("DIMNM(dimension, index) Returns the name of the element at a given index of a dimension.", shown);
			Assert.Equal("dimension;index;", labels);
			Assert.Equal("A number from 1 to the number of elements in the dimension.", help);
			Assert.Equal("['Units'] = N: DIMNM(!Region, 1);", Server.Text(editor).Text);
			Close(editor);
		}

		[Fact]
		public void CancelInTheFunctionListOrTheArgumentsInsertsNothing()
		{
			TM1RuleEditor editor = Ui.Run(() => OpenBeforeSemicolon());
			// Cancel in the list ends the run before any arguments dialog opens.
			Ui.Run(() => Server.Button(editor, "Function"), f => Ui.Press(f, DialogResult.Cancel));
			Ui.Run(() => Server.Button(editor, "Function"), f =>
			{
				if (f is FunctionForm)
				{
					Choose(f, "SUBST");
					return;
				}
				// Text typed before Cancel must not reach the rule.
				Ui.Find<TextBox>(f, "arg_0").Text = "'North'";
				Ui.Press(f, DialogResult.Cancel);
			});
			// Only the second run's windows are listed here.
			Assert.Equal(new string[] { "Insert Function", "Function Arguments" }, Ui.Texts.ToArray());
			Assert.Equal(Rule, Server.Text(editor).Text);
			Close(editor);
		}

		[Fact]
		public void FunctionWithoutArgumentsInsertsItsSyntaxAndDBGoesToTheCubeReferenceForm()
		{
			TM1RuleEditor editor = Ui.Run(() => OpenBeforeSemicolon());
			// The guide's layout for DAY gives it no arguments.
			Ui.Run(() => PressF7(editor), f => Choose(f, "DAY"));
			// With no argument inputs, the syntax text goes into the rule as it stands.
			Assert.Equal("['Units'] = N: DAY(date);", Server.Text(editor).Text);

			Form opened = null;
			Ui.Run(() => Server.Menu(editor, "Insert", "Function"), f =>
			{
				if (f is FunctionForm)
				{
					Choose(f, "DB");
					return;
				}
				opened = f;
				Ui.Press(f, DialogResult.Cancel);
			});
			// Choosing DB opens the cube reference form instead of the arguments dialog, and
			// cancelling it leaves the rule unchanged.
			Assert.IsType<CubeRefForm>(opened);
			Assert.Equal("['Units'] = N: DAY(date);", Server.Text(editor).Text);
			Close(editor);
		}

		[Fact]
		public void HelpLinkAndF1HandTheirPagesToTheBrowser()
		{
			TM1RuleEditor editor = Ui.Run(() => OpenBeforeSemicolon());
			// The base help address is a private field, read by reflection so the expected pages
			// can be built from it.
			string helpPath = (string)typeof(TM1RuleEdit).GetField("baseHelpPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server.RuleEdit(editor));
			string list = null, link = null, keyF1 = null;
			Ui.Run(() => Server.Menu(editor, "Insert", "Function"), f =>
			{
				if (f is FunctionForm)
				{
					Ui.Find<ListBox>(f, "lbFunctions").SelectedItem = "ELLEV";
					// F1 in the list opens the page of the function selected at that moment,
					// ELLEV, not the DIMNM chosen next.
					list = Browsed(() => PressF1(Ui.Find<ListBox>(f, "lbFunctions")));
					Choose(f, "DIMNM");
					return;
				}
				LinkLabel help = Ui.Find<LinkLabel>(f, "helpLink");
				// OnLinkClicked raises the link's click as a user's click would.
				link = Browsed(() => typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(help, new object[] { new LinkLabelLinkClickedEventArgs(help.Links[0]) }));
				keyF1 = Browsed(() => PressF1(Ui.Find<TextBox>(f, "arg_0")));
				Ui.Press(f, DialogResult.Cancel);
			});
			Assert.Equal(helpPath + "r_tm1_ref_ELLEV.html", list);
			Assert.Equal(helpPath + "r_tm1_ref_DIMNM.html", link);
			// F1 in an argument input opens the dialog's own usage page rather than the
			// function's.
			Assert.Equal(helpPath + "t_usingthefunctionargumentsdialogbox_n90d20.html", keyF1);
			Close(editor);
		}

		[Fact]
		public void ABlankLastOptionalFlagIsDropped()
		{
			// The guide gives no argument types (GetRules leaves them empty), so the flag's type is
			// set here as btnOk_Click reads it.
			ArrayList args = new ArrayList();
			args.Add(new TM1FunctionArgument("SerialDate", "", "", "number", "", "A serial date number.", ""));
			args.Add(new TM1FunctionArgument("ReturnFourDigitYear", "", "", "boolean", "optional-boolean", "1 for a four-digit year.", ""));
			// The first argument is required and the second is an optional flag left blank.
			TM1Function date = new TM1Function("DATE", "", "", "", "", "", "DATE(SerialDate, ReturnFourDigitYear)", "", args);
			// A lone flag left blank gives empty brackets.
			TM1Function today = new TM1Function("TODAY", "", "", "", "", "", "TODAY(ReturnFourDigitYear)", "", args.GetRange(1, 1));
			foreach (TM1Function function in new TM1Function[] { date, today })
			{
				string inserted = Ui.Run(() =>
				{
					// Built directly with a server handle so the dialog can be given functions the
					// guide does not contain.
					using (FunctionArguments fa = new FunctionArguments(Server.Admin, Tm1ApiDef.TM1SystemServerHandleW(Server.Admin, "Planning"), "Planning", ""))
					{
						fa.SetTM1Function(function);
						fa.ShowDialog();
						return fa.ReturnString;
					}
				}, f =>
				{
					if (function == date)
					{
						Ui.Find<TextBox>(f, "arg_0").Text = "366";
					}
					Ui.Find<Button>(f, "btnOk").PerformClick();
				});
				// With arg_0 set to 366 and the flag blank, DATE gets one argument; TODAY, with
				// only the blank flag, gets none.
				Assert.Equal(function == date ? "DATE(366)" : "TODAY()", inserted);
			}
		}

		[Fact]
		public void GetRulesReadsTheShippedGuide()
		{
			ArrayList funcs = new TM1HelpRuleTransform().GetRules();
			Hashtable byName = new Hashtable();
			foreach (TM1Function f in funcs)
			{
				// Indexed by name so each function can be looked up; a repeated name keeps the
				// last one read.
				byName[f.Name] = f;
			}
			// The number of functions in the guide that ships with the tests.
			Assert.Equal(26, funcs.Count);

			TM1Function dimnm = (TM1Function)byName["DIMNM"];
			Assert.Equal("DIMNM(dimension, index)", dimnm.Syntax);
			Assert.Equal("Returns the name of the element at a given index of a dimension.", dimnm.Help);
			Assert.Equal(2, dimnm.Args.Count);
			TM1FunctionArgument index = (TM1FunctionArgument)dimnm.Args[1];
			Assert.Equal("index", index.Name);
			Assert.Equal("A number from 1 to the number of elements in the dimension.", index.Help);

			// DAY's table holds its syntax and argument together, so it gets no argument.
			TM1Function day = (TM1Function)byName["DAY"];
			Assert.Equal("DAY(date)", day.Syntax);
			// Since the syntax and the argument share one table, no separate argument rows are
			// read.
			Assert.Empty(day.Args);

			// ConsolidateChildren's second table is example text.
			TM1Function cc = (TM1Function)byName["ConsolidateChildren"];
			Assert.Equal(2, cc.Args.Count);
			Assert.Equal("dimension2", ((TM1FunctionArgument)cc.Args[1]).Name);
			Assert.Equal("Sum each year from its quarters, whatever rules the quarters have:\n['Year'] = ConsolidateChildren('Period');\n['Total'] = ConsolidateChildren('Region', 'Period');", cc.Example);
		}

		[Fact]
		public void AMissingOrBrokenGuideGivesAnEmptyList()
		{
			// Under the French culture, the guide is read from this folder, which the test creates
			// and removes itself.
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Manuals", "fra");
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
			try
			{
				// The folder does not exist yet, so there is no guide and the list comes back
				// empty.
				Assert.Empty(new TM1HelpRuleTransform().GetRules());
				Directory.CreateDirectory(folder);
				string guide = Path.Combine(folder, "TM1 Rules Guide.xml");
				// A minimal well-formed guide with a single function name gives one function.
				File.WriteAllText(guide, "<XML><FM-FunctionName>ABS</FM-FunctionName></XML>");
				Assert.Equal("ABS", ((TM1Function)new TM1HelpRuleTransform().GetRules()[0]).Name);
				// The unclosed element makes the XML malformed, and the result is an empty list
				// rather than an exception.
				File.WriteAllText(guide, "<XML><FM-FunctionName>ABS</XML>");
				Assert.Empty(new TM1HelpRuleTransform().GetRules());
			}
			finally
			{
				// The culture is restored and the folder deleted even when an assertion fails, so
				// later tests see the shipped guide.
				Thread.CurrentThread.CurrentCulture = culture;
				if (Directory.Exists(folder))
				{
					Directory.Delete(folder, true);
				}
			}
		}
	}
}

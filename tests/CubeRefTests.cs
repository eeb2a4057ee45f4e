using System;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	public class CubeRefTests
	{
		private const string Rule = "['Units'] = N: ;";

		/// <summary>
		/// The windows seen while the last Insert ran its action.
		/// </summary>
		private static string[] seen;

		/// <summary>
		/// Opens the editor on the cube with the caret before the rule's ";" and runs action.
		/// </summary>
		private static string Insert(string cube, Action<Form> action, Action<Form> respond)
		{
			TM1RuleEditor editor = Ui.Run(() => Server.Open(cube, Rule));
			try
			{
				EditControl text = Server.Text(editor);
				Ui.Run(() => { text.CurrentLine = 1; text.CurrentColumn = 16; });
				Ui.Run(() => action(editor), respond);
				seen = Ui.Texts.ToArray();
				return Ui.Run(() => text.Text);
			}
			finally
			{
				Ui.Run(() => editor.Close(), f => Ui.Press(f, DialogResult.No));
			}
		}

		/// <summary>
		/// Chooses the cube in the cube reference form, gives Product the element and presses OK.
		/// </summary>
		private static Action<Form> Answer(string cube, string product)
		{
			return f =>
			{
				Ui.Find<ComboBox>(f, "cbCube").SelectedItem = cube;
				Ui.Find<TextBox>(f, "elem_Product").Text = product;
				Ui.Press(f, DialogResult.OK);
			};
		}

		[Fact]
		public void InsertCubeReferenceInsertsTheStatementAtTheCaret()
		{
			string text = Insert("Forecast", e => Server.Menu(e, "Insert", "Cube Reference"), Answer("Sales", "Bikes"));
			Assert.Equal("['Units'] = N: DB('Sales', !Region, 'Bikes', !Month, !Measure);", text);
			Assert.Equal(new[] { "Cube Reference" }, seen);

			// F1 in the form, as the message loop hands the key down, shows the function's page.
			string page = null;
			text = Insert("Sales", e => Server.Button(e, "CubeRef"), f =>
			{
				Server.Browser();
				TextBox region = Ui.Find<TextBox>(f, "elem_Region");
				Message m = Message.Create(region.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
				region.PreProcessMessage(ref m);
				page = Server.Browsed();
				Ui.Press(f, DialogResult.Cancel);
			});
			Assert.Equal(Rule, text);
			Assert.EndsWith("/webcontent/documentation/en/r_tm1_ref_DB.html", page);

			text = Insert("Payroll", e => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Ui.Find<RichTextBox>(e, "textBox"), new object[] { new KeyEventArgs(Keys.F8) }), f => Ui.Press(f, DialogResult.OK));
			Assert.Equal("['Units'] = N: DB('Payroll', !Region, !Account, !Month);", text);
		}

		[Fact]
		public void AnElementPickedInTheSubsetEditorLandsInItsRowAndInTheStatement()
		{
			string row = null;
			string text = Insert("Sales", e => Server.Button(e, "CubeRef"), f =>
			{
				if (f is SubsetEditor)
				{
					Ui.Find<ListBox>(f, "lstElements").SelectedItem = "Gloves";
					Ui.Press(f, DialogResult.OK);
					return;
				}
				// The subset editor opens from the form's own loop, once this answer has returned.
				f.BeginInvoke((MethodInvoker)delegate
				{
					Ui.Find<Button>(f, "ss_Product").PerformClick();
					row = Ui.Find<TextBox>(f, "elem_Product").Text;
					Ui.Press(f, DialogResult.OK);
				});
			});
			Assert.Equal("Gloves", row);
			Assert.Equal("['Units'] = N: DB('Sales', !Region, 'Gloves', !Month, !Measure);", text);
			Assert.Equal(new[] { "Cube Reference", "Subset Editor: Product" }, seen);
		}

		[Fact]
		public void InsertFunctionWithDbInsertsTheStatementThroughTheSameForm()
		{
			string text = Insert("Sales", e => Server.Menu(e, "Insert", "Function"), f =>
			{
				if (f is CubeRefForm)
				{
					Ui.Press(f, DialogResult.OK);
					return;
				}
				ListBox list = Ui.Find<ListBox>(f, "lbFunctions");
				list.SelectedIndex = list.FindStringExact("DB");
				Ui.Press(f, DialogResult.OK);
			});
			Assert.Equal("['Units'] = N: DB('Sales', !Region, !Product, !Month, !Measure);", text);
		}
	}
}

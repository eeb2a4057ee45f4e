using System;
using System.Windows.Forms;
using Xunit;

namespace Lanrovan.Controls.Tests
{
	public class EditorTests
	{
		[Fact]
		public void TheControlOpensWithoutErrorAndHoldsTheRuleAndTheGuidesFunctions()
		{
			Ui.Run(() =>
			{
				using (Form form = new Form())
				{
					TM1RuleEdit edit = new TM1RuleEdit();
					form.Controls.Add(edit);
					edit.SetText("SKIPCHECK;\n['Units'] = N: 5;");
					Assert.Equal(new string[] { "SKIPCHECK;", "['Units'] = N: 5;" }, Server.Text(form).Lines);
				}
				RuleDataLoader rdl = new RuleDataLoader();
				Assert.True(rdl.InList("dimnm"));
				Assert.True(rdl.MatchList("dim").Contains("DIMIX"));
			});
			Assert.Empty(Ui.Texts);
		}
	}
}

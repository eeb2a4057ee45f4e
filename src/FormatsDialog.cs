using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	// PLACEHOLDER: replaced by the Preferences work.
	public class FormatsDialog : System.Windows.Forms.Form
	{
		public FormatsDialog(string settings)
		{
		}
		public string SetBaseHelpPath { set { } }
	}
}

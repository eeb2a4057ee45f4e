using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	// PLACEHOLDER: replaced by the Insert Function work.
	public class FunctionForm : System.Windows.Forms.Form
	{
		public string SelectedFunction = "";
		public string SetBaseHelpPath { set { } }
	}
}

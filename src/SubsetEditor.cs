using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	// PLACEHOLDER: replaced by the Cube Reference work.
	public class SubsetEditor : System.Windows.Forms.Form
	{
		public static string Choose(int hUser, string serverName, string dimName, bool bare)
		{
			return "";
		}
	}
}

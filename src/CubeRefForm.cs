using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	// PLACEHOLDER: replaced by the Cube Reference work.
	public class CubeRefForm : System.Windows.Forms.Form
	{
		public CubeRefForm(int hUser, int hServer, string cubeName, string serverName, bool isDB, string funcName)
		{
		}
		public string OutputStatement = "";
		public string SetBaseHelpPath { set { } }
	}
}

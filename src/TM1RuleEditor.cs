using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The COM class the host creates: a window holding one rule edit control. Set-up order as
	/// for TM1RuleEdit: the user handle, then the server, then the cube.
	/// </summary>
	[Guid("63AB60A1-D750-4DF2-AE51-18303457D476")]
	[ProgId("Lanrovan.Controls.TM1RuleEditor")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class TM1RuleEditor : System.Windows.Forms.Form, Lanrovan.Controls.ITM1RuleEditor, Lanrovan.Controls.ITM1Invoke
	{
		private Lanrovan.Controls.TM1RuleEdit tm1RuleEdit1;
		private System.Resources.ResourceManager resMgr;
		private System.ComponentModel.Container components = null;

		public TM1RuleEditor()
		{
			this.InitializeComponent();
			this.resMgr = new System.Resources.ResourceManager("Lanrovan.Controls.TM1RuleEditor", Assembly.GetExecutingAssembly());
			this.Text = this.resMgr.GetString("TITLE_RULES_EDITOR");
		}

		public void Init()
		{
			this.tm1RuleEdit1.Init();
		}

		public void TM1_RuleEditor(int hUser, int hServer, string cubeName)
		{
			this.Init();
		}

		public void MyInvoke(int hUser, int hServer, string cubeName)
		{
			this.SetHandles(hUser, hServer, cubeName);
			this.ShowForm();
		}

		public void ShowForm()
		{
			this.ShowDialog();
		}

		/// <summary>
		/// Saves the rule; only a successful save stops the backup and closes the window.
		/// </summary>
		public void SaveAndClose()
		{
			if (this.tm1RuleEdit1.SaveRule())
			{
				this.tm1RuleEdit1.StopAutoSave();
				this.Close();
			}
		}

		/// <summary>
		/// The preferences always live in the user's application data folder; this makes sure the
		/// folder and its preferences file exist.
		/// </summary>
		public void SetConfigFileLocation()
		{
			ReUtils.SaveOptions(this.tm1RuleEdit1.GetSettings());
		}

		public void SetRuleText(string ruleText)
		{
			this.tm1RuleEdit1.SetText(ruleText);
		}

		/// <summary>
		/// Reads the server's name from its handle and goes on as SetInputData.
		/// </summary>
		public void SetHandles(int hUser, int hServer, string cube)
		{
			int hPool = Tm1ApiDef.TM1ValPoolCreate(hUser);
			string serverName = Tm1ApiDef.TM1ValStringGetW(hUser, Tm1ApiDef.TM1ObjectPropertyGet(hPool, hServer, Tm1ApiDef.TM1ObjectName()));
			Tm1ApiDef.TM1ValPoolDestroy(hPool);
			this.SetInputData(hUser, serverName, cube);
		}

		public void SetInputData(int hUser, string sServer, string cube)
		{
			this.tm1RuleEdit1.UserHandle = hUser;
			this.tm1RuleEdit1._ServerName = sServer;
			this.tm1RuleEdit1.CubeName = cube;
			this.Text = this.resMgr.GetString("TITLE_RULES_EDITOR") + " - " + sServer + ":" + cube;
		}

		public void SetStandAlone(bool bVal)
		{
			this.tm1RuleEdit1.StandAlone = bVal;
		}

		public void SetLicenseAndBuild(string dataIn)
		{
			this.tm1RuleEdit1.LicenseAndBuildInfo = dataIn;
		}

		/// <summary>
		/// A window that closes (not one whose closing is cancelled) stops and removes the backup,
		/// as File > Exit does.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			this.tm1RuleEdit1.StopAutoSave();
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.tm1RuleEdit1 = new Lanrovan.Controls.TM1RuleEdit();
			this.SuspendLayout();
			// 
			// tm1RuleEdit1
			// 
			this.tm1RuleEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tm1RuleEdit1.Location = new System.Drawing.Point(0, 0);
			this.tm1RuleEdit1.Name = "tm1RuleEdit1";
			this.tm1RuleEdit1.Size = new System.Drawing.Size(784, 561);
			this.tm1RuleEdit1.TabIndex = 0;
			// 
			// TM1RuleEditor
			// 
			this.ClientSize = new System.Drawing.Size(784, 561);
			this.Controls.Add(this.tm1RuleEdit1);
			this.Name = "TM1RuleEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		#endregion
	}
}

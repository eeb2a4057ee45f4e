/*
 * Lists every rule function the guide loader holds and, as the selection moves, shows that
 * function's syntax and help text. After an OK close, the caller reads the chosen name through
 * SelectedFunction. F1 opens a help page whose address is built from the help folder and the
 * selected name.
 */
using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// Dialog to choose one of the rules guide's functions, showing its syntax and help
	/// </summary>
	public class FunctionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbFunctions;
		private System.Windows.Forms.Label lblSyntax;
		private System.Windows.Forms.TextBox tbHelp;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		private RuleDataLoader rdl = new RuleDataLoader();
		private string helpPath = "";

		public FunctionForm()
		{
			InitializeComponent();

			// An empty pattern matches every function of the guide.
			foreach (string name in this.rdl.MatchList(""))
			{
				this.lbFunctions.Items.Add(name);
			}
			// With an empty list no index is set, so SelectedIndexChanged never fires and the
			// syntax and help boxes stay blank.
			if (this.lbFunctions.Items.Count > 0)
			{
				this.lbFunctions.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Name of the chosen function, "" when the guide holds none
		/// </summary>
		public string SelectedFunction
		{
			get { return Convert.ToString(this.lbFunctions.SelectedItem); }
		}

		/// <summary>
		/// Folder of the help pages, ending in a separator
		/// </summary>
		public string SetBaseHelpPath
		{
			set { this.helpPath = value; }
		}

		private void InitializeComponent()
		{
			this.lbFunctions = new System.Windows.Forms.ListBox();
			this.lblSyntax = new System.Windows.Forms.Label();
			this.tbHelp = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbFunctions
			// 
			this.lbFunctions.Location = new System.Drawing.Point(8, 8);
			this.lbFunctions.Name = "lbFunctions";
			this.lbFunctions.Size = new System.Drawing.Size(150, 282);
			this.lbFunctions.TabIndex = 0;
			this.lbFunctions.SelectedIndexChanged += new System.EventHandler(this.lbFunctions_SelectedIndexChanged);
			// 
			// lblSyntax
			// 
			this.lblSyntax.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblSyntax.Location = new System.Drawing.Point(168, 8);
			this.lblSyntax.Name = "lblSyntax";
			this.lblSyntax.Size = new System.Drawing.Size(254, 36);
			this.lblSyntax.TabIndex = 1;
			// 
			// tbHelp
			// 
			this.tbHelp.BackColor = System.Drawing.SystemColors.Control;
			this.tbHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbHelp.Location = new System.Drawing.Point(168, 48);
			this.tbHelp.Multiline = true;
			this.tbHelp.Name = "tbHelp";
			this.tbHelp.ReadOnly = true;
			this.tbHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbHelp.Size = new System.Drawing.Size(254, 242);
			this.tbHelp.TabIndex = 2;
			this.tbHelp.TabStop = false;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(262, 299);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(347, 299);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// FunctionForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(430, 330);
			this.Controls.Add(this.lbFunctions);
			this.Controls.Add(this.lblSyntax);
			this.Controls.Add(this.tbHelp);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FunctionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Insert Function";
			this.ResumeLayout(false);
		}

		private void lbFunctions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// GetFunctionData returns an empty function rather than null for a name it lacks, so f
			// can be read without a check.
			TM1Function f = this.rdl.GetFunctionData(this.SelectedFunction);
			this.lblSyntax.Text = f.Syntax;
			this.tbHelp.Text = f.Help;
		}

		/// <summary>
		/// F1 opens the selected function's help page. It is caught here because Mono raises no
		/// HelpRequested for it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				// For example, a help folder "help/" and the function DB give
				// "help/r_tm1_ref_DB.html"; returning true keeps the key from going further.
				ReUtils.CallHelp(this.helpPath + "r_tm1_ref_" + this.SelectedFunction + ".html");
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

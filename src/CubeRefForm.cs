using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// Builds a cube reference such as DB('Sales', !Region, 'North', !Month): a cube of the server
	/// and one element per dimension of it, typed or chosen in the subset editor.
	/// </summary>
	public class CubeRefForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCube;
		private System.Windows.Forms.ComboBox cbCube;
		private System.Windows.Forms.Panel panelDims;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		private int hUser;
		private int hServer;
		private string serverName;
		private string funcName;
		private string helpPath = "";
		private StringCollection cubeDims;
		private ArrayList elements = new ArrayList();
		private string outputStatement = "";

		/// <summary>
		/// Starts on the edited cube, cubeName; its dimensions start as !dim in any cube chosen.
		/// isDB is kept for the callers: both build a funcName(...) reference.
		/// </summary>
		public CubeRefForm(int hUser, int hServer, string cubeName, string serverName, bool isDB, string funcName)
		{
			this.hUser = hUser;
			this.hServer = hServer;
			this.serverName = serverName;
			this.funcName = funcName;
			InitializeComponent();
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;

			cubeDims = Tm1ApiDef.GetDims(cubeName, hUser, hServer);
			foreach (string cube in Tm1ApiDef.GetCubeNames(hServer, hUser))
			{
				cbCube.Items.Add(cube);
			}
			cbCube.SelectedItem = cubeName;
		}

		/// <summary>
		/// The reference built by OK; "" when the form was cancelled.
		/// </summary>
		public string OutputStatement
		{
			get { return outputStatement; }
		}

		public string SetBaseHelpPath
		{
			set { helpPath = value; }
		}

		private void InitializeComponent()
		{
			this.lblCube = new System.Windows.Forms.Label();
			this.cbCube = new System.Windows.Forms.ComboBox();
			this.panelDims = new System.Windows.Forms.Panel();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCube
			// 
			this.lblCube.Location = new System.Drawing.Point(8, 15);
			this.lblCube.Name = "lblCube";
			this.lblCube.Size = new System.Drawing.Size(110, 16);
			this.lblCube.Text = "Cube:";
			// 
			// cbCube
			// 
			this.cbCube.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCube.Location = new System.Drawing.Point(120, 12);
			this.cbCube.Name = "cbCube";
			this.cbCube.Size = new System.Drawing.Size(224, 21);
			this.cbCube.TabIndex = 0;
			this.cbCube.SelectedIndexChanged += new System.EventHandler(this.cbCube_SelectedIndexChanged);
			// 
			// panelDims
			// 
			this.panelDims.AutoScroll = true;
			this.panelDims.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelDims.Location = new System.Drawing.Point(8, 44);
			this.panelDims.Name = "panelDims";
			this.panelDims.Size = new System.Drawing.Size(364, 190);
			this.panelDims.TabIndex = 1;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(216, 246);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 246);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// CubeRefForm
			// 
			this.ClientSize = new System.Drawing.Size(380, 280);
			this.Controls.Add(this.lblCube);
			this.Controls.Add(this.cbCube);
			this.Controls.Add(this.panelDims);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CubeRefForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Cube Reference";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// One row per dimension of the chosen cube: its name, its element and a button opening
		/// the subset editor on it.
		/// </summary>
		private void cbCube_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			panelDims.Controls.Clear();
			elements.Clear();
			int top = 6;
			foreach (string dim in Tm1ApiDef.GetDims((string)cbCube.SelectedItem, hUser, hServer))
			{
				Label label = new Label();
				label.Location = new System.Drawing.Point(4, top + 3);
				label.Size = new System.Drawing.Size(106, 16);
				label.Text = dim;
				TextBox element = new TextBox();
				element.Location = new System.Drawing.Point(112, top);
				element.Name = "elem_" + dim;
				element.Size = new System.Drawing.Size(196, 20);
				element.Text = cubeDims.Contains(dim) ? "!" + dim : "";
				Button btn = new Button();
				btn.Location = new System.Drawing.Point(312, top - 1);
				btn.Name = "ss_" + dim;
				btn.Size = new System.Drawing.Size(28, 22);
				btn.Tag = element;
				btn.Text = "...";
				btn.Click += new EventHandler(ssEdit_Click);
				panelDims.Controls.Add(label);
				panelDims.Controls.Add(element);
				panelDims.Controls.Add(btn);
				elements.Add(element);
				top += 28;
			}
		}

		/// <summary>
		/// The element chosen in the subset editor replaces the row's; Cancel leaves it.
		/// </summary>
		private void ssEdit_Click(object sender, EventArgs e)
		{
			TextBox element = (TextBox)((Control)sender).Tag;
			string chosen = Tm1ApiDef.OpenSubsetEditor(serverName, element.Name.Substring(5), true);
			if (chosen != "")
			{
				element.Text = chosen;
			}
		}

		/// <summary>
		/// An element is quoted; a !dim stays bare.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			outputStatement = funcName + "('" + cbCube.SelectedItem + "'";
			foreach (TextBox element in elements)
			{
				outputStatement += ", " + (element.Text.StartsWith("!") ? element.Text : "'" + element.Text + "'");
			}
			outputStatement += ")";
		}

		/// <summary>
		/// F1 opens the function's help page. It is caught here because Mono raises no
		/// HelpRequested for it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				ReUtils.CallHelp(this.helpPath + "r_tm1_ref_" + this.funcName + ".html");
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}

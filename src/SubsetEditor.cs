// Stand-in for the TM1 subset editor, which this project cannot have: a plain dialog listing the
// elements of a dimension, read through the TM1 API.
using System;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The subset editor: lists the elements of a dimension of the server, read through the TM1
	/// API, for one to be chosen.
	/// </summary>
	public class SubsetEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lstElements;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		private SubsetEditor(int hUser, string serverName, string dimName)
		{
			InitializeComponent();
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.Text = "Subset Editor: " + dimName;

			int hServer = Tm1ApiDef.TM1SystemServerHandleW(hUser, serverName);
			int hPool = Tm1ApiDef.TM1ValPoolCreate(hUser);
			int hDim = Tm1ApiDef.TM1ObjectListHandleByNameGet(hPool, hServer, Tm1ApiDef.TM1ServerDimensions(), Tm1ApiDef.TM1ValStringW(hPool, dimName, 0));
			// An unknown dimension lists nothing.
			if (Tm1ApiDef.TM1ValType(hUser, hDim) == Tm1ApiDef.TM1ValTypeObject())
			{
				int count = Tm1ApiDef.TM1ValIndexGet(hUser, Tm1ApiDef.TM1ObjectListCountGet(hPool, hDim, Tm1ApiDef.TM1DimensionElements()));
				for (int i = 1; i <= count; i++)
				{
					int hElement = Tm1ApiDef.TM1ObjectListHandleByIndexGet(hPool, hDim, Tm1ApiDef.TM1DimensionElements(), Tm1ApiDef.TM1ValIndex(hPool, i));
					lstElements.Items.Add(Tm1ApiDef.TM1ValStringGetW(hUser, Tm1ApiDef.TM1ObjectPropertyGet(hPool, hElement, Tm1ApiDef.TM1ObjectName())));
				}
			}
			Tm1ApiDef.TM1ValPoolDestroy(hPool);
		}

		/// <summary>
		/// The element chosen, in single quotes, or bare when bare is true; "" on Cancel or when
		/// none is selected.
		/// </summary>
		public static string Choose(int hUser, string serverName, string dimName, bool bare)
		{
			using (SubsetEditor se = new SubsetEditor(hUser, serverName, dimName))
			{
				if (se.ShowDialog() != DialogResult.OK || se.lstElements.SelectedItem == null)
				{
					return "";
				}
				string element = (string)se.lstElements.SelectedItem;
				return bare ? element : "'" + element + "'";
			}
		}

		private void InitializeComponent()
		{
			this.lstElements = new System.Windows.Forms.ListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lstElements
			// 
			this.lstElements.IntegralHeight = false;
			this.lstElements.Location = new System.Drawing.Point(8, 8);
			this.lstElements.Name = "lstElements";
			this.lstElements.Size = new System.Drawing.Size(224, 220);
			this.lstElements.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(76, 238);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(157, 238);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// SubsetEditor
			// 
			this.ClientSize = new System.Drawing.Size(240, 270);
			this.Controls.Add(this.lstElements);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SubsetEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
	}
}

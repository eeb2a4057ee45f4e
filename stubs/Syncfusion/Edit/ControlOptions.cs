// Stand-in for the code editor's options dialog. For now only its layout: the tab control is the
// form's second control, with five pages, the third holding two controls and the fifth five.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Edit.Dialogs.Options
{
	public class ControlOptions : Form
	{
		private Button okButton;
		private TabControl tabControl;
		private Button cancelButton;
		private TabPage generalPage;
		private TabPage marginsPage;
		private TabPage tabsPage;
		private TabPage viewPage;
		private TabPage editingPage;
		private CheckBox useTabs;
		private NumericUpDown tabSize;
		private CheckBox wordWrap;
		private CheckBox virtualSpaceMode;
		private CheckBox insertMode;
		private CheckBox groupUndo;
		private CheckBox transparentSelection;
		private EditControl editControl;

		public ControlOptions(EditControl editControl)
		{
			this.editControl = editControl;
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.okButton = new Button();
			this.tabControl = new TabControl();
			this.cancelButton = new Button();
			this.generalPage = new TabPage();
			this.marginsPage = new TabPage();
			this.tabsPage = new TabPage();
			this.viewPage = new TabPage();
			this.editingPage = new TabPage();
			this.useTabs = new CheckBox();
			this.tabSize = new NumericUpDown();
			this.wordWrap = new CheckBox();
			this.virtualSpaceMode = new CheckBox();
			this.insertMode = new CheckBox();
			this.groupUndo = new CheckBox();
			this.transparentSelection = new CheckBox();
			this.tabControl.SuspendLayout();
			this.tabsPage.SuspendLayout();
			this.editingPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(216, 280);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			// 
			// tabControl
			// 
			this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl.Controls.Add(this.generalPage);
			this.tabControl.Controls.Add(this.marginsPage);
			this.tabControl.Controls.Add(this.tabsPage);
			this.tabControl.Controls.Add(this.viewPage);
			this.tabControl.Controls.Add(this.editingPage);
			this.tabControl.Location = new Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new Size(364, 264);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(297, 280);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// generalPage
			// 
			this.generalPage.Name = "generalPage";
			this.generalPage.Text = "General";
			// 
			// marginsPage
			// 
			this.marginsPage.Name = "marginsPage";
			this.marginsPage.Text = "Margins";
			// 
			// tabsPage
			// 
			this.tabsPage.Controls.Add(this.useTabs);
			this.tabsPage.Controls.Add(this.tabSize);
			this.tabsPage.Name = "tabsPage";
			this.tabsPage.Text = "Tabs";
			// 
			// viewPage
			// 
			this.viewPage.Name = "viewPage";
			this.viewPage.Text = "View";
			// 
			// editingPage
			// 
			this.editingPage.Controls.Add(this.wordWrap);
			this.editingPage.Controls.Add(this.virtualSpaceMode);
			this.editingPage.Controls.Add(this.insertMode);
			this.editingPage.Controls.Add(this.groupUndo);
			this.editingPage.Controls.Add(this.transparentSelection);
			this.editingPage.Name = "editingPage";
			this.editingPage.Text = "Editing";
			// 
			// useTabs
			// 
			this.useTabs.Location = new Point(12, 12);
			this.useTabs.Name = "useTabs";
			this.useTabs.Size = new Size(200, 20);
			this.useTabs.Text = "Use tabs";
			// 
			// tabSize
			// 
			this.tabSize.Location = new Point(12, 40);
			this.tabSize.Name = "tabSize";
			this.tabSize.Size = new Size(60, 20);
			// 
			// wordWrap
			// 
			this.wordWrap.Location = new Point(12, 12);
			this.wordWrap.Name = "wordWrap";
			this.wordWrap.Size = new Size(200, 20);
			this.wordWrap.Text = "Word wrap";
			// 
			// virtualSpaceMode
			// 
			this.virtualSpaceMode.Location = new Point(12, 36);
			this.virtualSpaceMode.Name = "virtualSpaceMode";
			this.virtualSpaceMode.Size = new Size(200, 20);
			this.virtualSpaceMode.Text = "Virtual space";
			// 
			// insertMode
			// 
			this.insertMode.Location = new Point(12, 60);
			this.insertMode.Name = "insertMode";
			this.insertMode.Size = new Size(200, 20);
			this.insertMode.Text = "Insert mode";
			// 
			// groupUndo
			// 
			this.groupUndo.Location = new Point(12, 84);
			this.groupUndo.Name = "groupUndo";
			this.groupUndo.Size = new Size(200, 20);
			this.groupUndo.Text = "Group undo";
			// 
			// transparentSelection
			// 
			this.transparentSelection.Location = new Point(12, 108);
			this.transparentSelection.Name = "transparentSelection";
			this.transparentSelection.Size = new Size(200, 20);
			this.transparentSelection.Text = "Transparent selection";
			// 
			// ControlOptions
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(380, 312);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ControlOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			this.tabControl.ResumeLayout(false);
			this.tabsPage.ResumeLayout(false);
			this.editingPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}

// Stand-in for the code editor's options dialog: the edit control's options on five pages, applied
// on OK. TM1RuleEdit disables controls by their place: the tab control is the form's second
// control, and the third page's second control and the fifth page's second and fifth controls are
// the options the rule editor keeps off.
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
		private TabPage editingPage;
		private TabPage marginsPage;
		private TabPage tabsPage;
		private TabPage textPage;
		private TabPage windowPage;
		private CheckBox insertMode;
		private CheckBox groupUndo;
		private CheckBox virtualSpaceMode;
		private CheckBox transparentSelection;
		private CheckBox lineNumbers;
		private CheckBox indicatorMargin;
		private CheckBox selectionMargin;
		private CheckBox userMargin;
		private CheckBox outliningCollapsers;
		private CheckBox wordWrapMargin;
		private CheckBox useTabs;
		private CheckBox transferFocusOnTab;
		private CheckBox useTabStops;
		private Label tabSizeLabel;
		private NumericUpDown tabSize;
		private CheckBox wordWrap;
		private CheckBox markLineWrapping;
		private CheckBox markWrappedLines;
		private CheckBox markChangedLines;
		private CheckBox whitespaces;
		private CheckBox indentationGuidelines;
		private CheckBox indentationBlockBorders;
		private CheckBox statusBar;
		private CheckBox verticalSplitters;
		private CheckBox horizontalScroller;
		private CheckBox verticalScroller;
		private CheckBox columnGuides;
		private CheckBox xpStyle;
		private EditControl editControl;

		public ControlOptions(EditControl editControl)
		{
			this.editControl = editControl;
			this.InitializeComponent();
			this.insertMode.Checked = editControl.InsertMode;
			this.groupUndo.Checked = editControl.GroupUndo;
			this.virtualSpaceMode.Checked = editControl.VirtualSpaceMode;
			this.transparentSelection.Checked = editControl.TransparentSelection;
			this.lineNumbers.Checked = editControl.ShowLineNumbers;
			this.indicatorMargin.Checked = editControl.ShowIndicatorMargin;
			this.selectionMargin.Checked = editControl.ShowSelectionMargin;
			this.userMargin.Checked = editControl.ShowUserMargin;
			this.outliningCollapsers.Checked = editControl.ShowOutliningCollapsers;
			this.wordWrapMargin.Checked = editControl.WordWrapMarginVisible;
			this.useTabs.Checked = editControl.UseTabs;
			this.transferFocusOnTab.Checked = editControl.TransferFocusOnTab;
			this.useTabStops.Checked = editControl.UseTabStops;
			this.tabSize.Value = editControl.TabSize;
			this.wordWrap.Checked = editControl.WordWrap;
			this.markLineWrapping.Checked = editControl.MarkLineWrapping;
			this.markWrappedLines.Checked = editControl.MarkWrappedLines;
			this.markChangedLines.Checked = editControl.MarkChangedLines;
			this.whitespaces.Checked = editControl.ShowWhitespaces;
			this.indentationGuidelines.Checked = editControl.ShowIndentationGuidelines;
			this.indentationBlockBorders.Checked = editControl.ShowIndentationBlockBorders;
			this.statusBar.Checked = editControl.StatusBarSettings.Visible;
			this.verticalSplitters.Checked = editControl.ShowVerticalSplitters;
			this.horizontalScroller.Checked = editControl.ShowHorizontalScroller;
			this.verticalScroller.Checked = editControl.ShowVerticalScroller;
			this.columnGuides.Checked = editControl.ShowColumnGuides;
			this.xpStyle.Checked = editControl.UseXPStyle;
		}

		private void InitializeComponent()
		{
			this.okButton = new Button();
			this.tabControl = new TabControl();
			this.cancelButton = new Button();
			this.editingPage = new TabPage();
			this.marginsPage = new TabPage();
			this.tabsPage = new TabPage();
			this.textPage = new TabPage();
			this.windowPage = new TabPage();
			this.insertMode = new CheckBox();
			this.groupUndo = new CheckBox();
			this.virtualSpaceMode = new CheckBox();
			this.transparentSelection = new CheckBox();
			this.lineNumbers = new CheckBox();
			this.indicatorMargin = new CheckBox();
			this.selectionMargin = new CheckBox();
			this.userMargin = new CheckBox();
			this.outliningCollapsers = new CheckBox();
			this.wordWrapMargin = new CheckBox();
			this.useTabs = new CheckBox();
			this.transferFocusOnTab = new CheckBox();
			this.useTabStops = new CheckBox();
			this.tabSizeLabel = new Label();
			this.tabSize = new NumericUpDown();
			this.wordWrap = new CheckBox();
			this.markLineWrapping = new CheckBox();
			this.markWrappedLines = new CheckBox();
			this.markChangedLines = new CheckBox();
			this.whitespaces = new CheckBox();
			this.indentationGuidelines = new CheckBox();
			this.indentationBlockBorders = new CheckBox();
			this.statusBar = new CheckBox();
			this.verticalSplitters = new CheckBox();
			this.horizontalScroller = new CheckBox();
			this.verticalScroller = new CheckBox();
			this.columnGuides = new CheckBox();
			this.xpStyle = new CheckBox();
			this.tabControl.SuspendLayout();
			this.editingPage.SuspendLayout();
			this.marginsPage.SuspendLayout();
			this.tabsPage.SuspendLayout();
			this.textPage.SuspendLayout();
			this.windowPage.SuspendLayout();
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
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// tabControl
			// 
			this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tabControl.Controls.Add(this.editingPage);
			this.tabControl.Controls.Add(this.marginsPage);
			this.tabControl.Controls.Add(this.tabsPage);
			this.tabControl.Controls.Add(this.textPage);
			this.tabControl.Controls.Add(this.windowPage);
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
			// editingPage
			// 
			this.editingPage.Controls.Add(this.insertMode);
			this.editingPage.Controls.Add(this.groupUndo);
			this.editingPage.Controls.Add(this.virtualSpaceMode);
			this.editingPage.Controls.Add(this.transparentSelection);
			this.editingPage.Name = "editingPage";
			this.editingPage.Text = "Editing";
			// 
			// insertMode
			// 
			this.insertMode.Location = new Point(12, 12);
			this.insertMode.Name = "insertMode";
			this.insertMode.Size = new Size(240, 20);
			this.insertMode.Text = "Insert mode";
			// 
			// groupUndo
			// 
			this.groupUndo.Location = new Point(12, 36);
			this.groupUndo.Name = "groupUndo";
			this.groupUndo.Size = new Size(240, 20);
			this.groupUndo.Text = "Group undo";
			// 
			// virtualSpaceMode
			// 
			this.virtualSpaceMode.Location = new Point(12, 60);
			this.virtualSpaceMode.Name = "virtualSpaceMode";
			this.virtualSpaceMode.Size = new Size(240, 20);
			this.virtualSpaceMode.Text = "Virtual space";
			// 
			// transparentSelection
			// 
			this.transparentSelection.Location = new Point(12, 84);
			this.transparentSelection.Name = "transparentSelection";
			this.transparentSelection.Size = new Size(240, 20);
			this.transparentSelection.Text = "Transparent selection";
			// 
			// marginsPage
			// 
			this.marginsPage.Controls.Add(this.lineNumbers);
			this.marginsPage.Controls.Add(this.indicatorMargin);
			this.marginsPage.Controls.Add(this.selectionMargin);
			this.marginsPage.Controls.Add(this.userMargin);
			this.marginsPage.Controls.Add(this.outliningCollapsers);
			this.marginsPage.Controls.Add(this.wordWrapMargin);
			this.marginsPage.Name = "marginsPage";
			this.marginsPage.Text = "Margins";
			// 
			// lineNumbers
			// 
			this.lineNumbers.Location = new Point(12, 12);
			this.lineNumbers.Name = "lineNumbers";
			this.lineNumbers.Size = new Size(240, 20);
			this.lineNumbers.Text = "Line numbers";
			// 
			// indicatorMargin
			// 
			this.indicatorMargin.Location = new Point(12, 36);
			this.indicatorMargin.Name = "indicatorMargin";
			this.indicatorMargin.Size = new Size(240, 20);
			this.indicatorMargin.Text = "Indicator margin";
			// 
			// selectionMargin
			// 
			this.selectionMargin.Location = new Point(12, 60);
			this.selectionMargin.Name = "selectionMargin";
			this.selectionMargin.Size = new Size(240, 20);
			this.selectionMargin.Text = "Selection margin";
			// 
			// userMargin
			// 
			this.userMargin.Location = new Point(12, 84);
			this.userMargin.Name = "userMargin";
			this.userMargin.Size = new Size(240, 20);
			this.userMargin.Text = "User margin";
			// 
			// outliningCollapsers
			// 
			this.outliningCollapsers.Location = new Point(12, 108);
			this.outliningCollapsers.Name = "outliningCollapsers";
			this.outliningCollapsers.Size = new Size(240, 20);
			this.outliningCollapsers.Text = "Outlining collapsers";
			// 
			// wordWrapMargin
			// 
			this.wordWrapMargin.Location = new Point(12, 132);
			this.wordWrapMargin.Name = "wordWrapMargin";
			this.wordWrapMargin.Size = new Size(240, 20);
			this.wordWrapMargin.Text = "Word wrap margin";
			// 
			// tabsPage
			// 
			this.tabsPage.Controls.Add(this.useTabs);
			this.tabsPage.Controls.Add(this.transferFocusOnTab);
			this.tabsPage.Controls.Add(this.useTabStops);
			this.tabsPage.Controls.Add(this.tabSizeLabel);
			this.tabsPage.Controls.Add(this.tabSize);
			this.tabsPage.Name = "tabsPage";
			this.tabsPage.Text = "Tabs";
			// 
			// useTabs
			// 
			this.useTabs.Location = new Point(12, 12);
			this.useTabs.Name = "useTabs";
			this.useTabs.Size = new Size(240, 20);
			this.useTabs.Text = "Use tabs";
			// 
			// transferFocusOnTab
			// 
			this.transferFocusOnTab.Location = new Point(12, 36);
			this.transferFocusOnTab.Name = "transferFocusOnTab";
			this.transferFocusOnTab.Size = new Size(240, 20);
			this.transferFocusOnTab.Text = "Tab moves the focus";
			// 
			// useTabStops
			// 
			this.useTabStops.Location = new Point(12, 60);
			this.useTabStops.Name = "useTabStops";
			this.useTabStops.Size = new Size(240, 20);
			this.useTabStops.Text = "Use tab stops";
			// 
			// tabSizeLabel
			// 
			this.tabSizeLabel.Location = new Point(12, 84);
			this.tabSizeLabel.Name = "tabSizeLabel";
			this.tabSizeLabel.Size = new Size(64, 20);
			this.tabSizeLabel.Text = "Tab size:";
			// 
			// tabSize
			// 
			this.tabSize.Location = new Point(80, 82);
			this.tabSize.Maximum = 16;
			this.tabSize.Minimum = 1;
			this.tabSize.Name = "tabSize";
			this.tabSize.Size = new Size(60, 20);
			// 
			// textPage
			// 
			this.textPage.Controls.Add(this.wordWrap);
			this.textPage.Controls.Add(this.markLineWrapping);
			this.textPage.Controls.Add(this.markWrappedLines);
			this.textPage.Controls.Add(this.markChangedLines);
			this.textPage.Controls.Add(this.whitespaces);
			this.textPage.Controls.Add(this.indentationGuidelines);
			this.textPage.Controls.Add(this.indentationBlockBorders);
			this.textPage.Name = "textPage";
			this.textPage.Text = "Text";
			// 
			// wordWrap
			// 
			this.wordWrap.Location = new Point(12, 12);
			this.wordWrap.Name = "wordWrap";
			this.wordWrap.Size = new Size(240, 20);
			this.wordWrap.Text = "Word wrap";
			// 
			// markLineWrapping
			// 
			this.markLineWrapping.Location = new Point(12, 36);
			this.markLineWrapping.Name = "markLineWrapping";
			this.markLineWrapping.Size = new Size(240, 20);
			this.markLineWrapping.Text = "Mark line wrapping";
			// 
			// markWrappedLines
			// 
			this.markWrappedLines.Location = new Point(12, 60);
			this.markWrappedLines.Name = "markWrappedLines";
			this.markWrappedLines.Size = new Size(240, 20);
			this.markWrappedLines.Text = "Mark wrapped lines";
			// 
			// markChangedLines
			// 
			this.markChangedLines.Location = new Point(12, 84);
			this.markChangedLines.Name = "markChangedLines";
			this.markChangedLines.Size = new Size(240, 20);
			this.markChangedLines.Text = "Mark changed lines";
			// 
			// whitespaces
			// 
			this.whitespaces.Location = new Point(12, 108);
			this.whitespaces.Name = "whitespaces";
			this.whitespaces.Size = new Size(240, 20);
			this.whitespaces.Text = "Show whitespaces";
			// 
			// indentationGuidelines
			// 
			this.indentationGuidelines.Location = new Point(12, 132);
			this.indentationGuidelines.Name = "indentationGuidelines";
			this.indentationGuidelines.Size = new Size(240, 20);
			this.indentationGuidelines.Text = "Indentation guidelines";
			// 
			// indentationBlockBorders
			// 
			this.indentationBlockBorders.Location = new Point(12, 156);
			this.indentationBlockBorders.Name = "indentationBlockBorders";
			this.indentationBlockBorders.Size = new Size(240, 20);
			this.indentationBlockBorders.Text = "Indentation block borders";
			// 
			// windowPage
			// 
			this.windowPage.Controls.Add(this.statusBar);
			this.windowPage.Controls.Add(this.verticalSplitters);
			this.windowPage.Controls.Add(this.horizontalScroller);
			this.windowPage.Controls.Add(this.verticalScroller);
			this.windowPage.Controls.Add(this.columnGuides);
			this.windowPage.Controls.Add(this.xpStyle);
			this.windowPage.Name = "windowPage";
			this.windowPage.Text = "Window";
			// 
			// statusBar
			// 
			this.statusBar.Location = new Point(12, 12);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new Size(240, 20);
			this.statusBar.Text = "Status bar";
			// 
			// verticalSplitters
			// 
			this.verticalSplitters.Location = new Point(12, 36);
			this.verticalSplitters.Name = "verticalSplitters";
			this.verticalSplitters.Size = new Size(240, 20);
			this.verticalSplitters.Text = "Vertical splitters";
			// 
			// horizontalScroller
			// 
			this.horizontalScroller.Location = new Point(12, 60);
			this.horizontalScroller.Name = "horizontalScroller";
			this.horizontalScroller.Size = new Size(240, 20);
			this.horizontalScroller.Text = "Horizontal scroller";
			// 
			// verticalScroller
			// 
			this.verticalScroller.Location = new Point(12, 84);
			this.verticalScroller.Name = "verticalScroller";
			this.verticalScroller.Size = new Size(240, 20);
			this.verticalScroller.Text = "Vertical scroller";
			// 
			// columnGuides
			// 
			this.columnGuides.Location = new Point(12, 108);
			this.columnGuides.Name = "columnGuides";
			this.columnGuides.Size = new Size(240, 20);
			this.columnGuides.Text = "Column guides";
			// 
			// xpStyle
			// 
			this.xpStyle.Location = new Point(12, 132);
			this.xpStyle.Name = "xpStyle";
			this.xpStyle.Size = new Size(240, 20);
			this.xpStyle.Text = "XP style";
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
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Options";
			this.tabControl.ResumeLayout(false);
			this.editingPage.ResumeLayout(false);
			this.marginsPage.ResumeLayout(false);
			this.tabsPage.ResumeLayout(false);
			this.textPage.ResumeLayout(false);
			this.windowPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			this.editControl.InsertMode = this.insertMode.Checked;
			this.editControl.GroupUndo = this.groupUndo.Checked;
			this.editControl.VirtualSpaceMode = this.virtualSpaceMode.Checked;
			this.editControl.TransparentSelection = this.transparentSelection.Checked;
			this.editControl.ShowLineNumbers = this.lineNumbers.Checked;
			this.editControl.ShowIndicatorMargin = this.indicatorMargin.Checked;
			this.editControl.ShowSelectionMargin = this.selectionMargin.Checked;
			this.editControl.ShowUserMargin = this.userMargin.Checked;
			this.editControl.ShowOutliningCollapsers = this.outliningCollapsers.Checked;
			this.editControl.WordWrapMarginVisible = this.wordWrapMargin.Checked;
			this.editControl.UseTabs = this.useTabs.Checked;
			this.editControl.TransferFocusOnTab = this.transferFocusOnTab.Checked;
			this.editControl.UseTabStops = this.useTabStops.Checked;
			this.editControl.TabSize = (int)this.tabSize.Value;
			this.editControl.WordWrap = this.wordWrap.Checked;
			this.editControl.MarkLineWrapping = this.markLineWrapping.Checked;
			this.editControl.MarkWrappedLines = this.markWrappedLines.Checked;
			this.editControl.MarkChangedLines = this.markChangedLines.Checked;
			this.editControl.ShowWhitespaces = this.whitespaces.Checked;
			this.editControl.ShowIndentationGuidelines = this.indentationGuidelines.Checked;
			this.editControl.ShowIndentationBlockBorders = this.indentationBlockBorders.Checked;
			this.editControl.StatusBarSettings.Visible = this.statusBar.Checked;
			this.editControl.ShowVerticalSplitters = this.verticalSplitters.Checked;
			this.editControl.ShowHorizontalScroller = this.horizontalScroller.Checked;
			this.editControl.ShowVerticalScroller = this.verticalScroller.Checked;
			this.editControl.ShowColumnGuides = this.columnGuides.Checked;
			this.editControl.UseXPStyle = this.xpStyle.Checked;
		}
	}
}

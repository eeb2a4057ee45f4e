// Stand-in for the code editor's small dialogs: find and replace, go to line and print preview.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Edit
{
	/// <summary>Finds, and with replace also replaces, text in the edit control.</summary>
	internal class FindDialog : Form
	{
		private Label findLabel;
		private TextBox findBox;
		private Label replaceLabel;
		private TextBox replaceBox;
		private CheckBox matchCaseBox;
		private Label messageLabel;
		private Button findNextButton;
		private Button replaceButton;
		private Button replaceAllButton;
		private Button closeButton;
		private EditControl editControl;

		public FindDialog(EditControl editControl, bool replace)
		{
			this.editControl = editControl;
			this.InitializeComponent();
			this.findBox.Text = editControl.findText;
			this.matchCaseBox.Checked = editControl.findMatchCase;
			this.replaceLabel.Visible = replace;
			this.replaceBox.Visible = replace;
			this.replaceButton.Visible = replace;
			this.replaceAllButton.Visible = replace;
			this.Text = replace ? "Find and Replace" : "Find";
		}

		private void InitializeComponent()
		{
			this.findLabel = new Label();
			this.findBox = new TextBox();
			this.replaceLabel = new Label();
			this.replaceBox = new TextBox();
			this.matchCaseBox = new CheckBox();
			this.messageLabel = new Label();
			this.findNextButton = new Button();
			this.replaceButton = new Button();
			this.replaceAllButton = new Button();
			this.closeButton = new Button();
			this.SuspendLayout();
			// 
			// findLabel
			// 
			this.findLabel.Location = new Point(8, 12);
			this.findLabel.Name = "findLabel";
			this.findLabel.Size = new Size(80, 20);
			this.findLabel.Text = "Find what:";
			// 
			// findBox
			// 
			this.findBox.Location = new Point(92, 10);
			this.findBox.Name = "findBox";
			this.findBox.Size = new Size(200, 20);
			// 
			// replaceLabel
			// 
			this.replaceLabel.Location = new Point(8, 40);
			this.replaceLabel.Name = "replaceLabel";
			this.replaceLabel.Size = new Size(80, 20);
			this.replaceLabel.Text = "Replace with:";
			// 
			// replaceBox
			// 
			this.replaceBox.Location = new Point(92, 38);
			this.replaceBox.Name = "replaceBox";
			this.replaceBox.Size = new Size(200, 20);
			// 
			// matchCaseBox
			// 
			this.matchCaseBox.Location = new Point(8, 68);
			this.matchCaseBox.Name = "matchCaseBox";
			this.matchCaseBox.Size = new Size(150, 20);
			this.matchCaseBox.Text = "Match case";
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new Point(8, 96);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new Size(284, 20);
			// 
			// findNextButton
			// 
			this.findNextButton.Location = new Point(304, 8);
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.Size = new Size(90, 23);
			this.findNextButton.Text = "Find Next";
			this.findNextButton.Click += new EventHandler(this.findNextButton_Click);
			// 
			// replaceButton
			// 
			this.replaceButton.Location = new Point(304, 36);
			this.replaceButton.Name = "replaceButton";
			this.replaceButton.Size = new Size(90, 23);
			this.replaceButton.Text = "Replace";
			this.replaceButton.Click += new EventHandler(this.replaceButton_Click);
			// 
			// replaceAllButton
			// 
			this.replaceAllButton.Location = new Point(304, 64);
			this.replaceAllButton.Name = "replaceAllButton";
			this.replaceAllButton.Size = new Size(90, 23);
			this.replaceAllButton.Text = "Replace All";
			this.replaceAllButton.Click += new EventHandler(this.replaceAllButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(304, 92);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(90, 23);
			this.closeButton.Text = "Close";
			// 
			// FindDialog
			// 
			this.AcceptButton = this.findNextButton;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(402, 124);
			this.Controls.Add(this.findLabel);
			this.Controls.Add(this.findBox);
			this.Controls.Add(this.replaceLabel);
			this.Controls.Add(this.replaceBox);
			this.Controls.Add(this.matchCaseBox);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.findNextButton);
			this.Controls.Add(this.replaceButton);
			this.Controls.Add(this.replaceAllButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>Hands the text looked for to the edit control; false when it is empty.</summary>
		private bool TakeSearch()
		{
			this.editControl.findText = this.findBox.Text;
			this.editControl.findMatchCase = this.matchCaseBox.Checked;
			this.messageLabel.Text = "";
			return this.findBox.Text.Length > 0;
		}

		private void findNextButton_Click(object sender, EventArgs e)
		{
			if (this.TakeSearch() && !this.editControl.Find())
			{
				this.messageLabel.Text = "Not found.";
			}
		}

		private void replaceButton_Click(object sender, EventArgs e)
		{
			if (this.TakeSearch() && !this.editControl.Replace(this.replaceBox.Text))
			{
				this.messageLabel.Text = "Not found.";
			}
		}

		private void replaceAllButton_Click(object sender, EventArgs e)
		{
			if (this.TakeSearch())
			{
				this.messageLabel.Text = this.editControl.ReplaceAll(this.replaceBox.Text) + " replaced.";
			}
		}
	}

	/// <summary>Asks for the line to go to.</summary>
	internal class GoToDialog : Form
	{
		private Label lineLabel;
		private NumericUpDown lineNumber;
		private Button okButton;
		private Button cancelButton;

		public GoToDialog(int lines, int line)
		{
			this.InitializeComponent();
			this.lineLabel.Text = "Line number (1 - " + lines + "):";
			this.lineNumber.Maximum = lines;
			this.lineNumber.Value = line;
		}

		public int Line
		{
			get { return (int)this.lineNumber.Value; }
		}

		private void InitializeComponent()
		{
			this.lineLabel = new Label();
			this.lineNumber = new NumericUpDown();
			this.okButton = new Button();
			this.cancelButton = new Button();
			((System.ComponentModel.ISupportInitialize)this.lineNumber).BeginInit();
			this.SuspendLayout();
			// 
			// lineLabel
			// 
			this.lineLabel.Location = new Point(8, 12);
			this.lineLabel.Name = "lineLabel";
			this.lineLabel.Size = new Size(220, 20);
			// 
			// lineNumber
			// 
			this.lineNumber.Location = new Point(8, 36);
			this.lineNumber.Minimum = 1;
			this.lineNumber.Name = "lineNumber";
			this.lineNumber.Size = new Size(220, 20);
			// 
			// okButton
			// 
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(72, 68);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(153, 68);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// GoToDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(236, 100);
			this.Controls.Add(this.lineLabel);
			this.Controls.Add(this.lineNumber);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GoToDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Go To Line";
			((System.ComponentModel.ISupportInitialize)this.lineNumber).EndInit();
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// The edit control's lines as they print, page by page, on a letter page with inch margins
	/// (drawn here, as Mono's own preview needs an installed printer).
	/// </summary>
	internal class PrintPreviewForm : Form
	{
		/// <summary>
		/// Page size and margins are fixed here, in hundredths of an inch, rather than taken from
		/// the document's page settings as a standard print preview does.
		/// </summary>
		private static readonly Rectangle Page = new Rectangle(0, 0, 850, 1100);
		private static readonly Rectangle Margins = new Rectangle(100, 100, 650, 900);
		private Panel toolPanel;
		private Button previousButton;
		private Button nextButton;
		private Label pageLabel;
		private Button closeButton;
		private PictureBox pageBox;
		private EditControl editControl;
		/// <summary>The first line of each page, from 0.</summary>
		private System.Collections.Generic.List<int> pageStarts = new System.Collections.Generic.List<int>();
		private int page;

		public PrintPreviewForm(EditControl editControl)
		{
			this.editControl = editControl;
			this.InitializeComponent();
			using (Bitmap bitmap = this.NewPage())
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				int line = 0;
				do
				{
					this.pageStarts.Add(line);
					line = editControl.DrawPage(graphics, Margins, line);
				}
				while (line < editControl.Lines.Length);
			}
			this.ShowPage(0);
		}

		private void InitializeComponent()
		{
			this.toolPanel = new Panel();
			this.previousButton = new Button();
			this.nextButton = new Button();
			this.pageLabel = new Label();
			this.closeButton = new Button();
			this.pageBox = new PictureBox();
			this.toolPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolPanel
			// 
			this.toolPanel.Controls.Add(this.previousButton);
			this.toolPanel.Controls.Add(this.nextButton);
			this.toolPanel.Controls.Add(this.pageLabel);
			this.toolPanel.Controls.Add(this.closeButton);
			this.toolPanel.Dock = DockStyle.Top;
			this.toolPanel.Name = "toolPanel";
			this.toolPanel.Size = new Size(520, 32);
			// 
			// previousButton
			// 
			this.previousButton.Location = new Point(4, 4);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new Size(75, 23);
			this.previousButton.Text = "< Previous";
			this.previousButton.Click += new EventHandler(this.previousButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new Point(84, 4);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new Size(75, 23);
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			// 
			// pageLabel
			// 
			this.pageLabel.Location = new Point(168, 8);
			this.pageLabel.Name = "pageLabel";
			this.pageLabel.Size = new Size(120, 20);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(296, 4);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(75, 23);
			this.closeButton.Text = "Close";
			// 
			// pageBox
			// 
			this.pageBox.BackColor = SystemColors.AppWorkspace;
			this.pageBox.Dock = DockStyle.Fill;
			this.pageBox.Name = "pageBox";
			this.pageBox.SizeMode = PictureBoxSizeMode.Zoom;
			// 
			// PrintPreviewForm
			// 
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(520, 700);
			this.Controls.Add(this.pageBox);
			this.Controls.Add(this.toolPanel);
			this.Name = "PrintPreviewForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Print Preview";
			this.toolPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>A white page at 100 dots an inch, the unit of printing.</summary>
		private Bitmap NewPage()
		{
			Bitmap bitmap = new Bitmap(Page.Width, Page.Height);
			bitmap.SetResolution(100, 100);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
			}
			return bitmap;
		}

		private void ShowPage(int page)
		{
			this.page = page;
			Bitmap bitmap = this.NewPage();
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				this.editControl.DrawPage(graphics, Margins, this.pageStarts[page]);
			}
			if (this.pageBox.Image != null)
			{
				this.pageBox.Image.Dispose();
			}
			this.pageBox.Image = bitmap;
			this.pageLabel.Text = "Page " + (page + 1) + " of " + this.pageStarts.Count;
			this.previousButton.Enabled = page > 0;
			this.nextButton.Enabled = page < this.pageStarts.Count - 1;
		}

		private void previousButton_Click(object sender, EventArgs e)
		{
			this.ShowPage(this.page - 1);
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			this.ShowPage(this.page + 1);
		}
	}
}

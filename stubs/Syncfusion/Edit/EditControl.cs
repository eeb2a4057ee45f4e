// Stand-in for the vendor's code editor control: a RichTextBox and a status bar in a UserControl.
//
// The control is split over three files: this one (text, caret, lexems, selection, colours, files,
// settings), EditControl.Popups.cs (choice list, prompt, tooltips, context menu, commands and key
// bindings) and EditControl.Commands.cs (editing commands and dialogs). For the other two files:
//   textBox                        the inner RichTextBox; its text has "\n" between lines
//   GetIndex(line, column)         1-based line and column -> character index in textBox (clamped)
//   GetLineColumn(index, out line, out column)  the reverse
//   ReplaceText(index, length, text, type)      every change of the text goes through here: raises
//                                  TextChanging, replaces, sets IsModified, colours the lines,
//                                  puts the caret after the new text, raises TextChanged
//   InitPopups(), InitCommands()   partial methods called at the end of the constructor
//   OnEditKeyDown(e)               partial method: each key of textBox after KeyDown was raised;
//                                  setting e.Handled keeps the default handling off
//   OnEditMouseDown(e)             partial method: after MouseDown was raised (e in textBox's
//                                  coordinates)
//   OnTextReplaced(index, removed, inserted)    partial method: after each ReplaceText
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation;
using Syncfusion.Windows.Forms.Edit.Implementation.Config;
using Syncfusion.Windows.Forms.Edit.Implementation.Formatting;
using Syncfusion.Windows.Forms.Edit.Implementation.Parser;
using Syncfusion.Windows.Forms.Edit.Interfaces;
using Syncfusion.Windows.Forms.Edit.Utils;

namespace Syncfusion.Windows.Forms.Edit
{
	public partial class EditControl : UserControl, ISupportInitialize
	{
		internal RichTextBox textBox;
		private Panel lineNumbers;
		private bool showLineNumbers = true;
		private StatusBar statusBar;
		private StatusBarSettings statusBarSettings;
		private Config configurator;
		private LexemParser parser;
		private FormatManager language;
		private Color textColor = Color.Black;
		/// <summary>The text's lines, or null when they have to be read again.</summary>
		private string[] lines;
		private Encoding encoding = Encoding.UTF8;
		private bool isModified;
		private bool initialized;
		private bool colorsLost;
		/// <summary>Above 0 while the control changes textBox itself.</summary>
		private int updating;
		/// <summary>The caret before SetSelection, put back by ResetSelection; -1 when none.</summary>
		private int caretBeforeSelection = -1;
		private Form closingForm;

		public event TextChangingEventHandler TextChanging;
		public event StreamCloseEventHandler Closing;
		public event EventHandler RegisteringKeyCommands;
		public event EventHandler RegisteringDefaultKeyBindings;

		public EditControl()
		{
			this.InitializeComponent();
			this.InitPopups();
			this.InitCommands();
		}

		partial void InitPopups();
		partial void InitCommands();
		partial void OnEditKeyDown(KeyEventArgs e);
		partial void OnEditMouseDown(MouseEventArgs e);
		partial void OnTextReplaced(int index, string removed, string inserted);

		private void InitializeComponent()
		{
			this.textBox = new RichTextBox();
			this.lineNumbers = new Panel();
			this.statusBar = new StatusBar();
			this.statusBarSettings = new StatusBarSettings(this.statusBar);
			this.configurator = new Config();
			this.parser = new LexemParser();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.AcceptsTab = true;
			this.textBox.BorderStyle = BorderStyle.None;
			this.textBox.DetectUrls = false;
			this.textBox.Dock = DockStyle.Fill;
			this.textBox.Font = new Font(FontFamily.GenericMonospace, 10F);
			this.textBox.HideSelection = false;
			this.textBox.Name = "textBox";
			this.textBox.WordWrap = false;
			this.textBox.KeyDown += new KeyEventHandler(this.textBox_KeyDown);
			this.textBox.KeyPress += new KeyPressEventHandler(this.textBox_KeyPress);
			this.textBox.MouseDown += new MouseEventHandler(this.textBox_MouseDown);
			this.textBox.TextChanged += new EventHandler(this.textBox_TextChanged);
			this.textBox.HandleCreated += new EventHandler(this.textBox_HandleCreated);
			this.textBox.VisibleChanged += new EventHandler(this.textBox_VisibleChanged);
			this.textBox.VScroll += new EventHandler(this.textBox_VScroll);
			// 
			// lineNumbers
			// 
			this.lineNumbers.BackColor = SystemColors.Window;
			this.lineNumbers.Dock = DockStyle.Left;
			this.lineNumbers.Name = "lineNumbers";
			this.lineNumbers.Size = new Size(20, 200);
			this.lineNumbers.Paint += new PaintEventHandler(this.lineNumbers_Paint);
			// 
			// statusBar
			// 
			this.statusBar.Dock = DockStyle.Bottom;
			this.statusBar.Name = "statusBar";
			this.statusBar.ShowPanels = true;
			this.statusBar.Panels.Add(this.statusBarSettings.TextPanel.Panel);
			this.statusBarSettings.TextPanel.AutoSize = StatusBarPanelAutoSize.Spring;
			// 
			// EditControl
			// 
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.lineNumbers);
			this.Controls.Add(this.statusBar);
			this.Name = "EditControl";
			this.Size = new Size(300, 200);
			this.ResumeLayout(false);
		}

		#region Text and caret

		public override string Text
		{
			get { return this.textBox.Text; }
			set { this.ReplaceText(0, this.textBox.Text.Length, value, TextChange.Replace); }
		}

		public string[] Lines
		{
			get { return (string[])this.GetLines().Clone(); }
		}

		private string[] GetLines()
		{
			if (this.lines == null)
			{
				this.lines = this.textBox.Text.Split('\n');
			}
			return this.lines;
		}

		public int CurrentLine
		{
			get
			{
				int line, column;
				this.GetLineColumn(this.textBox.SelectionStart, out line, out column);
				return line;
			}
			set { this.textBox.Select(this.GetIndex(value, this.CurrentColumn), 0); }
		}

		public int CurrentColumn
		{
			get
			{
				int line, column;
				this.GetLineColumn(this.textBox.SelectionStart, out line, out column);
				return column;
			}
			set { this.textBox.Select(this.GetIndex(this.CurrentLine, value), 0); }
		}

		public ILexemLine CurrentLineInstance
		{
			get { return this.GetLine(this.CurrentLine); }
		}

		public LexemParser Parser
		{
			get { return this.parser; }
		}

		/// <summary>Line 1 is the first; null for a line that does not exist.</summary>
		public ILexemLine GetLine(int line)
		{
			string[] lines = this.GetLines();
			if (line < 1 || line > lines.Length)
				return null;
			return this.parser.ParseLine(lines[line - 1]);
		}

		public string GetLineText(int line)
		{
			return this.GetLines()[line - 1];
		}

		/// <summary>InsertText, DeleteText and DeleteAll change nothing in a read-only text.</summary>
		public void InsertText(int line, int column, string text)
		{
			if (this.ReadOnly)
				return;
			this.ReplaceText(this.GetIndex(line, column), 0, text, TextChange.Insert);
		}

		public void DeleteText(CoordinatePoint start, CoordinatePoint end)
		{
			if (this.ReadOnly)
				return;
			int from = this.GetIndex(start.VirtualLine, start.VirtualColumn);
			int to = this.GetIndex(end.VirtualLine, end.VirtualColumn);
			this.ReplaceText(Math.Min(from, to), Math.Abs(to - from), "", TextChange.Delete);
		}

		public void DeleteAll()
		{
			if (this.ReadOnly)
				return;
			this.ReplaceText(0, this.textBox.Text.Length, "", TextChange.Delete);
		}

		/// <summary>The character after the caret; ' ' at or past the line's end.</summary>
		public char GetCurrentCharacter()
		{
			string text = this.GetLineText(this.CurrentLine);
			int column = this.CurrentColumn;
			return column <= text.Length ? text[column - 1] : ' ';
		}

		/// <summary>The name (with a "!" before it) the caret is in or touches; "" when none.</summary>
		public string GetCurrentWord()
		{
			int start, end;
			this.GetCurrentWordBounds(out start, out end);
			return this.GetLineText(this.CurrentLine).Substring(start, end - start);
		}

		/// <summary>The column the current word starts at; the caret's column when there is none.</summary>
		public int GetCurrentWordColumn()
		{
			int start, end;
			this.GetCurrentWordBounds(out start, out end);
			return start + 1;
		}

		private void GetCurrentWordBounds(out int start, out int end)
		{
			string text = this.GetLineText(this.CurrentLine);
			start = end = this.CurrentColumn - 1;
			while (start > 0 && LexemParser.IsNameChar(text[start - 1]))
				start--;
			if (start == end && end < text.Length && text[end] == '!')
				end++;
			while (end < text.Length && LexemParser.IsNameChar(text[end]))
				end++;
			if (start < end && start > 0 && text[start - 1] == '!')
				start--;
		}

		/// <summary>The column (X) and line (Y) of the character at a point of this control.</summary>
		public Point PointToVirtualPosition(Point point)
		{
			int line, column;
			int index = this.textBox.GetCharIndexFromPosition(new Point(point.X - this.textBox.Left, point.Y - this.textBox.Top));
			this.GetLineColumn(index, out line, out column);
			return new Point(column, line);
		}

		internal int GetIndex(int line, int column)
		{
			string[] lines = this.GetLines();
			line = Math.Max(1, Math.Min(line, lines.Length));
			int index = 0;
			for (int i = 0; i < line - 1; i++)
			{
				index += lines[i].Length + 1;
			}
			return index + Math.Max(0, Math.Min(column - 1, lines[line - 1].Length));
		}

		internal void GetLineColumn(int index, out int line, out int column)
		{
			string text = this.textBox.Text;
			int lineStart = 0;
			line = 1;
			for (int i = 0; i < index && i < text.Length; i++)
			{
				if (text[i] == '\n')
				{
					line++;
					lineStart = i + 1;
				}
			}
			column = index - lineStart + 1;
		}

		internal void ReplaceText(int index, int length, string text, TextChange type)
		{
			text = text.Replace("\r\n", "\n").Replace('\r', '\n');
			if (length == 0 && text.Length == 0)
			{
				this.textBox.Select(index, 0);
				return;
			}
			if (this.TextChanging != null)
			{
				this.TextChanging(this, new TextChangingEventArgs(type));
			}
			string removed = this.textBox.Text.Substring(index, length);
			this.updating++;
			if (index == 0 && length == this.textBox.Text.Length)
			{
				// Mono draws the old selection over a new text while it sets it, and fails when the
				// selection reaches past the new text's end.
				this.textBox.Select(0, 0);
				this.textBox.Rtf = this.BuildRtf(text.Split('\n'));
				this.lines = null;
			}
			else
			{
				int firstLine, lastLine, column;
				this.textBox.Select(index, length);
				this.textBox.SelectedText = text;
				this.lines = null;
				this.GetLineColumn(index, out firstLine, out column);
				this.GetLineColumn(index + text.Length, out lastLine, out column);
				this.ColorLines(firstLine, lastLine);
			}
			this.textBox.Select(index + text.Length, 0);
			this.updating--;
			this.isModified = true;
			this.OnTextReplaced(index, removed, text);
			this.OnTextChanged(EventArgs.Empty);
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			this.lines = null;
			if (this.updating > 0)
				return;
			this.isModified = true;
			this.OnTextChanged(EventArgs.Empty);
		}

		/// <summary>Every change of the text ends here: the line numbers follow it.</summary>
		protected override void OnTextChanged(EventArgs e)
		{
			this.lineNumbers.Width = TextRenderer.MeasureText(this.GetLines().Length + "0", this.textBox.Font).Width;
			this.lineNumbers.Invalidate();
			base.OnTextChanged(e);
		}

		private void textBox_VScroll(object sender, EventArgs e)
		{
			this.lineNumbers.Invalidate();
		}

		/// <summary>Numbers the lines shown in the text box, beside each line's first character.</summary>
		private void lineNumbers_Paint(object sender, PaintEventArgs e)
		{
			string[] lines = this.GetLines();
			int line, column;
			this.GetLineColumn(this.textBox.GetCharIndexFromPosition(Point.Empty), out line, out column);
			for (int y = 0; line <= lines.Length && y < this.lineNumbers.Height; line++)
			{
				y = this.textBox.GetPositionFromCharIndex(this.GetIndex(line, 1)).Y;
				TextRenderer.DrawText(e.Graphics, line.ToString(), this.textBox.Font, new Rectangle(0, y, this.lineNumbers.Width - 4, this.textBox.Font.Height), SystemColors.GrayText, TextFormatFlags.Right);
			}
		}

		#endregion

		#region Selection and colours

		/// <summary>The selected text, or null when nothing is selected.</summary>
		public Selection Selection
		{
			get
			{
				if (this.textBox.SelectionLength == 0)
					return null;
				int startLine, startColumn, endLine, endColumn;
				this.GetLineColumn(this.textBox.SelectionStart, out startLine, out startColumn);
				this.GetLineColumn(this.textBox.SelectionStart + this.textBox.SelectedText.Length, out endLine, out endColumn);
				return new Selection(new CoordinatePoint(startLine, startColumn), new CoordinatePoint(endLine, endColumn), this.textBox.SelectedText);
			}
		}

		public void SetSelection(int startColumn, int startLine, int endColumn, int endLine)
		{
			if (this.caretBeforeSelection < 0)
			{
				this.caretBeforeSelection = this.textBox.SelectionStart;
			}
			this.SelectRange(new CoordinatePoint(startLine, startColumn), new CoordinatePoint(endLine, endColumn));
		}

		public void ResetSelection()
		{
			int caret = this.caretBeforeSelection >= 0 ? this.caretBeforeSelection : this.textBox.SelectionStart;
			this.caretBeforeSelection = -1;
			this.textBox.Select(caret, 0);
		}

		public void SelectAll()
		{
			this.textBox.SelectAll();
		}

		public Format RegisterBackColorFormat(Color backColor, Color borderColor)
		{
			Format format = new Format();
			format.BackColor = backColor;
			return format;
		}

		/// <summary>Gives the selected text the format's back colour; a transparent one means none.</summary>
		public void SetSelectionBackColor(Format format)
		{
			this.textBox.SelectionBackColor = format.BackColor.A == 0 ? this.textBox.BackColor : format.BackColor;
		}

		public void SetTextColor(CoordinatePoint start, CoordinatePoint end, Color color)
		{
			int selectionStart = this.textBox.SelectionStart;
			int selectionLength = this.textBox.SelectedText.Length;
			this.SelectRange(start, end);
			this.textBox.SelectionColor = color;
			this.textBox.Select(selectionStart, selectionLength);
		}

		/// <summary>Underlines the text when the format has an underline style, else takes it off.</summary>
		public void SetUnderline(CoordinatePoint start, CoordinatePoint end, Format format)
		{
			int selectionStart = this.textBox.SelectionStart;
			int selectionLength = this.textBox.SelectedText.Length;
			this.SelectRange(start, end);
			this.textBox.SelectionFont = new Font(this.textBox.Font, format.UnderlineStyle == UnderlineStyle.None ? FontStyle.Regular : FontStyle.Underline);
			this.textBox.Select(selectionStart, selectionLength);
		}

		private void SelectRange(CoordinatePoint start, CoordinatePoint end)
		{
			int from = this.GetIndex(start.VirtualLine, start.VirtualColumn);
			int to = this.GetIndex(end.VirtualLine, end.VirtualColumn);
			this.textBox.Select(Math.Min(from, to), Math.Abs(to - from));
		}

		private Color GetLexemColor(ILexem lexem)
		{
			Format format = this.language == null ? null : this.language[lexem.Config.FormatName];
			Color color = format == null ? Color.Empty : Format.ToColor(format.XmlFontColor);
			return color.IsEmpty ? this.textColor : color;
		}

		/// <summary>Gives the lines their lexems' colours and takes other formatting off them.</summary>
		private void ColorLines(int firstLine, int lastLine)
		{
			string[] lines = this.GetLines();
			int selectionStart = this.textBox.SelectionStart;
			int selectionLength = this.textBox.SelectedText.Length;
			this.updating++;
			for (int line = firstLine; line <= lastLine; line++)
			{
				int lineStart = this.GetIndex(line, 1);
				int runStart = 0;
				Color runColor = Color.Empty;
				foreach (ILexem lexem in this.parser.ParseLine(lines[line - 1]).LineLexems)
				{
					Color color = (lexem.Text.Trim().Length == 0 && !runColor.IsEmpty) ? runColor : this.GetLexemColor(lexem);
					if (!runColor.IsEmpty && color != runColor)
					{
						this.ColorRun(lineStart + runStart, lexem.Column - 1 - runStart, runColor);
						runStart = lexem.Column - 1;
					}
					runColor = color;
				}
				if (!runColor.IsEmpty)
				{
					this.ColorRun(lineStart + runStart, lines[line - 1].Length - runStart, runColor);
				}
			}
			this.textBox.Select(selectionStart, selectionLength);
			this.updating--;
		}

		/// <summary>
		/// Gives a run of text one colour, the box's font and no back colour. Mono is slow to set
		/// a colour or font, so only what differs is set (a mixed selection reads as Empty or null).
		/// </summary>
		private void ColorRun(int start, int length, Color color)
		{
			this.textBox.Select(start, length);
			if (this.textBox.SelectionColor.ToArgb() != color.ToArgb())
			{
				this.textBox.SelectionColor = color;
			}
			if (this.textBox.SelectionFont == null || this.textBox.SelectionFont.Style != this.textBox.Font.Style)
			{
				this.textBox.SelectionFont = this.textBox.Font;
			}
			this.textBox.SelectionBackColor = this.textBox.BackColor;
		}

		/// <summary>
		/// The lines as RTF with their lexems' colours: setting a whole text this way is much
		/// faster than colouring it lexem by lexem. A colour is only named where it changes, and
		/// not before blanks, as Mono's reader goes wrong on a repeated one and on a run of blanks.
		/// </summary>
		private string BuildRtf(string[] lines)
		{
			List<Color> colors = new List<Color>();
			int colorIndex = 0;
			StringBuilder body = new StringBuilder();
			colors.Add(this.textColor);
			for (int i = 0; i < lines.Length; i++)
			{
				if (i > 0)
				{
					body.Append("\\par\n");
				}
				foreach (ILexem lexem in this.parser.ParseLine(lines[i]).LineLexems)
				{
					Color color = this.GetLexemColor(lexem);
					if (!colors.Contains(color))
					{
						colors.Add(color);
					}
					if (colors.IndexOf(color) + 1 != colorIndex && lexem.Text.Trim().Length > 0)
					{
						colorIndex = colors.IndexOf(color) + 1;
						body.Append("\\cf" + colorIndex + " ");
					}
					foreach (char c in lexem.Text)
					{
						if (c == '\\' || c == '{' || c == '}')
							body.Append("\\" + c);
						else if (c == '\t')
							body.Append("\\tab ");
						else if (c > 127)
							body.Append("\\u" + (short)c + "?");
						else
							body.Append(c);
					}
				}
			}
			StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\deff0\\uc1{\\fonttbl{\\f0 " + this.textBox.Font.Name + ";}}{\\colortbl ;");
			foreach (Color color in colors)
			{
				rtf.Append("\\red" + color.R + "\\green" + color.G + "\\blue" + color.B + ";");
			}
			rtf.Append("}\\f0\\fs" + (int)(this.textBox.Font.SizeInPoints * 2) + " ");
			return rtf.Append(body).Append("}").ToString();
		}

		#endregion

		#region Language configuration

		public Config Configurator
		{
			get { return this.configurator; }
			set { this.configurator = value; }
		}

		public FormatManager[] Languages
		{
			get { return this.configurator.Languages.ToArray(); }
		}

		/// <summary>Makes the named language of the Configurator the one that parses and colours.</summary>
		public void ApplyConfiguration(string name)
		{
			this.language = this.configurator.Languages.Find(delegate(FormatManager l) { return l.ToString() == name; });
			this.parser.Language = this.language;
			Format text = this.language == null ? null : this.language["Text"];
			Color color = text == null ? Color.Empty : Format.ToColor(text.XmlFontColor);
			this.textColor = color.IsEmpty ? Color.Black : color;
			this.textBox.ForeColor = this.textColor;
			this.ColorAll();
		}

		private void ColorAll()
		{
			int selectionStart = this.textBox.SelectionStart;
			this.updating++;
			this.textBox.Rtf = this.BuildRtf(this.GetLines());
			this.textBox.Select(selectionStart, 0);
			this.updating--;
		}

		/// <summary>
		/// Mono drops the colours soon after it creates the box's window, so they are set again
		/// when the box is first shown.
		/// </summary>
		private void textBox_HandleCreated(object sender, EventArgs e)
		{
			this.colorsLost = true;
		}

		private void textBox_VisibleChanged(object sender, EventArgs e)
		{
			if (this.colorsLost && this.textBox.Visible)
			{
				this.colorsLost = false;
				this.ColorAll();
			}
		}

		#endregion

		#region State and files

		public bool IsModified
		{
			get { return this.isModified; }
		}

		public void FlushChanges()
		{
			this.isModified = false;
		}

		public bool ReadOnly
		{
			get { return this.textBox.ReadOnly; }
			set { this.textBox.ReadOnly = value; }
		}

		public string FileName { get; set; }

		public void SetEncoding(Encoding encoding)
		{
			this.encoding = encoding;
		}

		/// <summary>A byte-order mark decides the encoding; a file without one is read as UTF-8.</summary>
		public void LoadFile(string path)
		{
			string text;
			using (StreamReader reader = new StreamReader(path, Encoding.UTF8, true))
			{
				text = reader.ReadToEnd();
			}
			this.ReplaceText(0, this.textBox.Text.Length, text, TextChange.Replace);
			this.textBox.Select(0, 0);
			this.isModified = false;
		}

		/// <summary>Writes the lines with "\r\n" between them, in the set encoding with its mark.</summary>
		public void SaveFile(string path)
		{
			File.WriteAllText(path, String.Join("\r\n", this.GetLines()), this.encoding);
			this.isModified = false;
		}

		/// <summary>Raises Closing while the text has changes; the control keeps its text.</summary>
		public void Close()
		{
			if (this.isModified)
			{
				this.RaiseClosing();
			}
		}

		/// <summary>Raises Closing; unless it is cancelled, no changes are left to ask about.</summary>
		private StreamCloseEventArgs RaiseClosing()
		{
			StreamCloseEventArgs e = new StreamCloseEventArgs();
			if (this.Closing != null)
			{
				this.Closing(this, e);
			}
			if (e.Action != SaveChangesAction.Cancel)
			{
				this.isModified = false;
			}
			return e;
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			Form form = this.FindForm();
			if (form != null && form != this.closingForm)
			{
				if (this.closingForm != null)
				{
					this.closingForm.FormClosing -= new FormClosingEventHandler(this.form_FormClosing);
				}
				this.closingForm = form;
				form.FormClosing += new FormClosingEventHandler(this.form_FormClosing);
			}
		}

		private void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.RaiseClosing().Action == SaveChangesAction.Cancel)
			{
				e.Cancel = true;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (this.initialized)
				return;
			this.initialized = true;
			if (this.RegisteringKeyCommands != null)
			{
				this.RegisteringKeyCommands(this, EventArgs.Empty);
			}
			if (this.RegisteringDefaultKeyBindings != null)
			{
				this.RegisteringDefaultKeyBindings(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Keyboard and mouse

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.textBox.Focus();
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			this.OnKeyDown(e);
			if (!e.Handled)
			{
				this.OnEditKeyDown(e);
			}
			if (!e.Handled)
			{
				this.ProcessDefaultKey(e);
			}
		}

		/// <summary>Keys that change the text, and the clipboard and undo keys.</summary>
		private void ProcessDefaultKey(KeyEventArgs e)
		{
			int start = this.textBox.SelectionStart;
			int length = this.textBox.SelectedText.Length;
			switch (e.KeyData)
			{
				case Keys.Return:
					string indent = "";
					if (this.AutoIndentMode != AutoIndentMode.None)
					{
						string line = this.GetLineText(this.CurrentLine);
						indent = line.Substring(0, line.Length - line.TrimStart(' ', '\t').Length);
					}
					if (!this.ReadOnly)
						this.ReplaceText(start, length, "\n" + indent, TextChange.Insert);
					break;
				case Keys.Tab:
					if (!this.ReadOnly)
						this.ReplaceText(start, length, this.UseTabs ? "\t" : new string(' ', this.TabSize), TextChange.Insert);
					break;
				case Keys.Back:
					if (!this.ReadOnly && (length > 0 || start > 0))
						this.ReplaceText(length > 0 ? start : start - 1, Math.Max(length, 1), "", TextChange.Delete);
					break;
				case Keys.Delete:
					if (!this.ReadOnly && (length > 0 || start < this.textBox.Text.Length))
						this.ReplaceText(start, Math.Max(length, 1), "", TextChange.Delete);
					break;
				case Keys.Control | Keys.C:
					this.Copy();
					break;
				case Keys.Control | Keys.X:
					this.Cut();
					break;
				case Keys.Control | Keys.V:
					this.Paste();
					break;
				case Keys.Control | Keys.Z:
					this.Undo();
					break;
				case Keys.Control | Keys.Y:
					this.Redo();
					break;
				case Keys.Control | Keys.A:
					this.SelectAll();
					break;
				default:
					return;
			}
			e.Handled = true;
			e.SuppressKeyPress = true;
		}

		/// <summary>Typed characters go through ReplaceText, so TextChanging comes first.</summary>
		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
			if (this.ReadOnly || Char.IsControl(e.KeyChar))
				return;
			this.ReplaceText(this.textBox.SelectionStart, this.textBox.SelectedText.Length, e.KeyChar.ToString(), TextChange.Insert);
		}

		/// <summary>A right-click outside the selection first moves the caret to the click.</summary>
		private void textBox_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				int index = this.textBox.GetCharIndexFromPosition(e.Location);
				if (index < this.textBox.SelectionStart || index >= this.textBox.SelectionStart + this.textBox.SelectedText.Length)
				{
					this.textBox.Select(index, 0);
				}
			}
			this.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + this.textBox.Left, e.Y + this.textBox.Top, e.Delta));
			this.OnEditMouseDown(e);
		}

		#endregion

		#region Settings

		public StatusBarSettings StatusBarSettings
		{
			get { return this.statusBarSettings; }
		}

		public bool WordWrap
		{
			get { return this.textBox.WordWrap; }
			set { this.textBox.WordWrap = value; }
		}

		/// <summary>Block and Smart keep the previous line's indentation on Enter.</summary>
		public AutoIndentMode AutoIndentMode { get; set; }

		public bool UseTabs { get; set; } = true;
		public int TabSize { get; set; } = 4;

		/// <summary>Shows the line numbers in a margin left of the text.</summary>
		public bool ShowLineNumbers
		{
			get { return this.showLineNumbers; }
			set
			{
				this.showLineNumbers = value;
				this.lineNumbers.Visible = value;
			}
		}

		// The settings below only hold their values.
		public bool ShowIndicatorMargin { get; set; } = true;
		public bool ShowSelectionMargin { get; set; } = true;
		public bool ShowUserMargin { get; set; }
		public bool ShowOutliningCollapsers { get; set; } = true;
		public bool ShowIndentationGuidelines { get; set; }
		public bool ShowIndentationBlockBorders { get; set; }
		public bool ShowHorizontalScroller { get; set; } = true;
		public bool ShowVerticalScroller { get; set; } = true;
		public bool ShowVerticalSplitters { get; set; } = true;
		public bool ShowColumnGuides { get; set; } = true;
		public bool ShowWhitespaces { get; set; }
		public bool WordWrapMarginVisible { get; set; }
		public bool MarkChangedLines { get; set; }
		public bool MarkLineWrapping { get; set; }
		public bool MarkWrappedLines { get; set; }
		public bool TransparentSelection { get; set; }
		public bool UseXPStyle { get; set; } = true;
		public bool VirtualSpaceMode { get; set; }
		public bool InsertMode { get; set; } = true;
		public bool GroupUndo { get; set; } = true;
		public bool UseTabStops { get; set; }
		public TextParsingMode ParsingMode { get; set; }
		public bool ConvertOnLoad { get; set; }
		public bool TransferFocusOnTab { get; set; }
		public bool DropAllFiles { get; set; }
		public string[] FileExtensions { get; set; }
		public string PseudoFileName { get; set; }
		public bool SaveOnClose { get; set; }
		public bool LoadConfigFile { get; set; }

		#endregion
	}
}

// Stand-in for the code editor's editing commands and their dialogs: undo, clipboard, comments,
// indentation, find and replace, go to line, bookmarks, save as, printing and outlining.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Implementation;

namespace Syncfusion.Windows.Forms.Edit
{
	public partial class EditControl
	{
		/// <summary>One change of the text: at index, removed was replaced by inserted.</summary>
		private class Change
		{
			public int Index;
			public string Removed;
			public string Inserted;
		}

		private Stack<Change> undoStack = new Stack<Change>();
		private Stack<Change> redoStack = new Stack<Change>();
		private TextChange changeType;
		/// <summary>True while a command of this file changes the text.</summary>
		private bool commanding;
		/// <summary>True while Undo or Redo changes the text, which then goes on neither stack.</summary>
		private bool undoing;
		private List<int> bookmarks = new List<int>();
		internal string findText = "";
		internal bool findMatchCase;

		partial void InitCommands()
		{
			this.TextChanging += new TextChangingEventHandler(this.commands_TextChanging);
		}

		private void commands_TextChanging(object sender, TextChangingEventArgs e)
		{
			this.changeType = e.Type;
		}

		/// <summary>
		/// Keeps each change for Undo. A new whole text (Text =, LoadFile) starts the history
		/// afresh, and typed characters that follow each other are undone together.
		/// </summary>
		partial void OnTextReplaced(int index, string removed, string inserted)
		{
			if (this.undoing)
				return;
			this.redoStack.Clear();
			if (!this.commanding && this.changeType == TextChange.Replace && index == 0 && inserted.Length == this.textBox.TextLength)
			{
				this.undoStack.Clear();
				return;
			}
			Change last = this.undoStack.Count > 0 ? this.undoStack.Peek() : null;
			if (this.GroupUndo && !this.commanding && last != null && removed.Length == 0 && last.Removed.Length == 0
				&& inserted.Length == 1 && inserted != "\n" && index == last.Index + last.Inserted.Length)
			{
				last.Inserted += inserted;
				return;
			}
			Change change = new Change();
			change.Index = index;
			change.Removed = removed;
			change.Inserted = inserted;
			this.undoStack.Push(change);
		}

		/// <summary>Changes the text as a command; nothing happens to a read-only text.</summary>
		private void ChangeText(int index, int length, string text, TextChange type)
		{
			if (this.ReadOnly)
				return;
			this.commanding = true;
			this.ReplaceText(index, length, text, type);
			this.commanding = false;
		}

		public void Undo()
		{
			if (this.undoStack.Count == 0 || this.ReadOnly)
				return;
			Change change = this.undoStack.Pop();
			this.undoing = true;
			this.ChangeText(change.Index, change.Inserted.Length, change.Removed, TextChange.Replace);
			this.undoing = false;
			this.redoStack.Push(change);
		}

		public void Redo()
		{
			if (this.redoStack.Count == 0 || this.ReadOnly)
				return;
			Change change = this.redoStack.Pop();
			this.undoing = true;
			this.ChangeText(change.Index, change.Removed.Length, change.Inserted, TextChange.Replace);
			this.undoing = false;
			this.undoStack.Push(change);
		}

		public void Cut()
		{
			if (this.textBox.SelectedText.Length == 0 || this.ReadOnly)
				return;
			this.Copy();
			this.ChangeText(this.textBox.SelectionStart, this.textBox.SelectedText.Length, "", TextChange.Delete);
		}

		public void Copy()
		{
			if (this.textBox.SelectedText.Length > 0)
			{
				Clipboard.SetText(this.textBox.SelectedText);
			}
		}

		public void Paste()
		{
			if (Clipboard.ContainsText())
			{
				this.ChangeText(this.textBox.SelectionStart, this.textBox.SelectedText.Length, Clipboard.GetText(), TextChange.Replace);
			}
		}

		public void CommentSelection()
		{
			this.ChangeLines(delegate(string line) { return "#" + line; });
		}

		public void UncommentSelection()
		{
			this.ChangeLines(delegate(string line)
			{
				int i = line.Length - line.TrimStart().Length;
				return i < line.Length && line[i] == '#' ? line.Remove(i, 1) : line;
			});
		}

		public void IndentSelection()
		{
			this.ChangeLines(delegate(string line) { return (this.UseTabs ? "\t" : new string(' ', this.TabSize)) + line; });
		}

		/// <summary>Takes a tab, or up to TabSize spaces, off the start of each line.</summary>
		public void OutdentSelection()
		{
			this.ChangeLines(delegate(string line)
			{
				if (line.StartsWith("\t"))
					return line.Substring(1);
				int spaces = 0;
				while (spaces < this.TabSize && spaces < line.Length && line[spaces] == ' ')
					spaces++;
				return line.Substring(spaces);
			});
		}

		/// <summary>
		/// Changes each selected line (the caret's line when nothing is selected; not a last line
		/// the selection only reaches the start of) in one step, and selects the lines.
		/// </summary>
		private void ChangeLines(Converter<string, string> change)
		{
			Selection selection = this.Selection;
			int first = selection == null ? this.CurrentLine : selection.Start.VirtualLine;
			int last = selection == null ? first : selection.End.VirtualLine;
			if (last > first && selection.End.VirtualColumn == 1)
				last--;
			string[] lines = this.GetLines();
			string[] changed = new string[last - first + 1];
			for (int i = 0; i < changed.Length; i++)
			{
				changed[i] = change(lines[first - 1 + i]);
			}
			int start = this.GetIndex(first, 1);
			int end = this.GetIndex(last, lines[last - 1].Length + 1);
			string text = String.Join("\n", changed);
			if (text != this.textBox.Text.Substring(start, end - start))
			{
				this.ChangeText(start, end - start, text, TextChange.Replace);
			}
			this.textBox.Select(start, text.Length);
		}

		public void ShowFindDialog()
		{
			using (FindDialog dialog = new FindDialog(this, false))
			{
				dialog.ShowDialog(this);
			}
		}

		public void ShowReplaceDialog()
		{
			using (FindDialog dialog = new FindDialog(this, true))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Selects the next place of the text looked for, going on from the start.</summary>
		public void FindNext()
		{
			if (this.findText.Length == 0)
			{
				this.ShowFindDialog();
			}
			else if (!this.Find())
			{
				MessageBox.Show(this, "\"" + this.findText + "\" was not found.", "Find");
			}
		}

		internal bool Find()
		{
			StringComparison comparison = this.findMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			string text = this.textBox.Text;
			int index = text.IndexOf(this.findText, this.textBox.SelectionStart + this.textBox.SelectedText.Length, comparison);
			if (index < 0)
			{
				index = text.IndexOf(this.findText, comparison);
			}
			if (index < 0)
				return false;
			this.textBox.Select(index, this.findText.Length);
			this.textBox.ScrollToCaret();
			return true;
		}

		/// <summary>Replaces the selection when it is the text looked for, then finds the next.</summary>
		internal bool Replace(string replacement)
		{
			StringComparison comparison = this.findMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			if (String.Equals(this.textBox.SelectedText, this.findText, comparison))
			{
				this.ChangeText(this.textBox.SelectionStart, this.textBox.SelectedText.Length, replacement, TextChange.Replace);
			}
			return this.Find();
		}

		/// <summary>Replaces every place of the text looked for in one step; returns how many.</summary>
		internal int ReplaceAll(string replacement)
		{
			StringComparison comparison = this.findMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			string text = this.textBox.Text;
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			int count = 0;
			int from = 0;
			int index;
			while ((index = text.IndexOf(this.findText, from, comparison)) >= 0)
			{
				result.Append(text, from, index - from).Append(replacement);
				from = index + this.findText.Length;
				count++;
			}
			if (count > 0)
			{
				this.ChangeText(0, text.Length, result.Append(text.Substring(from)).ToString(), TextChange.Replace);
			}
			return count;
		}

		public void ShowGoToDialog()
		{
			using (GoToDialog dialog = new GoToDialog(this.GetLines().Length, this.CurrentLine))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.textBox.Select(this.GetIndex(dialog.Line, 1), 0);
					this.textBox.ScrollToCaret();
				}
			}
		}

		public void BookmarkAdd(int line)
		{
			if (!this.bookmarks.Contains(line))
			{
				this.bookmarks.Add(line);
				this.bookmarks.Sort();
			}
		}

		/// <summary>The bookmark on the line, or null.</summary>
		public object BookmarkGet(int line)
		{
			return this.bookmarks.Contains(line) ? (object)line : null;
		}

		/// <summary>Adds a bookmark on the caret's line, or takes it off.</summary>
		public void BookmarkToggle()
		{
			if (!this.bookmarks.Remove(this.CurrentLine))
			{
				this.BookmarkAdd(this.CurrentLine);
			}
		}

		/// <summary>Moves the caret to the next bookmarked line, after the last to the first.</summary>
		public void BookmarkNext()
		{
			int line = this.bookmarks.Find(delegate(int b) { return b > this.CurrentLine; });
			this.GoToBookmark(line > 0 ? line : this.bookmarks.Count > 0 ? this.bookmarks[0] : 0);
		}

		public void BookmarkPrevious()
		{
			int line = this.bookmarks.FindLast(delegate(int b) { return b < this.CurrentLine; });
			this.GoToBookmark(line > 0 ? line : this.bookmarks.Count > 0 ? this.bookmarks[this.bookmarks.Count - 1] : 0);
		}

		private void GoToBookmark(int line)
		{
			if (line > 0)
			{
				this.textBox.Select(this.GetIndex(line, 1), 0);
				this.textBox.ScrollToCaret();
			}
		}

		public void BookmarkClear()
		{
			this.bookmarks.Clear();
		}

		public void SaveAs()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.FileName = this.FileName;
				dialog.Filter = "Rule files (*.rux)|*.rux|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					this.SaveFile(dialog.FileName);
					this.FileName = dialog.FileName;
				}
			}
		}

		/// <summary>The print dialog, then the lines to the printer; without one it says so.</summary>
		public void Print()
		{
			using (PrintDocument document = this.CreatePrintDocument())
			using (PrintDialog dialog = new PrintDialog())
			{
				dialog.Document = document;
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				if (PrinterSettings.InstalledPrinters.Count == 0)
				{
					MessageBox.Show(this, "No printer is installed.", "Print");
					return;
				}
				document.Print();
			}
		}

		public void PrintPreview()
		{
			using (PrintPreviewForm preview = new PrintPreviewForm(this))
			{
				preview.ShowDialog(this);
			}
		}

		private PrintDocument CreatePrintDocument()
		{
			PrintDocument document = new PrintDocument();
			int line = 0;
			document.BeginPrint += delegate { line = 0; };
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				line = this.DrawPage(e.Graphics, e.MarginBounds, line);
				e.HasMorePages = line < this.GetLines().Length;
			};
			return document;
		}

		/// <summary>
		/// Draws the lines from the given one (from 0) that fit into bounds; returns the first line
		/// of the next page.
		/// </summary>
		internal int DrawPage(Graphics graphics, Rectangle bounds, int line)
		{
			string[] lines = this.GetLines();
			float height = this.textBox.Font.GetHeight(graphics);
			for (float y = bounds.Top; line < lines.Length && y + height <= bounds.Bottom; y += height)
			{
				graphics.DrawString(lines[line++].Replace("\t", new string(' ', this.TabSize)), this.textBox.Font, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, height));
			}
			return line;
		}

		// Outlining is not drawn by this stand-in.
		public void CollapseAll()
		{
		}

		public void ExpandAll()
		{
		}
	}
}

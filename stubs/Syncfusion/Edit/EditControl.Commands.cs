// Stand-in for the code editor's editing commands and their dialogs: undo, clipboard, comments,
// indentation, find and replace, go to line, bookmarks, save as, printing and outlining.
using System;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Edit
{
	public partial class EditControl
	{
		public void Undo()
		{
		}

		public void Redo()
		{
		}

		public void Cut()
		{
		}

		public void Copy()
		{
		}

		public void Paste()
		{
		}

		public void CommentSelection()
		{
		}

		public void UncommentSelection()
		{
		}

		public void IndentSelection()
		{
		}

		public void OutdentSelection()
		{
		}

		public void ShowFindDialog()
		{
		}

		public void FindNext()
		{
		}

		public void ShowReplaceDialog()
		{
		}

		public void ShowGoToDialog()
		{
		}

		public void BookmarkAdd(int line)
		{
		}

		/// <summary>The bookmark on the line, or null.</summary>
		public object BookmarkGet(int line)
		{
			return null;
		}

		public void BookmarkToggle()
		{
		}

		public void BookmarkNext()
		{
		}

		public void BookmarkPrevious()
		{
		}

		public void BookmarkClear()
		{
		}

		public void SaveAs()
		{
		}

		public void Print()
		{
		}

		public void PrintPreview()
		{
		}

		public void CollapseAll()
		{
		}

		public void ExpandAll()
		{
		}
	}
}

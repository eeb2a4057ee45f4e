// Stand-in for the code editor's small types: enums, text and close events, caret points,
// the selection and the status bar settings.
using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Utils;

namespace Syncfusion.Windows.Forms.Edit.Enums
{
	public enum AutoIndentMode
	{
		None,
		Block,
		Smart
	}

	public enum TextChange
	{
		Insert,
		Delete,
		Replace
	}

	public enum UnderlineStyle
	{
		None,
		Solid
	}

	public enum TextParsingMode
	{
		LineByLine
	}

	public enum SaveChangesAction
	{
		Discard,
		Cancel
	}
}

namespace Syncfusion.Windows.Forms.Edit.Utils
{
	/// <summary>
	/// A place in the text: line and column, both from 1.
	/// </summary>
	public class CoordinatePoint
	{
		private int line;
		private int column;

		internal CoordinatePoint(int line, int column)
		{
			this.line = line;
			this.column = column;
		}

		public int VirtualLine
		{
			get { return this.line; }
		}

		public int VirtualColumn
		{
			get { return this.column; }
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit.Implementation
{
	/// <summary>
	/// The selected text as it was when EditControl.Selection was read. Start and Top are its
	/// first character, End and Bottom the place after its last.
	/// </summary>
	public class Selection
	{
		private CoordinatePoint start;
		private CoordinatePoint end;
		private string text;

		internal Selection(CoordinatePoint start, CoordinatePoint end, string text)
		{
			this.start = start;
			this.end = end;
			this.text = text;
		}

		public CoordinatePoint Start
		{
			get { return this.start; }
		}

		public CoordinatePoint End
		{
			get { return this.end; }
		}

		public CoordinatePoint Top
		{
			get { return this.start; }
		}

		public CoordinatePoint Bottom
		{
			get { return this.end; }
		}

		public override string ToString()
		{
			return this.text;
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit
{
	public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

	public class TextChangingEventArgs : EventArgs
	{
		private TextChange type;

		internal TextChangingEventArgs(TextChange type)
		{
			this.type = type;
		}

		public TextChange Type
		{
			get { return this.type; }
		}
	}

	public delegate void StreamCloseEventHandler(object sender, StreamCloseEventArgs e);

	public class StreamCloseEventArgs : EventArgs
	{
		public SaveChangesAction Action { get; set; }
	}

	/// <summary>
	/// The status bar at the foot of the edit control. Only the text panel is shown; the other
	/// panels hold their settings.
	/// </summary>
	public class StatusBarSettings
	{
		private StatusBar statusBar;
		private bool visible = true;

		internal StatusBarSettings(StatusBar statusBar)
		{
			this.statusBar = statusBar;
			this.TextPanel = new StatusBarPanelSettings();
			this.StatusPanel = new StatusBarPanelSettings();
			this.EncodingPanel = new StatusBarPanelSettings();
			this.FileNamePanel = new StatusBarPanelSettings();
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;
				this.statusBar.Visible = value;
			}
		}

		public StatusBarPanelSettings TextPanel { get; private set; }

		public StatusBarPanelSettings StatusPanel { get; private set; }

		public StatusBarPanelSettings EncodingPanel { get; private set; }

		public StatusBarPanelSettings FileNamePanel { get; private set; }
	}

	public class StatusBarPanelSettings
	{
		private StatusBarPanel panel = new StatusBarPanel();

		internal StatusBarPanelSettings()
		{
			this.Visible = true;
		}

		public StatusBarPanel Panel
		{
			get { return this.panel; }
		}

		public bool Visible { get; set; }

		public StatusBarPanelAutoSize AutoSize
		{
			get { return this.panel.AutoSize; }
			set { this.panel.AutoSize = value; }
		}

		public int MinWidth
		{
			get { return this.panel.MinWidth; }
			set { this.panel.MinWidth = value; }
		}
	}
}

// Stand-in for the code editor's popups (choice list, prompt, tooltips, context menu) and its
// commands and key bindings.
//
// The choice list, the prompt and the tooltip are controls laid over the text box, so the text box
// keeps the focus while the user types. Typing reaches them through the text box's KeyDown (keys of
// the list and the prompt, key bindings) and KeyPress (after the core has inserted the character:
// "(" and ")" for the prompt, a lexem that drops the choice list); the mouse through MouseDown
// (after the MouseDown event: the context menu) and MouseMove (a rest of the mouse for the tooltip).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Edit.Dialogs.Options;
using Syncfusion.Windows.Forms.Edit.Enums;
using Syncfusion.Windows.Forms.Edit.Forms.Popup;
using Syncfusion.Windows.Forms.Edit.Implementation;
using Syncfusion.Windows.Forms.Edit.Interfaces;

namespace Syncfusion.Windows.Forms.Edit
{
	public partial class EditControl
	{
		private ContextChoiceController contextChoiceController = new ContextChoiceController();
		private ContextMenuManager contextMenuManager = new ContextMenuManager();
		private CommandCollection commands = new CommandCollection();
		private KeyBinder keyBinder = new KeyBinder();
		private ListBox choiceList;
		private Label promptTip;
		private Label toolTip;
		private Timer hoverTimer;
		private Point hoverPoint;
		private bool promptOpen;
		private ContextMenuStrip contextMenu;

		public event CancelEventHandler ContextChoiceBeforeOpen;
		public event ContextChoiceEventHandler ContextChoiceOpen;
		public event ContextChoiceCloseEventHandler ContextChoiceClose;
		public event ContextChoiceItemSelectedEventHandler ContextChoiceItemSelected;
		public event ContextChoiceTextInsertEventHandler ContextChoiceSelectedTextInsert;
		public event CancelEventHandler ContextPromptBeforeOpen;
		public event ContextPromptUpdateEventHandler ContextPromptOpen;
		public event ContextPromptCloseEventHandler ContextPromptClose;
		public event ContextPromptSelectionChangedEventHandler ContextPromptSelectionChanged;
		public event UpdateTooltipEventHandler UpdateContextToolTip;
		public event EventHandler MenuFill;

		partial void InitPopups()
		{
			this.choiceList = new ListBox();
			this.promptTip = new Label();
			this.toolTip = new Label();
			this.hoverTimer = new Timer();
			// 
			// choiceList
			// 
			this.choiceList.Font = this.textBox.Font;
			this.choiceList.Name = "contextChoice";
			this.choiceList.TabStop = false;
			this.choiceList.Visible = false;
			this.choiceList.DoubleClick += new EventHandler(this.choiceList_DoubleClick);
			this.choiceList.GotFocus += new EventHandler(this.choiceList_GotFocus);
			// 
			// promptTip
			// 
			this.InitTip(this.promptTip, "contextPrompt");
			// 
			// toolTip
			// 
			this.InitTip(this.toolTip, "contextToolTip");
			// 
			// hoverTimer
			// 
			this.hoverTimer.Interval = SystemInformation.MouseHoverTime;
			this.hoverTimer.Tick += new EventHandler(this.hoverTimer_Tick);
			// 
			// textBox
			// 
			this.textBox.KeyPress += new KeyPressEventHandler(this.textBox_KeyPressed);
			this.textBox.MouseMove += new MouseEventHandler(this.textBox_MouseMove);
			this.textBox.MouseLeave += new EventHandler(this.textBox_MouseLeave);
			this.Controls.Add(this.choiceList);
			this.Controls.Add(this.promptTip);
			this.Controls.Add(this.toolTip);
		}

		private void InitTip(Label tip, string name)
		{
			tip.BackColor = SystemColors.Info;
			tip.BorderStyle = BorderStyle.FixedSingle;
			tip.ForeColor = SystemColors.InfoText;
			tip.MaximumSize = new Size(400, 0);
			tip.Name = name;
			tip.Padding = new Padding(2);
			tip.Visible = false;
			tip.TextChanged += new EventHandler(this.tip_TextChanged);
		}

		/// <summary>
		/// A tip wraps its text at its maximum width. Mono's AutoSize keeps such a label one wrapped
		/// line too short, so the tip is given its wrapped size here.
		/// </summary>
		private void tip_TextChanged(object sender, EventArgs e)
		{
			Label tip = (Label)sender;
			tip.Size = tip.GetPreferredSize(tip.MaximumSize);
		}

		#region Choice list

		public IContextChoiceController ContextChoiceController
		{
			get { return this.contextChoiceController; }
		}

		public void ShowContextChoice()
		{
			this.OpenContextChoice(this.contextChoiceController.IsVisible ? this.contextChoiceController.Dropper : null);
		}

		public void CloseContextChoice()
		{
			this.CloseContextChoice(DialogResult.Cancel);
		}

		/// <summary>
		/// Raises ContextChoiceBeforeOpen and, when not cancelled, ContextChoiceOpen; then shows
		/// the items below the caret, or closes the list when there are none. While the list is
		/// open, each call fills it again.
		/// </summary>
		private void OpenContextChoice(ILexem dropper)
		{
			ContextChoiceController controller = this.contextChoiceController;
			CancelEventArgs e = new CancelEventArgs();
			controller.Dropper = dropper;
			if (this.ContextChoiceBeforeOpen != null)
			{
				this.ContextChoiceBeforeOpen(this, e);
			}
			if (e.Cancel)
				return;
			if (this.ContextChoiceOpen != null)
			{
				this.ContextChoiceOpen(controller);
			}
			if (controller.Items.Count == 0)
			{
				this.CloseContextChoice();
				return;
			}
			string word = this.GetCurrentWord();
			int width = 0;
			this.choiceList.Items.Clear();
			foreach (IContextChoiceItem item in controller.Items)
			{
				this.choiceList.Items.Add(item);
				width = Math.Max(width, TextRenderer.MeasureText(item.Text, this.choiceList.Font).Width);
			}
			int match = controller.Items.FindIndex(delegate(IContextChoiceItem item) { return word.Length > 0 && item.Text.StartsWith(word, StringComparison.OrdinalIgnoreCase); });
			this.choiceList.SelectedIndex = controller.UseAutocomplete ? Math.Max(0, match) : 0;
			this.choiceList.Size = new Size(Math.Min(width + 30, 300), Math.Min(controller.Items.Count, 8) * this.choiceList.ItemHeight + 6);
			controller.Visible = true;
			this.ShowBesideCaret(this.choiceList);
			// A click on a toolbar button may have taken the focus.
			this.textBox.Focus();
		}

		private void CloseContextChoice(DialogResult result)
		{
			ContextChoiceController controller = this.contextChoiceController;
			if (!controller.Visible)
				return;
			controller.Visible = false;
			controller.Dropper = null;
			this.choiceList.Visible = false;
			if (this.ContextChoiceClose != null)
			{
				this.ContextChoiceClose(controller, result);
			}
		}

		/// <summary>
		/// Raises ContextChoiceItemSelected and ContextChoiceSelectedTextInsert for the selected
		/// item; unless that is cancelled or the text is read-only, the item replaces the current word.
		/// Then closes the list.
		/// </summary>
		private void ChooseContextChoice()
		{
			ContextChoiceTextInsertEventArgs e = new ContextChoiceTextInsertEventArgs();
			e.SelectedItem = (IContextChoiceItem)this.choiceList.SelectedItem;
			if (this.ContextChoiceItemSelected != null)
			{
				this.ContextChoiceItemSelected(this.contextChoiceController, new ContextChoiceItemSelectedEventArgs());
			}
			if (this.ContextChoiceSelectedTextInsert != null)
			{
				this.ContextChoiceSelectedTextInsert(this.contextChoiceController, e);
			}
			if (!e.Cancel && !this.ReadOnly)
			{
				int start, end;
				this.GetCurrentWordBounds(out start, out end);
				this.ReplaceText(this.GetIndex(this.CurrentLine, start + 1), end - start, e.SelectedItem.Text, TextChange.Insert);
			}
			this.CloseContextChoice(DialogResult.OK);
		}

		private void choiceList_DoubleClick(object sender, EventArgs e)
		{
			if (this.choiceList.SelectedItem != null)
			{
				this.ChooseContextChoice();
			}
			this.textBox.Focus();
		}

		private void choiceList_GotFocus(object sender, EventArgs e)
		{
			this.textBox.Focus();
		}

		#endregion

		#region Prompt and tooltip

		public void CloseContextPrompt()
		{
			if (!this.promptOpen)
				return;
			this.promptOpen = false;
			this.promptTip.Visible = false;
			if (this.ContextPromptClose != null)
			{
				this.ContextPromptClose(this, new ContextPromptCloseEventArgs());
			}
		}

		/// <summary>
		/// Raises ContextPromptBeforeOpen and, when not cancelled, ContextPromptOpen; shows the
		/// prompts added below the caret.
		/// </summary>
		private void OpenContextPrompt()
		{
			CancelEventArgs cancel = new CancelEventArgs();
			if (this.ContextPromptBeforeOpen != null)
			{
				this.ContextPromptBeforeOpen(this, cancel);
			}
			if (cancel.Cancel)
				return;
			ContextPromptUpdateEventArgs e = new ContextPromptUpdateEventArgs();
			this.promptOpen = true;
			if (this.ContextPromptOpen != null)
			{
				this.ContextPromptOpen(this, e);
			}
			if (!this.promptOpen || e.List.Count == 0)
			{
				this.CloseContextPrompt();
				return;
			}
			this.promptTip.Text = String.Join("\n", (string[])e.List.ToArray(typeof(string)));
			this.ShowBesideCaret(this.promptTip);
		}

		private void textBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Location == this.hoverPoint)
				return;
			this.hoverPoint = e.Location;
			this.toolTip.Visible = false;
			this.hoverTimer.Stop();
			this.hoverTimer.Start();
		}

		/// <summary>Mono also raises MouseLeave when a popup is shown over the box, with the mouse still inside.</summary>
		private void textBox_MouseLeave(object sender, EventArgs e)
		{
			if (this.textBox.ClientRectangle.Contains(this.textBox.PointToClient(Control.MousePosition)))
				return;
			this.hoverTimer.Stop();
			this.toolTip.Visible = false;
		}

		/// <summary>The mouse has rested: UpdateContextToolTip gives the text to show there.</summary>
		private void hoverTimer_Tick(object sender, EventArgs e)
		{
			this.hoverTimer.Stop();
			UpdateTooltipEventArgs args = new UpdateTooltipEventArgs();
			args.X = this.hoverPoint.X + this.textBox.Left;
			args.Y = this.hoverPoint.Y + this.textBox.Top;
			args.Text = String.Empty;
			if (this.UpdateContextToolTip != null)
			{
				this.UpdateContextToolTip(this, args);
			}
			if (!String.IsNullOrEmpty(args.Text))
			{
				this.toolTip.Text = args.Text;
				this.ShowAt(this.toolTip, new Point(args.X, args.Y + this.textBox.Font.Height + 4));
			}
		}

		/// <summary>Shows a popup under the caret's line, or over it when there is no room below.</summary>
		private void ShowBesideCaret(Control popup)
		{
			Point caret = this.textBox.GetPositionFromCharIndex(this.textBox.SelectionStart);
			caret.Offset(this.textBox.Left, this.textBox.Top);
			int lineHeight = this.textBox.Font.Height;
			if (caret.Y + lineHeight + popup.Height > this.textBox.Bottom)
			{
				this.ShowAt(popup, new Point(caret.X, caret.Y - popup.Height));
			}
			else
			{
				this.ShowAt(popup, new Point(caret.X, caret.Y + lineHeight));
			}
		}

		private void ShowAt(Control popup, Point location)
		{
			popup.Visible = true;
			popup.Location = new Point(Math.Max(0, Math.Min(location.X, this.ClientSize.Width - popup.Width)), Math.Max(0, location.Y));
			popup.BringToFront();
		}

		#endregion

		#region Typing and clicking

		/// <summary>After the core has inserted a typed character.</summary>
		private void textBox_KeyPressed(object sender, KeyPressEventArgs e)
		{
			if (this.ReadOnly || Char.IsControl(e.KeyChar))
				return;
			if (e.KeyChar == '(')
			{
				this.OpenContextPrompt();
			}
			else if (e.KeyChar == ')')
			{
				this.CloseContextPrompt();
			}
			ILexem typed = this.CurrentLineInstance.FindLexemByColumn(this.CurrentColumn - 1);
			if (typed != null && typed.Config.DropContextChoiceList)
			{
				this.OpenContextChoice(typed);
			}
		}

		/// <summary>A bound key runs its command; the list and the prompt take their keys.</summary>
		partial void OnEditKeyDown(KeyEventArgs e)
		{
			string name;
			Command command;
			this.toolTip.Visible = false;
			if (this.keyBinder.Bindings.TryGetValue(e.KeyData, out name) && this.commands.Items.TryGetValue(name, out command))
			{
				command.Run();
			}
			else if (this.contextChoiceController.Visible && (e.KeyData == Keys.Up || e.KeyData == Keys.Down))
			{
				int index = this.choiceList.SelectedIndex + (e.KeyData == Keys.Up ? -1 : 1);
				this.choiceList.SelectedIndex = Math.Max(0, Math.Min(index, this.choiceList.Items.Count - 1));
			}
			else if (this.contextChoiceController.Visible && (e.KeyData == Keys.Return || e.KeyData == Keys.Tab))
			{
				this.ChooseContextChoice();
			}
			else if (this.contextChoiceController.Visible && e.KeyData == Keys.Escape)
			{
				this.CloseContextChoice(DialogResult.Cancel);
			}
			else if (this.promptOpen && e.KeyData == Keys.Escape)
			{
				this.CloseContextPrompt();
			}
			else
			{
				return;
			}
			e.Handled = true;
			e.SuppressKeyPress = true;
		}

		/// <summary>A left click closes the list; a right click shows the context menu when enabled.</summary>
		partial void OnEditMouseDown(MouseEventArgs e)
		{
			this.toolTip.Visible = false;
			if (e.Button == MouseButtons.Left)
			{
				this.CloseContextChoice();
			}
			else if (e.Button == MouseButtons.Right && this.ContextMenuEnabled)
			{
				this.CloseContextChoice();
				this.ShowContextMenu(e.Location);
			}
		}

		#endregion

		#region Context menu, commands, key bindings

		public bool ContextMenuEnabled { get; set; } = true;

		public ContextMenuManager ContextMenuManager
		{
			get { return this.contextMenuManager; }
		}

		/// <summary>
		/// Builds the default menu, lets MenuFill change it, and shows it. The items this stand-in
		/// has no action for (Open, Save, Tabify, Untabify) do nothing: the only caller removes them.
		/// </summary>
		private void ShowContextMenu(Point location)
		{
			if (this.contextMenu != null)
			{
				this.contextMenu.Dispose();
			}
			this.contextMenu = new ContextMenuStrip();
			this.contextMenu.Items.Add("Cut", null, delegate { this.Cut(); });
			this.contextMenu.Items.Add("Copy", null, delegate { this.Copy(); });
			this.contextMenu.Items.Add("Paste", null, delegate { this.Paste(); });
			this.contextMenu.Items.Add("New", null, delegate { this.DeleteAll(); });
			this.contextMenu.Items.Add("Open");
			this.contextMenu.Items.Add("Save");
			this.contextMenu.Items.Add("Save As", null, delegate { this.SaveAs(); });
			this.contextMenu.Items.Add("Close", null, delegate { this.Close(); });
			this.contextMenu.Items.Add("Tabify");
			this.contextMenu.Items.Add("Untabify");
			this.contextMenu.Items.Add("Options", null, delegate { new ControlOptions(this).ShowDialog(); });
			this.contextMenu.Items.Add("Print Preview", null, delegate { this.PrintPreview(); });
			this.contextMenuManager.Menu = this.contextMenu;
			if (this.MenuFill != null)
			{
				this.MenuFill(this.contextMenuManager, EventArgs.Empty);
			}
			this.contextMenu.Show(this.textBox, location);
		}

		public CommandCollection Commands
		{
			get { return this.commands; }
		}

		public KeyBinder KeyBinder
		{
			get { return this.keyBinder; }
		}

		#endregion
	}

	public delegate void ContextChoiceEventHandler(IContextChoiceController controller);
	public delegate void ContextChoiceCloseEventHandler(IContextChoiceController controller, DialogResult result);
	public delegate void ContextChoiceItemSelectedEventHandler(IContextChoiceController sender, ContextChoiceItemSelectedEventArgs e);
	public delegate void ContextChoiceTextInsertEventHandler(IContextChoiceController sender, ContextChoiceTextInsertEventArgs e);
	public delegate void ContextPromptUpdateEventHandler(object sender, ContextPromptUpdateEventArgs e);
	public delegate void ContextPromptCloseEventHandler(object sender, ContextPromptCloseEventArgs e);
	public delegate void ContextPromptSelectionChangedEventHandler(ContextPrompt sender, ContextPromptSelectionChangedEventArgs e);
	public delegate void UpdateTooltipEventHandler(object sender, UpdateTooltipEventArgs e);
	public delegate void ProcessCommandEventHandler();

	public class ContextChoiceItemSelectedEventArgs : EventArgs
	{
	}

	public class ContextChoiceTextInsertEventArgs : CancelEventArgs
	{
		public IContextChoiceItem SelectedItem { get; internal set; }
	}

	/// <summary>List holds the prompts shown, one string each: the text, then its help.</summary>
	public class ContextPromptUpdateEventArgs : EventArgs
	{
		private ArrayList list = new ArrayList();

		public ArrayList List
		{
			get { return this.list; }
		}

		public void AddPrompt(string text, string help)
		{
			this.list.Add(help == "" ? text : text + "\n" + help);
		}
	}

	public class ContextPromptCloseEventArgs : EventArgs
	{
	}

	public class ContextPromptSelectionChangedEventArgs : EventArgs
	{
	}

	public class UpdateTooltipEventArgs : EventArgs
	{
		public int X { get; internal set; }
		public int Y { get; internal set; }
		public string Text { get; set; }
	}

	public class ContextChoiceController : IContextChoiceController
	{
		private ContextChoiceItemCollection items = new ContextChoiceItemCollection();
		internal bool Visible;

		public bool IsVisible
		{
			get { return this.Visible; }
		}

		public ContextChoiceItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>The list selects the first item that starts with the word at the caret.</summary>
		public bool UseAutocomplete { get; set; }

		public ILexem Dropper { get; internal set; }
	}

	public class ContextChoiceItemCollection : List<IContextChoiceItem>
	{
		public IContextChoiceItem Add(string text)
		{
			return this.Add(text, "");
		}

		public IContextChoiceItem Add(string text, string tooltip)
		{
			ContextChoiceItem item = new ContextChoiceItem();
			item.Text = text;
			item.Tooltip = tooltip;
			this.Add(item);
			return item;
		}
	}

	public class ContextChoiceItem : IContextChoiceItem
	{
		public string Text { get; internal set; }
		public string Tooltip { get; internal set; }

		public override string ToString()
		{
			return this.Text;
		}
	}

	/// <summary>Commands by name; a key bound by the KeyBinder runs its command.</summary>
	public class CommandCollection
	{
		internal Dictionary<string, Command> Items = new Dictionary<string, Command>();

		public Command Add(string name)
		{
			Command command = new Command();
			this.Items[name] = command;
			return command;
		}
	}

	public class Command
	{
		public event ProcessCommandEventHandler ProcessCommand;

		internal void Run()
		{
			if (this.ProcessCommand != null)
			{
				this.ProcessCommand();
			}
		}
	}

	public class KeyBinder
	{
		internal Dictionary<Keys, string> Bindings = new Dictionary<Keys, string>();

		public void BindToCommand(Keys keys, string command)
		{
			this.Bindings[keys] = command;
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit.Interfaces
{
	public interface IContextChoiceController
	{
		bool IsVisible { get; }
		ContextChoiceItemCollection Items { get; }
		bool UseAutocomplete { get; set; }
		/// <summary>The lexem whose typing opened the list, or null.</summary>
		ILexem Dropper { get; }
	}

	public interface IContextChoiceItem
	{
		string Text { get; }
	}

	public interface IContextMenuProvider
	{
		void RemoveContextMenuItem(string text);
	}
}

namespace Syncfusion.Windows.Forms.Edit.Implementation
{
	/// <summary>Sender of MenuFill: the right-click menu being filled.</summary>
	public class ContextMenuManager : IContextMenuProvider
	{
		internal ContextMenuStrip Menu;

		public IContextMenuProvider ContextMenuProvider
		{
			get { return this; }
		}

		public void AddMenuItem(string text, EventHandler handler)
		{
			this.Menu.Items.Add(text, null, handler);
		}

		public void RemoveContextMenuItem(string text)
		{
			foreach (ToolStripItem item in this.Menu.Items)
			{
				if (item.Text == text)
				{
					this.Menu.Items.Remove(item);
					return;
				}
			}
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit.Forms.Popup
{
	public class ContextPrompt
	{
	}
}

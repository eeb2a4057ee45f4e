// Stand-in for the code editor's popups (choice list, prompt, tooltips, context menu) and its
// commands and key bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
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

		public IContextChoiceController ContextChoiceController
		{
			get { return this.contextChoiceController; }
		}

		public void ShowContextChoice()
		{
		}

		public void CloseContextChoice()
		{
		}

		public void CloseContextPrompt()
		{
		}

		public bool ContextMenuEnabled { get; set; }

		public ContextMenuManager ContextMenuManager
		{
			get { return this.contextMenuManager; }
		}

		public CommandCollection Commands
		{
			get { return this.commands; }
		}

		public KeyBinder KeyBinder
		{
			get { return this.keyBinder; }
		}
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

	public class ContextPromptUpdateEventArgs : EventArgs
	{
		private ArrayList list = new ArrayList();

		public ArrayList List
		{
			get { return this.list; }
		}

		public void AddPrompt(string text, string help)
		{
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

		public bool IsVisible
		{
			get { return false; }
		}

		public ContextChoiceItemCollection Items
		{
			get { return this.items; }
		}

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
		public IContextMenuProvider ContextMenuProvider
		{
			get { return this; }
		}

		public void AddMenuItem(string text, EventHandler handler)
		{
		}

		public void RemoveContextMenuItem(string text)
		{
		}
	}
}

namespace Syncfusion.Windows.Forms.Edit.Forms.Popup
{
	public class ContextPrompt
	{
	}
}

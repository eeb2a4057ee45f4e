// Stand-in for the vendor's menu bar (XPToolBar with its bar items, built on a MenuStrip) and its
// extended text box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	[Flags]
	public enum BarStyle
	{
		AllowQuickCustomizing = 1,
		RotateWhenVertical = 2,
		Visible = 4,
		DrawDragBorder = 8
	}

	/// <summary>A menu bar showing the Bar's items.</summary>
	public class XPToolBar : MenuStrip
	{
		private Bar bar;

		public XPToolBar()
		{
			this.bar = new Bar(new BarItemCollection(base.Items));
			this.SeparatorIndices = new List<int>();
		}

		public Bar Bar
		{
			get { return this.bar; }
		}

		public new BarItemCollection Items
		{
			get { return this.bar.Items; }
		}

		public List<int> SeparatorIndices { get; private set; }

		public bool BarItemActiveFormCheckOverride { get; set; }

		public bool ShowChevron { get; set; }

		/// <summary>
		/// Style is only stored in this stub, so the MenuStrip keeps its own look, unlike
		/// Syncfusion, where VisualStyle changes how the bar is drawn.
		/// </summary>
		public VisualStyle Style { get; set; }
	}

	public class Bar
	{
		private BarItemCollection items;

		internal Bar(BarItemCollection items)
		{
			this.items = items;
			this.SeparatorIndices = new List<int>();
		}

		public BarItemCollection Items
		{
			get { return this.items; }
		}

		public string BarName { get; set; }

		public BarStyle BarStyle { get; set; }

		public object Manager { get; set; }

		public List<int> SeparatorIndices { get; private set; }
	}

	/// <summary>
	/// Bar items in order; the menu items they show are kept in step with them.
	/// </summary>
	public class BarItemCollection : IEnumerable
	{
		private List<BarItem> items = new List<BarItem>();
		private ToolStripItemCollection shown;

		internal BarItemCollection(ToolStripItemCollection shown)
		{
			this.shown = shown;
		}

		public BarItem this[int index]
		{
			get { return this.items[index]; }
		}

		public int Count
		{
			get { return this.items.Count; }
		}

		public void Add(BarItem item)
		{
			this.items.Add(item);
			item.Owner = this;
			this.Refill();
		}

		public void AddRange(BarItem[] items)
		{
			foreach (BarItem item in items)
			{
				this.Add(item);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		internal void Refill()
		{
			this.shown.Clear();
			foreach (BarItem item in this.items)
			{
				this.shown.Add(item.ToolStripItem);
			}
		}
	}

	/// <summary>A menu item; the text "-" makes it a separator.</summary>
	public class BarItem : Component
	{
		private ToolStripMenuItem menuItem = new ToolStripMenuItem();
		private ToolStripSeparator separator = new ToolStripSeparator();
		private Shortcut shortcut;
		private bool visible = true;
		internal BarItemCollection Owner;

		public event EventHandler Click;

		public BarItem()
		{
			this.menuItem.Click += new EventHandler(this.menuItem_Click);
		}

		public string ID { get; set; }

		public object Tag { get; set; }

		public string Text
		{
			get { return this.menuItem.Text; }
			set
			{
				bool wasSeparator = this.menuItem.Text == "-";
				this.menuItem.Text = value;
				if (this.Owner != null && wasSeparator != (value == "-"))
				{
					this.Owner.Refill();
				}
			}
		}

		public string Tooltip
		{
			get { return this.menuItem.ToolTipText; }
			set { this.menuItem.ToolTipText = value; }
		}

		public Shortcut Shortcut
		{
			get { return this.shortcut; }
			set
			{
				this.shortcut = value;
				this.menuItem.ShortcutKeys = (Keys)value;
				// Mono registers a shortcut when its item is added to a menu: one already added is
				// added again.
				ToolStrip menu = this.menuItem.Owner;
				if (menu != null)
				{
					int index = menu.Items.IndexOf(this.menuItem);
					menu.Items.Remove(this.menuItem);
					menu.Items.Insert(index, this.menuItem);
				}
			}
		}

		public bool Checked
		{
			get { return this.menuItem.Checked; }
			set { this.menuItem.Checked = value; }
		}

		public bool Enabled
		{
			get { return this.menuItem.Enabled; }
			set { this.menuItem.Enabled = value; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				this.visible = value;
				this.menuItem.Available = value;
				this.separator.Available = value;
			}
		}

		public bool ShowMnemonicUnderlinesAlways { get; set; }

		public bool UpdateUIOnAppIdle { get; set; }

		/// <summary>
		/// ImageIndex and ImageList are only stored here, so the menu item shows no image, unlike
		/// Syncfusion, whose bar items draw the image that the index picks from the list.
		/// </summary>
		public int ImageIndex { get; set; }

		public ImageList ImageList { get; set; }

		public VisualStyle Style { get; set; }

		internal ToolStripMenuItem MenuItem
		{
			get { return this.menuItem; }
		}

		internal ToolStripItem ToolStripItem
		{
			get { return this.menuItem.Text == "-" ? (ToolStripItem)this.separator : this.menuItem; }
		}

		private void menuItem_Click(object sender, EventArgs e)
		{
			if (this.Click != null)
			{
				this.Click(this, e);
			}
		}
	}

	/// <summary>A menu item that opens its Items.</summary>
	public class ParentBarItem : BarItem
	{
		private BarItemCollection items;

		public ParentBarItem()
		{
			this.items = new BarItemCollection(this.MenuItem.DropDownItems);
		}

		public BarItemCollection Items
		{
			get { return this.items; }
		}
	}
}

namespace Syncfusion.Windows.Forms.Tools
{
	public class TextBoxExt : TextBox
	{
		public string OverflowIndicatorToolTipText { get; set; }
	}
}

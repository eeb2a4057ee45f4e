using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Lanrovan.Host;
using Microsoft.Win32;
using Syncfusion.Windows.Forms.Edit;

namespace Lanrovan.Controls.Tests
{
	/// <summary>
	/// A fresh copy of the sample server for the test run, and the editor opened on it as the host
	/// opens it.
	/// </summary>
	public static class Server
	{
		public static readonly string Folder = Path.Combine(Ui.Home, "server");
		public static readonly int Admin;

		static Server()
		{
			Directory.CreateDirectory(Folder);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.tm1"), Path.Combine(Folder, "sample.tm1"), true);
			Environment.SetEnvironmentVariable("TM1API_DATA", Path.Combine(Folder, "sample.tm1"));
			Admin = Connect("Admin", "apple");
		}

		public static int Connect(string client, string password)
		{
			return Tm1Session.Connect("localhost", "Planning", client, password);
		}

		/// <summary>
		/// The editor window on the cube, shown, with the rule text when one is given.
		/// </summary>
		public static TM1RuleEditor Open(string cube, string rule = null, int hUser = 0)
		{
			TM1RuleEditor editor = new TM1RuleEditor();
			editor.SetStandAlone(true);
			if (rule != null)
			{
				editor.SetRuleText(rule);
			}
			editor.SetInputData(hUser == 0 ? Admin : hUser, "Planning", cube);
			editor.Show();
			return editor;
		}

		public static TM1RuleEdit RuleEdit(Form editor)
		{
			return Ui.Find<TM1RuleEdit>(editor, "tm1RuleEdit1");
		}

		public static EditControl Text(Form editor)
		{
			return Ui.Find<EditControl>(editor, "editControl1");
		}

		/// <summary>
		/// Clicks the menu item reached by the texts shown, e.g. "File", "Check Syntax".
		/// </summary>
		public static void Menu(Form editor, params string[] path)
		{
			ToolStripItemCollection items = Ui.Find<MenuStrip>(editor, "xpToolBar1").Items;
			ToolStripMenuItem item = null;
			foreach (string text in path)
			{
				item = null;
				foreach (ToolStripItem i in items)
				{
					if (i.Text.Replace("&", "") == text)
					{
						item = (ToolStripMenuItem)i;
					}
				}
				if (item == null)
				{
					throw new ArgumentException("No menu item " + text);
				}
				items = item.DropDownItems;
			}
			item.PerformClick();
		}

		/// <summary>
		/// Clicks the toolbar button with the tag.
		/// </summary>
		public static void Button(Form editor, string tag)
		{
			ToolBar bar = Ui.Find<ToolBar>(editor, "toolBar1");
			foreach (ToolBarButton b in bar.Buttons)
			{
				if ((string)b.Tag == tag)
				{
					typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(b) });
					return;
				}
			}
			throw new ArgumentException("No button " + tag);
		}

		/// <summary>
		/// Makes a browser of the tests' own the system's default one, with nothing shown yet.
		/// </summary>
		public static void Browser()
		{
			string exe = Path.Combine(Ui.Home, "browser.exe");
			File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" >> '" + Path.Combine(Ui.Home, "browser.log") + "'\n");
			Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
			File.Delete(Path.Combine(Ui.Home, "browser.log"));
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"HTTP\shell\open\command"))
			{
				key.SetValue(null, exe);
			}
		}

		/// <summary>
		/// The last address the browser was asked to show, waiting a little for it; null if none.
		/// </summary>
		public static string Browsed()
		{
			string log = Path.Combine(Ui.Home, "browser.log");
			for (int i = 0; i < 50 && !File.Exists(log); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			if (!File.Exists(log))
			{
				return null;
			}
			string[] lines = File.ReadAllLines(log);
			return lines.Length > 0 ? lines[lines.Length - 1] : null;
		}
	}
}

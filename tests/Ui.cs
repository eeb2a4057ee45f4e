using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Lanrovan.Controls.Tests
{
	/// <summary>
	/// Runs test code on one Windows Forms thread, in a user folder of the tests' own, and answers
	/// the message boxes and dialogs that the code opens. A modal window that no test answers is
	/// closed after a few seconds and fails the test that opened it.
	/// </summary>
	public static class Ui
	{
		public static readonly string Home = Path.Combine(Path.GetTempPath(), "ruleedit-tests-" + Guid.NewGuid().ToString("N"));

		private static Control marshal;
		private static Action<Form> answer;
		private static readonly List<string> texts = new List<string>();
		private static readonly Dictionary<Form, DateTime> open = new Dictionary<Form, DateTime>();
		private static string unexpected;

		static Ui()
		{
			Directory.CreateDirectory(Home);
			// The folder goes with the run, and with it Mono's registry of the tests' own, where the
			// tests' browser is registered.
			AppDomain.CurrentDomain.DomainUnload += RemoveHome;
			AppDomain.CurrentDomain.ProcessExit += RemoveHome;
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Home, "registry"));
			Environment.SetEnvironmentVariable("HOME", Home);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
			// The forms thread touches no static field of this class, whose initialisation waits
			// for it.
			ManualResetEvent ready = new ManualResetEvent(false);
			EventHandler watch = Watch;
			Control created = null;
			Thread thread = new Thread(() =>
			{
				created = new Control();
				IntPtr handle = created.Handle;
				System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer();
				watcher.Interval = 50;
				watcher.Tick += watch;
				watcher.Start();
				ready.Set();
				Application.Run();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.WaitOne();
			marshal = created;
		}

		/// <summary>
		/// The texts of the boxes and dialogs answered during the last Run.
		/// </summary>
		public static List<string> Texts
		{
			get { return texts; }
		}

		public static void Run(Action action)
		{
			Run(action, null);
		}

		/// <summary>
		/// Runs action on the forms thread; each modal window it opens is handed to respond.
		/// </summary>
		public static void Run(Action action, Action<Form> respond)
		{
			Exception error = null;
			marshal.Invoke((MethodInvoker)delegate
			{
				texts.Clear();
				unexpected = null;
				answer = respond;
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
				answer = null;
			});
			if (error != null)
			{
				ExceptionDispatchInfo.Capture(error).Throw();
			}
			if (unexpected != null)
			{
				throw new InvalidOperationException("Unanswered window: " + unexpected);
			}
		}

		public static T Run<T>(Func<T> func, Action<Form> respond = null)
		{
			T result = default(T);
			Run(() => { result = func(); }, respond);
			return result;
		}

		/// <summary>
		/// Lets timers and queued messages run for the given time.
		/// </summary>
		public static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// The message of a message box, else the window's title.
		/// </summary>
		public static string TextOf(Form form)
		{
			FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return message != null ? (string)message.GetValue(form) : form.Text;
		}

		/// <summary>
		/// Clicks the window's button that gives result, or closes the window with it. A message
		/// box is closed with the result, since Mono gives its No button the result Cancel.
		/// </summary>
		public static void Press(Form form, DialogResult result)
		{
			Button button = FindButton(form, result);
			if (button != null && form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance) == null)
			{
				button.PerformClick();
			}
			else
			{
				form.DialogResult = result;
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			foreach (Control c in parent.Controls)
			{
				if (c.Name == name && c is T)
				{
					return (T)c;
				}
				T found = Find<T>(c, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static Button FindButton(Control parent, DialogResult result)
		{
			foreach (Control c in parent.Controls)
			{
				Button b = c as Button;
				if (b != null && b.DialogResult == result)
				{
					return b;
				}
				b = FindButton(c, result);
				if (b != null)
				{
					return b;
				}
			}
			return null;
		}

		private static void Watch(object sender, EventArgs e)
		{
			List<Form> forms = new List<Form>();
			foreach (Form f in Application.OpenForms)
			{
				forms.Add(f);
			}
			foreach (Form f in forms)
			{
				if (!f.Modal || !f.Visible || open.ContainsKey(f))
				{
					continue;
				}
				open[f] = DateTime.Now;
				texts.Add(TextOf(f));
				if (answer != null)
				{
					// Answered from the message loop, so that this timer goes on to see the
					// windows that the answer itself opens.
					Action<Form> respond = answer;
					Form form = f;
					marshal.BeginInvoke((MethodInvoker)delegate
					{
						try
						{
							respond(form);
						}
						catch (Exception error)
						{
							unexpected = error.Message;
						}
					});
				}
			}
			foreach (Form f in new List<Form>(open.Keys))
			{
				if (f.IsDisposed || !f.Visible)
				{
					open.Remove(f);
				}
				else if (DateTime.Now - open[f] > TimeSpan.FromSeconds(5))
				{
					unexpected = TextOf(f);
					open.Remove(f);
					f.DialogResult = DialogResult.Cancel;
				}
			}
		}

		private static void RemoveHome(object sender, EventArgs e)
		{
			try
			{
				Directory.Delete(Home, true);
			}
			catch (Exception)
			{
			}
		}
	}
}

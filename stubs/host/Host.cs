// Stand-in for the program that loads the rule editor: connects to a TM1 server and opens the editor on a cube.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Lanrovan.Controls;

namespace Lanrovan.Host
{
	/// <summary>
	/// The TM1 API session calls the host makes before it hands the user handle to the editor.
	/// </summary>
	public static class Tm1Session
	{
		const string TM1API = "tm1api.dll";

		[DllImport(TM1API)]
		public static extern int TM1SystemOpen();

		[DllImport(TM1API, CharSet = CharSet.Unicode)]
		public static extern void TM1SystemAdminHostSet(int hUser, [MarshalAs(UnmanagedType.LPWStr)] string adminHost);

		[DllImport(TM1API)]
		public static extern int TM1SystemServerConnect(int hPool, int hServerName, int hClient, int hPassword);

		[DllImport(TM1API)]
		public static extern void TM1SystemClose(int hUser);

		[DllImport(TM1API)]
		private static extern IntPtr TM1ValErrorStringW(int hUser, int value);

		/// <summary>
		/// Opens a session on the admin host and connects it to the server as the client; returns
		/// the user handle. A refused connection throws with the server's reason.
		/// </summary>
		public static int Connect(string adminHost, string server, string client, string password)
		{
			int hUser = TM1SystemOpen();
			TM1SystemAdminHostSet(hUser, adminHost);
			int hPool = Tm1ApiDef.TM1ValPoolCreate(hUser);
			int hServer = TM1SystemServerConnect(hPool, Tm1ApiDef.TM1ValStringW(hPool, server, 0), Tm1ApiDef.TM1ValStringW(hPool, client, 0), Tm1ApiDef.TM1ValStringW(hPool, password, 0));
			string error = null;
			if (Tm1ApiDef.TM1ValType(hUser, hServer) == Tm1ApiDef.TM1ValTypeError())
			{
				error = Marshal.PtrToStringUni(TM1ValErrorStringW(hUser, hServer));
			}
			Tm1ApiDef.TM1ValPoolDestroy(hPool);
			if (error != null)
			{
				TM1SystemClose(hUser);
				throw new InvalidOperationException(server + ": " + error);
			}
			return hUser;
		}
	}

	/// <summary>
	/// Host SERVER CUBE [RULEFILE]. Settings: TM1HOST_ADMINHOST (default localhost),
	/// TM1HOST_CLIENT and TM1HOST_PASSWORD (default the sample's admin client), TM1HOST_LICENSE
	/// (licence and build text, handed on only when set).
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Host SERVER CUBE [RULEFILE]");
				return 2;
			}
			int hUser;
			try
			{
				hUser = Tm1Session.Connect(Setting("TM1HOST_ADMINHOST", "localhost"), args[0], Setting("TM1HOST_CLIENT", "Admin"), Setting("TM1HOST_PASSWORD", "apple"));
			}
			catch (InvalidOperationException e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			TM1RuleEditor editor = new TM1RuleEditor();
			editor.SetStandAlone(true);
			// The rule text comes first, so that a backup recovered by SetInputData replaces it.
			if (args.Length > 2)
			{
				editor.SetRuleText(File.ReadAllText(args[2]));
			}
			editor.SetInputData(hUser, args[0], args[1]);
			string licence = Environment.GetEnvironmentVariable("TM1HOST_LICENSE");
			if (!String.IsNullOrEmpty(licence))
			{
				editor.SetLicenseAndBuild(licence);
			}
			editor.ShowForm();
			Tm1Session.TM1SystemClose(hUser);
			return 0;
		}

		static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return String.IsNullOrEmpty(value) ? fallback : value;
		}
	}
}

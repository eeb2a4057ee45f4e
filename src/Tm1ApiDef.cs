using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The TM1 API calls the editor makes, and the helpers built on them. Values, pools and
	/// objects are handles (ints). A string value is read back as a pointer to UTF-16 text that
	/// the API owns, so it is copied and never freed here.
	/// </summary>
	public class Tm1ApiDef
	{
		const string TM1API = "tm1api.dll";

		private static Tm1ApiFuncs funcs = new Tm1ApiFuncs();

		/// <summary>
		/// The user handle of the last server looked up by name; the subset editor, which is
		/// given only the server's name, reads the elements through it.
		/// </summary>
		private static int subsetUser;

		#region values

		[DllImport(TM1API)]
		public static extern int TM1ValPoolCreate(int hUser);

		[DllImport(TM1API)]
		public static extern void TM1ValPoolDestroy(int hPool);

		[DllImport(TM1API)]
		public static extern int TM1ValPoolGet(int hPool, int index);

		[DllImport(TM1API)]
		public static extern int TM1ValType(int hUser, int value);

		[DllImport(TM1API)]
		public static extern int TM1ValTypeError();

		[DllImport(TM1API)]
		public static extern int TM1ValTypeIndex();

		[DllImport(TM1API)]
		public static extern int TM1ValTypeObject();

		[DllImport(TM1API)]
		public static extern int TM1ValTypeString();

		[DllImport(TM1API)]
		public static extern int TM1ValIndex(int hPool, int index);

		[DllImport(TM1API)]
		public static extern int TM1ValIndexGet(int hUser, int value);

		[DllImport(TM1API)]
		public static extern int TM1ValBoolGet(int hUser, int value);

		[DllImport(TM1API, CharSet = CharSet.Unicode)]
		public static extern int TM1ValStringW(int hPool, [MarshalAs(UnmanagedType.LPWStr)] string text, int maxSize);

		[DllImport(TM1API, EntryPoint = "TM1ValStringGetW")]
		private static extern IntPtr TM1ValStringGetPtr(int hUser, int value);

		public static string TM1ValStringGetW(int hUser, int value)
		{
			IntPtr p = TM1ValStringGetPtr(hUser, value);
			if (p == IntPtr.Zero)
			{
				return null;
			}
			return Marshal.PtrToStringUni(p);
		}

		/// <summary>
		/// Writes the string value over the start of buffer, which the caller fills with spaces;
		/// a longer string is cut to the buffer's length.
		/// </summary>
		public static void TM1ValStringGet_CSHW(int hUser, int value, ref string buffer)
		{
			string s = TM1ValStringGetW(hUser, value);
			if (s == null)
			{
				return;
			}
			if (s.Length > buffer.Length)
			{
				s = s.Substring(0, buffer.Length);
			}
			buffer = s + buffer.Substring(s.Length);
		}

		public static bool TM1ValTypeIsString(int hUser, int value)
		{
			return TM1ValType(hUser, value) == TM1ValTypeString();
		}

		#endregion

		#region objects

		[DllImport(TM1API)]
		public static extern int TM1ObjectListCountGet(int hPool, int hObject, int property);

		[DllImport(TM1API)]
		public static extern int TM1ObjectListHandleByIndexGet(int hPool, int hObject, int property, int hIndex);

		[DllImport(TM1API)]
		public static extern int TM1ObjectListHandleByNameGet(int hPool, int hObject, int property, int hName);

		[DllImport(TM1API)]
		public static extern int TM1ObjectPropertyGet(int hPool, int hObject, int property);

		[DllImport(TM1API)]
		public static extern int TM1ObjectName();

		[DllImport(TM1API)]
		public static extern int TM1ObjectAttributes();

		[DllImport(TM1API)]
		public static extern int TM1AttributeType();

		[DllImport(TM1API)]
		public static extern int TM1TypeAttributeAlias();

		[DllImport(TM1API)]
		public static extern int TM1TypeAttributeNumeric();

		[DllImport(TM1API)]
		public static extern int TM1TypeAttributeString();

		[DllImport(TM1API)]
		public static extern int TM1ServerCubes();

		[DllImport(TM1API)]
		public static extern int TM1ServerDimensions();

		[DllImport(TM1API)]
		public static extern int TM1CubeDimensions();

		[DllImport(TM1API)]
		public static extern int TM1DimensionElements();

		[DllImport(TM1API)]
		public static extern int TM1ErrorObjectSecurityNoAdminRights();

		[DllImport(TM1API)]
		public static extern int TM1ErrorObjectSecurityNoReadRights();

		[DllImport(TM1API, CharSet = CharSet.Unicode, EntryPoint = "TM1SystemServerHandleW")]
		private static extern int TM1SystemServerHandle(int hUser, [MarshalAs(UnmanagedType.LPWStr)] string serverName);

		public static int TM1SystemServerHandleW(int hUser, string serverName)
		{
			subsetUser = hUser;
			return TM1SystemServerHandle(hUser, serverName);
		}

		#endregion

		#region rules

		[DllImport(TM1API)]
		public static extern int TM1TypeRuleCalculation();

		[DllImport(TM1API)]
		public static extern int TM1RuleCreateEmpty(int hPool, int hCube, int ruleType);

		[DllImport(TM1API)]
		public static extern int TM1RuleLineInsert(int hPool, int hRule, int hIndex, int hLine);

		[DllImport(TM1API)]
		public static extern int TM1RuleCheck(int hPool, int hRule);

		[DllImport(TM1API)]
		public static extern int TM1RuleAttach(int hPool, int hRule);

		[DllImport(TM1API)]
		public static extern int TM1RuleErrorLine();

		[DllImport(TM1API)]
		public static extern int TM1RuleErrorString();

		#endregion

		#region host notifications

		[DllImport(TM1API, CharSet = CharSet.Unicode)]
		public static extern void UpdateOrionRuleChanged([MarshalAs(UnmanagedType.LPWStr)] string cubeName, [MarshalAs(UnmanagedType.LPWStr)] string serverName);

		[DllImport(TM1API, CharSet = CharSet.Unicode)]
		public static extern void UpdateExcelRuleChanged([MarshalAs(UnmanagedType.LPWStr)] string cubeName, [MarshalAs(UnmanagedType.LPWStr)] string serverName);

		#endregion

		#region helpers

		public static void Logger(String st, Int32 level)
		{
			funcs.Logger(st, level);
		}

		public static StringCollection GetCubeNames(Int32 hServer, Int32 hUser)
		{
			return funcs.GetCubeNames(hServer, hUser);
		}

		public static StringCollection GetDims(String cubeName, Int32 hUser, Int32 hServer)
		{
			return funcs.GetDims(cubeName, hUser, hServer);
		}

		public static StringCollection GetDims(Int32 hUser, Int32 hServer)
		{
			return funcs.GetDims(hUser, hServer);
		}

		/// <summary>
		/// Names of the dimension's attributes of the kind asked; ATTRIBUTE_ALL lists every kind.
		/// An unknown dimension gives an empty collection.
		/// </summary>
		public static StringCollection GetAttributes(int hUser, int hServer, string dimName, attributeType kind)
		{
			StringCollection names = new StringCollection();
			if (hUser <= 0 || hServer <= 0 || dimName == null || dimName.Length == 0)
			{
				return names;
			}
			int hPool = TM1ValPoolCreate(hUser);
			if (hPool <= 0)
			{
				return names;
			}
			int hDim = TM1ObjectListHandleByNameGet(hPool, hServer, TM1ServerDimensions(), TM1ValStringW(hPool, dimName, 0));
			if (TM1ValType(hUser, hDim) == TM1ValTypeObject())
			{
				int count = TM1ValIndexGet(hUser, TM1ObjectListCountGet(hPool, hDim, TM1ObjectAttributes()));
				for (int i = 1; i <= count; i++)
				{
					int hAttr = TM1ObjectListHandleByIndexGet(hPool, hDim, TM1ObjectAttributes(), TM1ValIndex(hPool, i));
					int type = TM1ValIndexGet(hUser, TM1ObjectPropertyGet(hPool, hAttr, TM1AttributeType()));
					if (kind == attributeType.ATTRIBUTE_ALL
						|| (kind == attributeType.ATTRIBUTE_ALIAS && type == TM1TypeAttributeAlias())
						|| (kind == attributeType.ATTRIBUTE_NUMERIC && type == TM1TypeAttributeNumeric())
						|| (kind == attributeType.ATTRIBUTE_STRING && type == TM1TypeAttributeString()))
					{
						names.Add(TM1ValStringGetW(hUser, TM1ObjectPropertyGet(hPool, hAttr, TM1ObjectName())));
					}
				}
			}
			TM1ValPoolDestroy(hPool);
			return names;
		}

		/// <summary>
		/// The subset editor: lists the dimension's elements and returns the one chosen, in single
		/// quotes, or bare when bare is true; "" when cancelled.
		/// </summary>
		public static string OpenSubsetEditor(string serverName, string dimName, bool bare)
		{
			return SubsetEditor.Choose(subsetUser, serverName, dimName, bare);
		}

		#endregion
	}
}

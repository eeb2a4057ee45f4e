using System;
using System.Collections;
using System.Collections.Specialized;

namespace Lanrovan.Controls
{
	/// <summary>
	/// The rule functions read from the rules guide, looked up by name without regard to case.
	/// </summary>
	public class RuleDataLoader
	{
		private ArrayList functions;

		public RuleDataLoader()
		{
			this.functions = new TM1HelpRuleTransform().GetRules();
		}

		/// <summary>
		/// The named function, or an empty one (never null) for a name the guide does not hold.
		/// </summary>
		public TM1Function GetFunctionData(string name)
		{
			foreach (TM1Function f in this.functions)
			{
				if (String.Compare(f.Name, name, true) == 0)
				{
					return f;
				}
			}
			return new TM1Function("", "", "", "", "", "", "", "", new ArrayList());
		}

		public bool InList(string name)
		{
			return this.GetFunctionData(name).Name != "";
		}

		/// <summary>
		/// Names of the functions that start with prefix, ignoring case.
		/// </summary>
		public StringCollection MatchList(string prefix)
		{
			StringCollection names = new StringCollection();
			foreach (TM1Function f in this.functions)
			{
				if (f.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
				{
					names.Add(f.Name);
				}
			}
			return names;
		}
	}
}

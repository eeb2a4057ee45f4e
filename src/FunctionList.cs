/*
 * Defines plain data holders for entries read from a rules guide: a cube name with a private flag,
 * one function argument with its help texts, and one function with its help texts and a list of
 * arguments. Each type has a copy constructor that copies field by field. TM1Function's
 * constructors copy the argument list into a new ArrayList, so the caller may clear or reuse its
 * own list afterwards.
 */
using System;
using System.Collections;


namespace Lanrovan.Controls
{
    #region struct

    public struct TM1Cube
    {
        public String Name;
        public bool IsPrivate;
        public TM1Cube(String _name, bool _isPrivate)
        {
            Name = _name;
            IsPrivate = _isPrivate;
        }
        public TM1Cube(TM1Cube tc)
        {
            Name = tc.Name;
            IsPrivate = tc.IsPrivate;
        }
    }

    public class TM1FunctionArgument
    {
        public String Name;
        public String PopHelp;
        public String HelpId;
        public String Type;
        public String TM1Type;
        public String Help;
        public String LookupRule;

        public TM1FunctionArgument(String _name, String _popHelp, String _helpId, String _type, String _tm1Type, String _help, String _lookupRule)
        {
            Name = _name;
            PopHelp = _popHelp;
            HelpId = _helpId;
            Type = _type;
            Help = _help;
            TM1Type = _tm1Type;
            LookupRule = _lookupRule;
        }
        public TM1FunctionArgument(TM1FunctionArgument arg)
        {
            this.Name = arg.Name;
            this.PopHelp = arg.PopHelp;
            this.HelpId = arg.HelpId;
            this.Type = arg.Type;
            this.TM1Type = arg.TM1Type;
            this.Help = arg.Help;
            this.LookupRule = arg.LookupRule;
        }
    }

    public class TM1Function
    {
		public string Name;
		public string PopHelp;
		public string Params;
		public string HelpId;
		public string Type;
		public string Help;
		public string Syntax;
		public string Example;
        /// <summary>
        /// Holds TM1FunctionArgument objects; the list is untyped, so readers must cast its items.
        /// </summary>
        public ArrayList Args;

		public TM1Function(string _name, string _popHelp, string _params, string _helpId, string _type, string _help, string _syntax, string _example, ArrayList args)
        {
            this.Name = _name;
            this.PopHelp = _popHelp;
            this.Params = _params;
            this.HelpId = _helpId;
            this.Type = _type;
            this.Help = _help;
            this.Syntax = _syntax;
            this.Example = _example;
            // Copies the list's references into a new ArrayList. GetRules clears its argument list
            // after each function, which would empty this one if the two were shared. The
            // TM1FunctionArgument objects themselves are shared, not cloned.
            this.Args = new ArrayList(args);
        }

        public TM1Function(TM1Function f)
        {
            this.Name = f.Name;
            this.PopHelp = f.PopHelp;
            this.Params = f.Params;
            this.HelpId = f.HelpId;
            this.Type = f.Type;
            this.Help = f.Help;
            this.Syntax = f.Syntax;
            this.Example = f.Example;
            // Same shallow copy as above: the argument objects are shared with f.
            this.Args = new ArrayList(f.Args);
        }
    }
#endregion
}

/*
 * Shows a modal form that collects argument values for one TM1 function and assembles them into a
 * call string. The caller constructs it with session handles and then calls SetTM1Function, which
 * resets argList and builds one labelled input row per argument. Each input's Tag and its "arg_N"
 * name carry that argument's index. Text changes write into argList, a dimension change refreshes
 * the attribute choices two rows below, and the "..." button fills an element argument from the
 * subset editor. OK turns argList into ReturnString, Cancel empties it, and F1 or the link opens
 * help pages under helpPath.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lanrovan.Controls
{
	/// <summary>
	/// Dialog to set arguments into a selected TM1 function
	/// </summary>
	public class FunctionArguments : System.Windows.Forms.Form
	{
		#region FunctionArgs variables
		private System.Windows.Forms.LinkLabel helpLink;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Set only by btnOk_Click and btnCancel_Click and read through ReturnString.
		/// </summary>
		private string _returnString = "";
		private string serverName = "";
		private string helpPath = "";
		private int _hServer;
		private int _hUser;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Its argument definitions drive the row layout, the quoting in btnOk_Click and the help
		/// shown in argSelected.
		/// </summary>
		private TM1Function curFunction;
		private System.Windows.Forms.GroupBox groupBoxArgs;
		private System.Windows.Forms.TextBox tbHelp;

		/// <summary>
		/// Holds one string per argument, indexed the same as curFunction.Args; the input controls'
		/// Tag values index into it.
		/// </summary>
		private ArrayList argList;
		private System.Windows.Forms.ImageList imageBtns;

		#endregion
		/// <summary>
		/// Retrieve the list of arguments from the dialog box
		/// </summary>
		/// <returns>List of arguments values</returns>
		public ArrayList GetArgList()
		{
			// Returns the dialog's own list, so later edits in the form show up in it; it is null
			// until SetTM1Function runs.
			return argList;
		}

		/// <summary>
		/// Function to return the string formed from the selected function and its arguments
		/// </summary>
		public string ReturnString
		{
			// Stays empty until OK or Cancel is pressed.
			get { return _returnString; }
		}

		/// <summary>
		/// Function to set the TM1 Function prototype to use in the display
		/// </summary>
		/// <param name="tval">Tm1 Function description</param>
		public void SetTM1Function(TM1Function tval)
		{
			// Must run before the form is shown, because every handler reads curFunction and
			// argList. argList starts empty and InitializeArgDisplay adds one entry per argument.
			curFunction = new TM1Function(tval);
			argList = new ArrayList();
			// These checks cover a form whose constructor returned early without creating its
			// controls.
			if (groupBoxArgs != null)
			{
				groupBoxArgs.Text = curFunction.Name;
			}
			if (tbHelp != null)
			{
				tbHelp.Text = curFunction.Help;
			}
			this.InitializeArgDisplay();
		}
		/// <summary>
		/// Start a function argument selection dialog box
		/// </summary>
		/// <param name="hUser">Handle to TM1 user session</param>
		/// <param name="hServer">Handle to TM1 server session</param>
		/// <param name="_serverName">Name of the TM1 server</param>
		/// <param name="_helpPath">Path to the help file to use with the f1 help button </param>
		public FunctionArguments(int hUser, int hServer, string _serverName, string _helpPath)
		{
			// If either handle is zero or negative, the constructor returns before
			// InitializeComponent, so all designer controls stay null.
			if( (hUser <= 0) || (hServer <= 0) )
				return;

			this._hServer = hServer;
			this._hUser = hUser;
			this.serverName = _serverName;
			this.helpPath = _helpPath;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			// Enter triggers btnOk and Escape triggers btnCancel.
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;

			// Clears the icon that InitializeComponent loaded from resources.
			this.Icon = null;
		}
		/// <summary>
		/// Builds one row per argument at 25-pixel steps from top 18, with the label at left 8 and
		/// the input at 135. Argument 0 sits at top 18 and argument 3 at top 93. The kind of input
		/// depends on the argument's Type string.
		/// </summary>
		private void InitializeArgDisplay()
		{
			TM1FunctionArgument curArg;

			TextBox tb;
			Button btn;
			ComboBox cb;
			StringCollection strList;
			Label l_label;
			int topVal = 18;
			int labelLeft = 8;
			int inputLeft = 135;
			int btnLeft = 375;

			int btnWidth = 35;
			int txtWidth = 275;
			int labelWidth = 120;
			int txtLiteWidth = 225;

			for(int iArg = 0; iArg < curFunction.Args.Count; iArg++)
			{
				curArg = (TM1FunctionArgument)curFunction.Args[iArg];
				// The empty slot is added first, so argList.Count - 1 equals iArg for the Tag
				// below. The third argument gets Tag 2 and the name "arg_2", and argSelected and
				// ssEdit_Click rely on that match.
				argList.Add("");

				l_label = new System.Windows.Forms.Label();
				l_label.Top = topVal;
				l_label.Left = labelLeft;
				l_label.Width = labelWidth;


				switch(curArg.Type)
				{

					// This is an editable combo offering "1" and "0"; boolean values are not
					// quoted by btnOk_Click.
					case "boolean":
						cb = new ComboBox();
						cb.Name = "arg_" + iArg.ToString();
						cb.Enter += new System.EventHandler(this.argSelected);
						cb.TextChanged += new System.EventHandler(this.cb_TextChanged);

						cb.Top = topVal;
						cb.Tag = (argList.Count -1);
						cb.Width = txtWidth;
						cb.Left = inputLeft;
						cb.Items.Add("1");
						cb.Items.Add("0");
						l_label.Text = curArg.Name;


						this.groupBoxArgs.Controls.Add(cb);
						break;
					case "number":
						tb = new TextBox();
						tb.Name = "arg_" + iArg.ToString();
						tb.Width = txtWidth;
						tb.Top = topVal;
						tb.Tag = (argList.Count -1);
						tb.Enter += new System.EventHandler(this.argSelected);
						tb.TextChanged += new System.EventHandler(this.cb_TextChanged);
						tb.Left = inputLeft;
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(tb);
						break;
					case "text":
						tb = new TextBox();
						tb.Width = txtWidth;
						tb.Name = "arg_" + iArg.ToString();
						tb.Enter += new System.EventHandler(this.argSelected);
						tb.TextChanged += new System.EventHandler(this.cb_TextChanged);

						tb.Top = topVal;
						tb.Tag = (argList.Count -1);
						tb.Left = inputLeft;
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(tb);
						break;
					case "string":
						tb = new TextBox();
						tb.Width = txtWidth;
						tb.Name = "arg_" + iArg.ToString();
						tb.Enter += new System.EventHandler(this.argSelected);
						tb.TextChanged += new System.EventHandler(this.cb_TextChanged);

						tb.Top = topVal;
						tb.Tag = (argList.Count -1);
						tb.Left = inputLeft;
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(tb);
						break;
					case "cube":
						cb = new ComboBox();
						cb.Name = "arg_" + iArg.ToString();
						cb.Enter += new System.EventHandler(this.argSelected);
						cb.DropDown += new System.EventHandler(this.cb_DropDown);
						cb.TextChanged += new System.EventHandler(cb_TextChanged);

						cb.Top = topVal;
						cb.Tag = (argList.Count -1);
						cb.Width = txtWidth;
						cb.Left = inputLeft;

						// The cube list is read from the server once, when the row is built.
						strList = Tm1ApiDef.GetCubeNames(_hServer, _hUser);
						foreach(string listItem in strList)
						{
							cb.Items.Add(listItem);
						}
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(cb);
						break;
					case "dimension":
						cb = new ComboBox();
						cb.Name = "arg_" + iArg.ToString();
						cb.Enter += new System.EventHandler(this.argSelected);
						cb.DropDown += new System.EventHandler(this.cb_DropDown);
						cb.TextChanged += new System.EventHandler(cb_TextChanged);
						cb.Tag = (argList.Count -1);
						cb.Top = topVal;
						cb.Width = txtWidth;
						cb.Left = inputLeft;
						strList = Tm1ApiDef.GetDims(_hUser, _hServer);
						foreach(string listItem in strList)
						{
							cb.Items.Add(listItem);
						}
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(cb);
						break;
					// Element rows shorten the text box to 225 so it ends at 360, which leaves
					// room for the 35-wide button at 375. The button shares the row's Tag, which
					// ssEdit_Click uses to find the dimension argument.
					case "element":
					{
						tb = new TextBox();
						tb.Width = txtLiteWidth;
						btn = new Button();
						btn.ImageList = imageBtns;
						btn.ImageIndex=0;
						btn.Text = "...";
						btn.Top = topVal;
						btn.Left = btnLeft;
						btn.Width = btnWidth;
						btn.Name = "btnSSedit_"+iArg.ToString();
						btn.Tag = (argList.Count -1);
						btn.Click += new EventHandler(ssEdit_Click);

						tb.Name = "arg_" + iArg.ToString();
						tb.Enter += new System.EventHandler(this.argSelected);
						tb.TextChanged += new System.EventHandler(this.cb_TextChanged);

						tb.Top = topVal;
						tb.Tag = (argList.Count -1);
						tb.Left = inputLeft;
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(tb);
						this.groupBoxArgs.Controls.Add(btn);
					}
						break;
					// The list starts empty; cb_TextChanged fills it when the dimension two rows
					// above changes.
					case "attribute":
						cb = new ComboBox();
						cb.Name = "arg_" + iArg.ToString();
						cb.Enter += new System.EventHandler(this.argSelected);
						cb.DropDown += new System.EventHandler(this.cb_DropDown);
						cb.TextChanged += new System.EventHandler(cb_TextChanged);

						cb.Top = topVal;
						cb.Tag = (argList.Count -1);
						cb.Width = txtWidth;
						cb.Left = inputLeft;
						l_label.Text = curArg.Name;

						
						this.groupBoxArgs.Controls.Add(cb);
						break;
					// Unrecognised types get a plain text box, and btnOk_Click decides their
					// quoting by type alone.
					default:
						tb = new TextBox();
						tb.Width = txtWidth;
						tb.Name = "arg_" + iArg.ToString();
						tb.Enter += new System.EventHandler(this.argSelected);
						tb.TextChanged += new System.EventHandler(this.cb_TextChanged);
						tb.Tag = (argList.Count -1);

						tb.Top = topVal;
						tb.Left = inputLeft;
						l_label.Text = curArg.Name;
						this.groupBoxArgs.Controls.Add(tb);
						break;
				}

				topVal += 25;
				this.groupBoxArgs.Controls.Add(l_label);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the imageBtns list created in InitializeComponent.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fills an element argument from the subset editor. The dimension comes from the argument
		/// just before it when that one has type "dimension" and holds a value; otherwise it comes
		/// from argument 0, but only for argument index 2. With index 0 or no usable dimension,
		/// ssName stays empty and nothing changes.
		/// </summary>
		private void ssEdit_Click(object sender, EventArgs e)
		{
			Control cb = (sender as Control);
			int argPos = (int)cb.Tag;
			string dimName="";
			string ssName="";
			if (argPos > 0)
			{
				if(((TM1FunctionArgument)curFunction.Args[argPos-1]).Type == "dimension")
				{
					if( (argList.Count > argPos) && (((string)argList[argPos-1]) != "") )
					{
						dimName = (string)argList[argPos-1];
						ssName = Tm1ApiDef.OpenSubsetEditor(serverName, dimName, true);
					}
				}
				else if (argPos == 2)
				{
					if( ((TM1FunctionArgument)curFunction.Args[0]).Type == "dimension" && (argList.Count > argPos) && (((string)argList[0]) != "") )
					{
						dimName = (string)argList[0];
						ssName = Tm1ApiDef.OpenSubsetEditor(serverName, dimName, true);
					}
				}
			}
			if(ssName != "")
			{
				// Setting the text box's Text below also raises cb_TextChanged, which writes the
				// same value into argList again.
				argList[argPos] = ssName;
				foreach(Control curCt in this.groupBoxArgs.Controls)
				{
					if(curCt.Name == "arg_" + argPos.ToString())
					{
						curCt.Text = ssName;
					}
				}
			}
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Lanrovan.Controls.FunctionArguments));
            this.groupBoxArgs = new System.Windows.Forms.GroupBox();
            this.helpLink = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbHelp = new System.Windows.Forms.TextBox();
            this.imageBtns = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // groupBoxArgs
            // 
            this.groupBoxArgs.AccessibleDescription = ((string)(resources.GetObject("groupBoxArgs.AccessibleDescription")));
            this.groupBoxArgs.AccessibleName = ((string)(resources.GetObject("groupBoxArgs.AccessibleName")));
            this.groupBoxArgs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxArgs.Anchor")));
            this.groupBoxArgs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxArgs.BackgroundImage")));
            this.groupBoxArgs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxArgs.Dock")));
            this.groupBoxArgs.Enabled = ((bool)(resources.GetObject("groupBoxArgs.Enabled")));
            this.groupBoxArgs.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxArgs.Font")));
            this.groupBoxArgs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxArgs.ImeMode")));
            this.groupBoxArgs.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxArgs.Location")));
            this.groupBoxArgs.Name = "groupBoxArgs";
            this.groupBoxArgs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxArgs.RightToLeft")));
            this.groupBoxArgs.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxArgs.Size")));
            this.groupBoxArgs.TabIndex = ((int)(resources.GetObject("groupBoxArgs.TabIndex")));
            this.groupBoxArgs.TabStop = false;
            this.groupBoxArgs.Text = resources.GetString("groupBoxArgs.Text");
            this.groupBoxArgs.Visible = ((bool)(resources.GetObject("groupBoxArgs.Visible")));
            // 
            // helpLink
            // 
            this.helpLink.AccessibleDescription = ((string)(resources.GetObject("helpLink.AccessibleDescription")));
            this.helpLink.AccessibleName = ((string)(resources.GetObject("helpLink.AccessibleName")));
            this.helpLink.ActiveLinkColor = System.Drawing.Color.Blue;
            this.helpLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("helpLink.Anchor")));
            this.helpLink.AutoSize = ((bool)(resources.GetObject("helpLink.AutoSize")));
            this.helpLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("helpLink.Dock")));
            this.helpLink.Enabled = ((bool)(resources.GetObject("helpLink.Enabled")));
            this.helpLink.Font = ((System.Drawing.Font)(resources.GetObject("helpLink.Font")));
            this.helpLink.Image = ((System.Drawing.Image)(resources.GetObject("helpLink.Image")));
            this.helpLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpLink.ImageAlign")));
            this.helpLink.ImageIndex = ((int)(resources.GetObject("helpLink.ImageIndex")));
            this.helpLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("helpLink.ImeMode")));
            this.helpLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("helpLink.LinkArea")));
            this.helpLink.Location = ((System.Drawing.Point)(resources.GetObject("helpLink.Location")));
            this.helpLink.Name = "helpLink";
            this.helpLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("helpLink.RightToLeft")));
            this.helpLink.Size = ((System.Drawing.Size)(resources.GetObject("helpLink.Size")));
            this.helpLink.TabIndex = ((int)(resources.GetObject("helpLink.TabIndex")));
            this.helpLink.TabStop = true;
            this.helpLink.Text = resources.GetString("helpLink.Text");
            this.helpLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpLink.TextAlign")));
            this.helpLink.Visible = ((bool)(resources.GetObject("helpLink.Visible")));
            this.helpLink.VisitedLinkColor = System.Drawing.Color.Blue;
            this.helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.helpLink_LinkClicked);
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = ((string)(resources.GetObject("groupBox2.AccessibleDescription")));
            this.groupBox2.AccessibleName = ((string)(resources.GetObject("groupBox2.AccessibleName")));
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox2.Anchor")));
            this.groupBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox2.BackgroundImage")));
            this.groupBox2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox2.Dock")));
            this.groupBox2.Enabled = ((bool)(resources.GetObject("groupBox2.Enabled")));
            this.groupBox2.Font = ((System.Drawing.Font)(resources.GetObject("groupBox2.Font")));
            this.groupBox2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox2.ImeMode")));
            this.groupBox2.Location = ((System.Drawing.Point)(resources.GetObject("groupBox2.Location")));
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox2.RightToLeft")));
            this.groupBox2.Size = ((System.Drawing.Size)(resources.GetObject("groupBox2.Size")));
            this.groupBox2.TabIndex = ((int)(resources.GetObject("groupBox2.TabIndex")));
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = resources.GetString("groupBox2.Text");
            this.groupBox2.Visible = ((bool)(resources.GetObject("groupBox2.Visible")));
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = ((string)(resources.GetObject("btnOk.AccessibleDescription")));
            this.btnOk.AccessibleName = ((string)(resources.GetObject("btnOk.AccessibleName")));
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOk.Anchor")));
            this.btnOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOk.BackgroundImage")));
            this.btnOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOk.Dock")));
            this.btnOk.Enabled = ((bool)(resources.GetObject("btnOk.Enabled")));
            this.btnOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOk.FlatStyle")));
            this.btnOk.Font = ((System.Drawing.Font)(resources.GetObject("btnOk.Font")));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.ImageAlign")));
            this.btnOk.ImageIndex = ((int)(resources.GetObject("btnOk.ImageIndex")));
            this.btnOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOk.ImeMode")));
            this.btnOk.Location = ((System.Drawing.Point)(resources.GetObject("btnOk.Location")));
            this.btnOk.Name = "btnOk";
            this.btnOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOk.RightToLeft")));
            this.btnOk.Size = ((System.Drawing.Size)(resources.GetObject("btnOk.Size")));
            this.btnOk.TabIndex = ((int)(resources.GetObject("btnOk.TabIndex")));
            this.btnOk.Text = resources.GetString("btnOk.Text");
            this.btnOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOk.TextAlign")));
            this.btnOk.Visible = ((bool)(resources.GetObject("btnOk.Visible")));
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = ((string)(resources.GetObject("btnCancel.AccessibleDescription")));
            this.btnCancel.AccessibleName = ((string)(resources.GetObject("btnCancel.AccessibleName")));
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
            this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
            this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
            this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
            this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
            this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
            this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
            this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
            this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbHelp
            // 
            this.tbHelp.AccessibleDescription = ((string)(resources.GetObject("tbHelp.AccessibleDescription")));
            this.tbHelp.AccessibleName = ((string)(resources.GetObject("tbHelp.AccessibleName")));
            this.tbHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tbHelp.Anchor")));
            this.tbHelp.AutoSize = ((bool)(resources.GetObject("tbHelp.AutoSize")));
            this.tbHelp.BackColor = System.Drawing.SystemColors.Control;
            this.tbHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tbHelp.BackgroundImage")));
            this.tbHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tbHelp.Dock")));
            this.tbHelp.Enabled = ((bool)(resources.GetObject("tbHelp.Enabled")));
            this.tbHelp.Font = ((System.Drawing.Font)(resources.GetObject("tbHelp.Font")));
            this.tbHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tbHelp.ImeMode")));
            this.tbHelp.Location = ((System.Drawing.Point)(resources.GetObject("tbHelp.Location")));
            this.tbHelp.MaxLength = ((int)(resources.GetObject("tbHelp.MaxLength")));
            this.tbHelp.Multiline = ((bool)(resources.GetObject("tbHelp.Multiline")));
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.PasswordChar = ((char)(resources.GetObject("tbHelp.PasswordChar")));
            this.tbHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tbHelp.RightToLeft")));
            this.tbHelp.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("tbHelp.ScrollBars")));
            this.tbHelp.Size = ((System.Drawing.Size)(resources.GetObject("tbHelp.Size")));
            this.tbHelp.TabIndex = ((int)(resources.GetObject("tbHelp.TabIndex")));
            this.tbHelp.Text = resources.GetString("tbHelp.Text");
            this.tbHelp.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("tbHelp.TextAlign")));
            this.tbHelp.Visible = ((bool)(resources.GetObject("tbHelp.Visible")));
            this.tbHelp.WordWrap = ((bool)(resources.GetObject("tbHelp.WordWrap")));
            this.tbHelp.TextChanged += new System.EventHandler(this.tbHelp_TextChanged);
            // 
            // imageBtns
            // 
            this.imageBtns.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageBtns.ImageSize")));
            this.imageBtns.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageBtns.ImageStream")));
            this.imageBtns.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FunctionArguments
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.tbHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.helpLink);
            this.Controls.Add(this.groupBoxArgs);
            this.Controls.Add(this.groupBox2);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FunctionArguments";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds Name(arg, arg, ...) with ", " between arguments; with no arguments, ReturnString
		/// is just the name with no parentheses. Arguments of type dimension "Region" and number
		/// "3" give NAME('Region', 3).
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string argDelimiter;
			string _argValue;
			string _argType;
			_returnString = curFunction.Name;
			string _ttype="";

			if(curFunction.Args.Count > 0)
			{
				_returnString += "(";
				for(int iList = 0; iList < curFunction.Args.Count; iList++)
				{
					argDelimiter = "";
					_argType = ((TM1FunctionArgument)curFunction.Args[iList]).Type;
					if(( _argType== "string") || (_argType == "element") ||
						(_argType == "text") || (_argType == "dimension") ||
						(_argType == "attribute") || (_argType == "cube"))
					{
						argDelimiter = "'";
					}

					// A value starting with "!" after trimming is written without quotes even for
					// text types, so "!Region" stays !Region. The untrimmed value is what gets
					// written.
					if(((string)argList[iList]).Trim().StartsWith("!") == true)
					{
						argDelimiter = "";
					}

					this._returnString += argDelimiter + argList[iList] + argDelimiter;
					if(iList < (curFunction.Args.Count -1))
						_returnString+= ", ";
				}
				// See if last value is blank and its an optional argument
				_argValue = (string)argList[argList.Count-1];
				_argValue = _argValue.Trim();
				_ttype =((TM1FunctionArgument)curFunction.Args[argList.Count-1]).TM1Type;

				// Only a trailing optional-boolean that is blank is dropped. For F with "5" and a
				// blank flag, the string is "F(5, ", the cut at the last comma gives "F(5", and
				// the closing parenthesis makes "F(5)". Earlier blank arguments are kept, and text
				// ones appear as ''.
				if((_argValue.Length == 0) &&
					(String.Compare(_ttype, "optional-boolean", true) == 0))
				{
					// A lone flag has no comma before it; then the cut keeps "NAME(".
					this._returnString = this._returnString.Substring(0, Math.Max(this._returnString.LastIndexOf(","), curFunction.Name.Length + 1));
				}

				_returnString+=")";
			}
			// Setting DialogResult closes the modal form.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Reads the index from the text after the first underscore in the control's name, so
		/// "arg_4" gives 4, and shows that argument's help text.
		/// </summary>
		private void argSelected(object sender, System.EventArgs e)
		{
			Control cb = (sender as Control);
			string name = cb.Name;
			int pos = int.Parse(name.Substring(name.IndexOf('_')+1));
			this.tbHelp.Text = ((TM1FunctionArgument)this.curFunction.Args[pos]).Help;
			
		}

		private void tbHelp_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs on every edit, so argList matches what the inputs show. When the edited argument is
		/// a dimension and the one two places later is an attribute, that attribute's combo is
		/// refilled from the server for the typed dimension, once per keystroke.
		/// </summary>
		private void cb_TextChanged(object sender, System.EventArgs e)
		{
			Control cb = (sender as Control);
			this.argList[(int)cb.Tag] = cb.Text;
			int dimArg = (int)cb.Tag;
			int attrArg = dimArg + 2;
			if((((TM1FunctionArgument)this.curFunction.Args[dimArg]).Type == "dimension") &&
				(this.curFunction.Args.Count > attrArg) &&
				(((TM1FunctionArgument)this.curFunction.Args[attrArg]).Type == "attribute"))
			{
				string selectedDim = cb.Text;
				attributeType attrType;

				// TM1Type "attribute_S" and "attribute_N" narrow the list to string or numeric
				// attributes; any other value lists all attributes.
				switch(((TM1FunctionArgument)this.curFunction.Args[attrArg]).TM1Type)
				{
					case "attribute_S":
						attrType = attributeType.ATTRIBUTE_STRING;
						break;
					case "attribute_N":
						attrType = attributeType.ATTRIBUTE_NUMERIC;
						break;
					default:
						attrType = attributeType.ATTRIBUTE_ALL;
						break;
				}

				foreach(Control curCt in this.groupBoxArgs.Controls)
				{
					if(curCt.Name == "arg_" + attrArg.ToString())
					{
						(curCt as ComboBox).Items.Clear();
						StringCollection arrList = Tm1ApiDef.GetAttributes(this._hUser, this._hServer, selectedDim, attrType);
						foreach(string listItem in arrList)
						{
							(curCt as ComboBox).Items.Add(listItem);
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Widens the drop-down list to fit its longest item. Each item is measured in the combo's
		/// font, plus 30 pixels, plus the scroll bar width when there are more items than
		/// MaxDropDownItems. The list never narrows below the current DropDownWidth and is capped
		/// at the primary screen's width.
		/// </summary>
		private void cb_DropDown(object sender, System.EventArgs e)
		{
			// find longest string
			// find largest length of the strings
			// use the longest length to set the width of the drop-down box
			int maxWidth = ((ComboBox)sender).DropDownWidth;
			Graphics g = ((ComboBox)sender).CreateGraphics();
			Font f = ((ComboBox)sender).Font;
			int vertScrollBarWidth = (((ComboBox)sender).Items.Count > ((ComboBox)sender).MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;

			int newWidth;
			foreach( string s in ((ComboBox)sender).Items )
			{
				newWidth = (int)g.MeasureString(s,f).Width + vertScrollBarWidth+30;	// 30 = Borders and margins
				if(maxWidth < newWidth)
				{
					maxWidth = newWidth;
				}
			}
			g.Dispose();
			if(maxWidth > Screen.PrimaryScreen.Bounds.Width)
			{
				maxWidth = Screen.PrimaryScreen.Bounds.Width;
			}
			
			((ComboBox)sender).DropDownWidth = maxWidth;
		}
		/// <summary>
		/// Shows a message and clears the text when it is non-empty and not all digits.
		/// </summary>
		private void cb_NumberChanged(object sender, System.EventArgs e)
		{
			Control cb = (sender as Control);
			if ((cb.Text != null) && (cb.Text.Length > 0))
			{
				if (!IsNumeric(cb.Text))
				{
					MessageBox.Show("Must be a number");
					cb.Text = "";
				}
			}
		}

		/// <summary>
		/// See if a particular string only contains numbers
		/// </summary>
		/// <param name="inputString">Input string to test</param>
		/// <returns>True if the string only contains numbers</returns>
		private static bool IsNumeric(string inputString)
		{
            // Accepts one or more ASCII digits only, so "-3", "1.5" and "" all fail.
            return System.Text.RegularExpressions.Regex.IsMatch(inputString, "^[0-9]+$");
		}

		private void helpLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the reference page named after the function; for a function named F, that is
			// helpPath followed by "r_tm1_ref_F.html".
			ReUtils.CallHelp(this.helpPath + "r_tm1_ref_" + this.curFunction.Name + ".html");
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Empties ReturnString so a caller reading it after Cancel gets "".
			_returnString = "";
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Generate a page of help specific to the TM1 functions
		/// </summary>
		/// <param name="hevent">Help event handler</param>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			ReUtils.CallHelp(this.helpPath + "t_usingthefunctionargumentsdialogbox_n90d20.html");
			// Marking the event handled stops the help request from reaching parent controls.
			hevent.Handled = true;
		}//OnHelpRequested()

		/// <summary>
		/// Mono raises no HelpRequested for F1, so the key is handed to OnHelpRequested here.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				// Returning true marks F1 as handled, so base.ProcessCmdKey does not see it.
				this.OnHelpRequested(new HelpEventArgs(Control.MousePosition));
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

	}
}

/*
 * Hosts a Syncfusion EditControl as a rule editor for one cube on one server, with a menu bar, a
 * toolbar, completion lists, prompts, tooltips and a timed backup file. The host must call things
 * in order: set UserHandle, then _ServerName (which resolves the server handle and cube list),
 * then CubeName (which resolves the cube handle and starts the backup), then load text with
 * SetText. Init builds the editor once by merging an embedded XML configuration with a per-user
 * preferences file. ValidateRule copies the editor lines into a server rule inside a value pool,
 * checks it and optionally attaches it. The event handlers share a set of flags (sessionModified,
 * specialMode, customTagVal, inserted, enter, replacing, undo, redo) that tell one handler what
 * another has just done.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading; 
using System.Resources;
using System.Globalization;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Windows.Forms.Edit.Forms.Popup;
using Syncfusion.Windows.Forms.Edit.Interfaces;
using Syncfusion.Windows.Forms.Edit;
using Syncfusion.Windows.Forms.Edit.Implementation;
using Syncfusion.Windows.Forms.Edit.Implementation.Formatting;
using Syncfusion.Windows.Forms.Edit.Implementation.Parser;
using Syncfusion.Windows.Forms.Edit.Utils;
using Syncfusion.Windows.Forms.Edit.Enums;
namespace Lanrovan.Controls
{
	[Guid("AEB6ED20-C526-4AEE-B361-2AA41359657A")]
	[ProgId("Lanrovan.Controls.TM1RuleEdit")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[Description("Lanrovan Rule Edit Control")]
	public class TM1RuleEdit : System.Windows.Forms.UserControl, Lanrovan.Controls.ITM1RuleEdit
	{
		string intellisensePath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\Intellisense.xml";
		string baseHelpPath = "";
		/// <summary>
		/// File name only; MergeUserConfig and the preferences cycle join it to the per-user
		/// application data folder below.
		/// </summary>
		string userConfigFileName = "TM1RuleEditUserPrefs.xml";
		/// <summary>
		/// Resolved once per process and shared by every instance, so all editors in a process read
		/// and write the same preferences file.
		/// </summary>
		static readonly string ApplicationDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
		/// <summary>
		/// Page names relative to baseHelpPath: this one is opened by the Rules Functions help
		/// entry and F11, the next by the Rules Editor entry, F1 and the toolbar Help button.
		/// </summary>
		string ruleHelpTop = "c_rulesfunctions_n80006.html";
		string editHelpTop= @"c_ruleseditor_n90143.html";
		/// <summary>
		/// Substring looked for in LicenseAndBuildInfo; when it is present the editor becomes
		/// read-only and both save controls are disabled.
		/// </summary>
		string clientProdType = "TM1 Client";
		/// <summary>
		/// The hosted editor; text, caret, selection, popups, formatting and the status bar text
		/// used as a message line all go through this control.
		/// </summary>
		private EditControl editControl1;
		private ToolBar toolBar1;
		private ToolBarButton tbbSave;
		private ToolBarButton tbbCut;
		private ToolBarButton tbbCopy;
		private ToolBarButton tbbPaste;
		private ToolBarButton tbbClear;
		private ToolBarButton tbbUndo;
		private ToolBarButton tbbRedo;
		private ToolBarButton tbbFunction;
		private ToolBarButton tbbCompile;
		private ToolBarButton sep1;
		private ToolBarButton sep2;
		private ToolBarButton sep3;
		private ToolBarButton tbbCubeRef;
		private ToolBarButton sep4;
		private ToolBarButton tbbPrint;
		private ImageList toolbarImageList;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.FontDialog fontDialog1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar xpToolBar1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem fileMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem editMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem viewMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem toolsMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem helpMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem2;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileValidate;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileSave;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem insertMenu;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem helpRules;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem helpFunctions;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem helpAbout;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem helpSep;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem toolsPreferences;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem toolsOptions;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem insertFunction;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem insertCubeRef;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewWrap;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewLineNumbers;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewStatusBar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem4;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editUndo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editRedo;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem7;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editCopy;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem9;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editNextBookmark;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editPrevBookmark;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editClearBookmarks;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem14;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editBlockComment;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editBlockUncomment;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem16;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editIndent;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editUnindent;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem19;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editGoto;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editCut;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editPaste;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editDelete;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editFind;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editFindReplace;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editFindNext;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem8;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem6;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem filePrint;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem filePrintPreview;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileExit;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem11;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editSelectAll;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem editToggleBookmark;
        private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem viewAutoIndentParent;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewAutoIndentNone;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewAutoIndentBlock;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewAutoIndentSmart;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileSaveAs;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileImport;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private ToolBarButton tbbIndent;
        private ToolBarButton tbbUnindent;
        private ToolBarButton sep5;
        private MenuItem toolbarDropDownItem1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem fileSep1;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem3;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem barItem10;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewToolTips;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewAutoCompletes;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewToolbar;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewControlObjects;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewExpandAll;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem viewCollapseAll;
        private ToolBarButton tbbImport;
        private ToolBarButton tbbDelete;
        private ToolBarButton tbbHelp;
        private ToolBarButton tbbBrackets;
        private ToolBarButton tbbFind;
        private ToolBarButton tbbRHSOptions;
        private MenuItem toolbarDropDownItem2;
        private MenuItem toolbarDropDownItem3;
        private MenuItem toolbarDropDownItem4;
        private MenuItem toolbarDropDownItem5;
        private MenuItem menuItem1;
        private MenuItem toolbarDropDownItem6;
        private MenuItem toolbarDropDownItem8;
        private MenuItem toolbarDropDownItem9;
        private MenuItem toolbarDropDownItem10;
        private MenuItem toolbarDropDownItem7;
		//TM1RuleEdit API:
		public int ServerHandle  
        { 
            get { return hServer;} 
        }
		/// <summary>
		/// Function catalogue created in Init; it supplies syntax, help text and argument lists for
		/// prompts, tooltips, the Insert Function dialog and the completion list.
		/// </summary>
		protected RuleDataLoader rdl;
		private ArrayList Completions;
		private ArrayList Functions;
		protected int cubeDimensionCount;
		/// <summary>
		/// Handles from the server API; hUser is set by the host, hServer by _ServerName and hCube
		/// by CubeName or CubeHandle. ValidateRule and the dialogs receive them as plain ints.
		/// </summary>
		private int hServer;
		private int hUser;
		private int hCube;
		/// <summary>
		/// Empty until InitializeAutoBackup builds it from ServerName and CubeName; the backup
		/// timer writes here and StopAutoSave deletes it.
		/// </summary>
		private string autoBackupFilePath = "";
		public string AutoBackupFilePath
		{
			get {return autoBackupFilePath;}
		}
		/// <summary>
		/// Init uses this starting value of 3 for the first timer interval (1000 * 60 * 3 = 180000
		/// ms) before it sets the field to 5; a saved autoBackupMinutes preference then sets both
		/// the field and the interval.
		/// </summary>
		int autoBackupMinutes = 3;
		protected string ServerName;
		public string _ServerName
		{
			get{ return ServerName;}
			// Needs hUser already set: the server handle is looked up for that user, and cubeList
			// is refreshed with it, so UserHandle has to be assigned before this setter runs.
			set
			{
				ServerName = value;
				hServer = Tm1ApiDef.TM1SystemServerHandleW(hUser, value);
				cubeList = Tm1ApiDef.GetCubeNames(hServer, hUser);
				if ( cubeList != null)
				{
					Tm1ApiDef.Logger("cubeList size on return: " + cubeList.Count, Tm1ApiFuncs.LOG_TRACE);				
				}
				else
				{
					Tm1ApiDef.Logger("cubeList is null on return", Tm1ApiFuncs.LOG_TRACE);
				}
			}
		}
		private string _cubeName;
		public string chosenFuncName="";
        private bool standAlone = true;
        public bool StandAlone
        {
            set { standAlone = value; }
            get { return standAlone; }
        }

        /// <summary>
        /// The CubeName setter overwrites this handle, so a value set here holds only until the
        /// next cube name is assigned.
        /// </summary>
        public int CubeHandle
        {
            get { return hCube; }
            set { hCube = value; }
        }
        public int UserHandle
        {
            set { hUser = value; }
            get { return hUser; }
        }
        public string CubeName
        {
            get
            { 
                return _cubeName; 
            }
            // Stores the name before any check, so it is kept even when the lookup fails. With no
            // server handle it only shows an initialization-order message and then still starts
            // the backup; when the cube cannot be found it returns before the backup starts.
            set
            {
                this._cubeName = value;
                if ( ServerHandle <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_INITIALIZATION_ORDER"));
                }
                else
                {
                    string strError = "";
                    // Values made with this pool handle stay valid until TM1ValPoolDestroy; both
                    // exits from this block destroy the pool, and the cube handle is read before
                    // that.
                    int pool_handle = Tm1ApiDef.TM1ValPoolCreate(hUser);
                    if (pool_handle > 0)
                    {
                        // Looks the cube up by name in the server's cube list; a failed lookup
                        // comes back as a value of error type, not as an exception.
                        hCube = Tm1ApiDef.TM1ObjectListHandleByNameGet(pool_handle, ServerHandle, Tm1ApiDef.TM1ServerCubes(), Tm1ApiDef.TM1ValStringW(pool_handle, _cubeName, 0));
                        if (Tm1ApiDef.TM1ValType(hUser, hCube) == Tm1ApiDef.TM1ValTypeError())
                        {
                            strError = resMgr.GetString("ERROR_NO_SUCH_CUBE") + _cubeName;
                            // A missing read right replaces the general no-such-cube message, so
                            // the user is told about permissions, not about a missing cube.
                            if (Tm1ApiDef.TM1ValIndexGet(hUser, hCube) == Tm1ApiDef.TM1ErrorObjectSecurityNoReadRights())
                            {
                                strError = resMgr.GetString("ERROR_PERMISSION_DENIED");
                            }
                            System.Windows.Forms.MessageBox.Show("Cube handle error: " + strError );
                            Tm1ApiDef.TM1ValPoolDestroy(pool_handle);
                            return;
                        }
                        Tm1ApiDef.TM1ValPoolDestroy(pool_handle);					
					    // Cached only after the cube resolves; the completion lists call GetDims
					    // again each time instead of reading this cache.
					    dimensionList = Tm1ApiDef.GetDims(_cubeName, hUser,ServerHandle);

                    }
                }
                Tm1ApiDef.Logger("Set cube name", Tm1ApiFuncs.LOG_TRACE);
                // The backup file name is built from ServerName and CubeName, so this has to come
                // after both are set.
                InitializeAutoBackup();
            }
        } 
        /// <summary>
        /// Set by ValidateRule on every check: true after a failed syntax check, false after a
        /// passing one; an attach failure leaves it false.
        /// </summary>
        private bool errorInRule;
        public bool ErrorInRule
        {
            get { return errorInRule; }
            set { errorInRule = value; }
        }
        private string licenseAndBuildInfo = "";
        public string LicenseAndBuildInfo
        {
            // One-way switch: finding clientProdType makes the editor read-only and disables
            // saving, and nothing in this class turns them back on when another value is set.
            set
            {
                licenseAndBuildInfo = value;
                if (licenseAndBuildInfo.IndexOf(this.clientProdType) >= 0)
                {
                    this.editControl1.ReadOnly = true;
                    this.fileSave.Enabled = false;
                    this.tbbSave.Enabled = false;
                }
            }
            get
            {
                return licenseAndBuildInfo;
            }
        }
		private System.Windows.Forms.ImageList imageList1;
		private System.Resources.ResourceManager resMgr;
		/// <summary>
		/// Three Forms timers, all ticking on the UI thread: subsetEditorTimer defers the subset
		/// editor after a list pick, dimensionCheckTimer recolors "!" names after edits, and
		/// timerAutoSave writes the backup file.
		/// </summary>
		private System.Windows.Forms.Timer subsetEditorTimer;
		private System.Windows.Forms.Timer dimensionCheckTimer;
		private System.Windows.Forms.Timer timerAutoSave;
		/// <summary>
		/// Dimension names of the current cube, loaded on the first dimension check and reloaded by
		/// DB_Refresh (F5); names are compared case-insensitively through CastLower.
		/// </summary>
		private StringCollection dimList;
		/// <summary>
		/// Set by every TextChanged and cleared after a load, a successful save or an exit;
		/// HasRuleChanged and the exit and close prompts read it together with the editor's own
		/// IsModified flag.
		/// </summary>
		bool sessionModified = false;
		StringCollection
			dimensionList = null,
			cubeList = null;
		/// <summary>
		/// Written by TextChanging and KeyDown, read by TextChanged: inserted means the last change
		/// was an insertion, enter means it came from Return pressed with no list open.
		/// </summary>
		bool inserted = false;
		bool enter = false;
		private bool showAutoCompletes = true;
		/// <summary>
		/// One-shot permission for ContextChoiceBeforeOpen to open the list while autocompletes are
		/// off; set just before a programmatic ShowContextChoice and cleared by the next open
		/// attempt or mouse press.
		/// </summary>
		private bool customCompleteInstance = false;
		private bool showControlObjects = true;
		private bool showToolTips = true;
		/// <summary>
		/// Function name stored by ContextPromptBeforeOpen for ContextPromptOpen to look up;
		/// ContextPromptClose resets it to empty.
		/// </summary>
		string contextPromptLexem = "";
		/// <summary>
		/// Dimension picked from the list, handed from the insert handler to
		/// subsetEditorTimer_Tick, which clears it.
		/// </summary>
		string subsetEditorDimension="";
		/// <summary>
		/// Set by ContextChoiceOpen to tell the insert handler how to insert the chosen item:
		/// "dynamicvalue", "bracket", "cube", "dimension", "attribute", "insert", or empty for
		/// function syntax.
		/// </summary>
		string specialMode = "";
		private System.Timers.Timer timer1;
		/// <summary>
		/// Guards Init so it runs once, since both the constructor and TM1_RuleEdit call it.
		/// </summary>
		private bool alreadyDrawn = false;

		public bool HasRuleChanged
		{
			// True when either the editor's own modified flag or sessionModified is set;
			// sessionModified also covers changes the editor no longer counts after FlushChanges.
			get { if (editControl1.IsModified || sessionModified) return true; return false; }
		}
		public TM1RuleEdit()
		{			
			this.Init();
		}

		/// <summary>
		/// The handle and cube arguments are not stored; this only calls Init, which returns at
		/// once because the constructor has already run it.
		/// </summary>
		public void TM1_RuleEdit(int hUser, int hServer, string cubeName)
		{
			this.Init();			
		}

		public void Init()
		{
			// A second call returns here, so the controls, handlers and event wiring are created
			// exactly once per instance.
			if (alreadyDrawn)
			{
				return;
			}
			alreadyDrawn = true;
				
			//Load language dll, if no setting, then use current ui thread
			string tmp = "";
			// An empty setting leaves the thread culture untouched; so does "en", even when it
			// parses, so English keeps the host's current culture.
			string loc = ReUtils.LocalizationString();
			if (loc != "")
			{			
				try {
                    CultureInfo locale = CultureInfo.CreateSpecificCulture(loc);
					if (String.Compare(loc, "en", true) != 0)
					{
						Thread.CurrentThread.CurrentCulture = locale;
						Thread.CurrentThread.CurrentUICulture = locale;
					}
				} 
				catch (Exception)
				{
					tmp = LegacyLocalizeTagHack(loc);
					if ( tmp != "")
					{
						loc = tmp;
					}
					else
					{
						loc = ReUtils.LocalizationThreeToTwoLetters(loc);
					}
					try 
					{
                        CultureInfo locale = CultureInfo.CreateSpecificCulture(loc);
						if (String.Compare(loc, "en", true) != 0)
						{
							Thread.CurrentThread.CurrentCulture = locale;
							Thread.CurrentThread.CurrentUICulture = locale;
						}
					}
					catch (Exception e2)
					{
						Tm1ApiDef.Logger("Error setting culture: " + e2.Message, Tm1ApiFuncs.LOG_WARN);
					}
					
				}
			}

            // Runs after the culture is set, so the component resource manager inside it reads
            // resources for the chosen UI culture.
            this.InitializeComponent();

			editControl1.SetEncoding(new UnicodeEncoding());	// Loads unspecified documents as unicode
            editControl1.ParsingMode = TextParsingMode.LineByLine;
			
			editControl1.ConvertOnLoad = false;
			editControl1.UseTabs = true;
			// Five columns per tab; a tabsize preference read later by UpdateSettings replaces
			// this.
			editControl1.TabSize = 5;
            editControl1.TransferFocusOnTab = false;

			// Interval in milliseconds: with the starting value of 3 minutes this is 180000.
			timerAutoSave.Interval = 1000 * 60 * autoBackupMinutes; //minutes
			// One second after the first edit the tick handler stops this timer and recolors "!"
			// names, so it fires once per start rather than repeatedly.
			dimensionCheckTimer.Interval = 1000;				/* 1 sec */

			//Load localization resources for MAIN Menu items
			try
			{
				// Every later message box, status text and localized caption reads from this
				// manager.
				this.resMgr = new System.Resources.ResourceManager("Lanrovan.Controls.TM1RuleEditor",System.Reflection.Assembly.GetExecutingAssembly());
			}
			catch ( Exception e)
			{
				Tm1ApiDef.Logger("Resource mgr error: " + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}

			/*
			 * Legacy Coloration 
			 * With the new Syncfusion Code Editor you should always 
			 * turn the loadConfigFile to false.
			 */
			editControl1.LoadConfigFile = false;

			editControl1.StatusBarSettings.Visible = false;

			//starting point for help file
			string p = System.Reflection.Assembly.GetCallingAssembly().Location;
			p = p.Substring(0,p.LastIndexOf(Path.DirectorySeparatorChar));
			int i = p.LastIndexOf(Path.DirectorySeparatorChar);
			// With no separator above the file's own folder, p is kept as the file's folder.
			if (i > 0)
			{
				p = p.Substring(0,i);
			}
			string loctag = ReUtils.LocalizationString();
			baseHelpPath = p + @"\webcontent\documentation\" + ReUtils.LocalizationThreeToTwoLetters(loctag) + @"\";		
			baseHelpPath = @"file:///" + baseHelpPath;
			baseHelpPath = baseHelpPath.Replace(@"\",@"/");
			//Set this control to the XP Theme
			Syncfusion.Windows.Forms.Office2003Colors.UpdateMenuColors();
            this.BackColor = Syncfusion.Windows.Forms.Office2003Colors.DockBarColorLight;
			
			// Takes effect for the value written into a new preferences file and for later reads;
			// the timer interval already set above is not recalculated here.
			autoBackupMinutes = 5;

			Completions = new ArrayList();
			Functions = new ArrayList();

			// Counts the stages finished so far and is shown in the load error box: 0 means the
			// embedded XML failed, 1 the setup before the merge, 2 the merge, 3 and 4 the
			// configuration calls, 5 the menus and localization.
			int loadIndex = 0; 
			try 
			{
				//Load XML Configure we need to load through the stream 
				Stream intellisenseSchemaStream = Assembly.GetExecutingAssembly().
					GetManifestResourceStream("Lanrovan.Controls.LanrovanEditConfig.xml");
				XmlDocument schemaDoc = new XmlDocument();
				schemaDoc.Load(intellisenseSchemaStream);
				intellisenseSchemaStream.Close();

				loadIndex++;
				
				editControl1.SaveOnClose = false;

				//left justify the position of the messages 
				editControl1.StatusBarSettings.TextPanel.Panel.Alignment = 
					System.Windows.Forms.HorizontalAlignment.Left;
				//Disable Splitters
				editControl1.ShowVerticalSplitters = false;
				editControl1.ShowColumnGuides = false;
				editControl1.AutoIndentMode = AutoIndentMode.Block;
							
				// Runs before the merge, so a saved indentguideline preference applied by
				// MergeUserConfig overrides the guideline setting turned on here.
				this.CustomConfigure();

				//merge in the user's config:				
				MergeUserConfig(ref schemaDoc);

				loadIndex++;

				//Load all the TM1 Rule Language configurations +
				//Intellisense Language Configuration. At this point 
				//the EditControl Will display Color
				try 
				{			
					// The language name "TM1Rule" has to match the ConfigLanguage name used by
					// MergeUserConfig's XPath and the format manager lookup in
					// dimensionCheckTimer_Tick.
					editControl1.Configurator.Open(schemaDoc);
					loadIndex++;					
					editControl1.ApplyConfiguration("TM1Rule");
					loadIndex++;
				} 
				catch ( Exception e ) 
				{
					Tm1ApiDef.Logger("config load error: " + e.Message, Tm1ApiFuncs.LOG_ERROR);
				}

				// Created after the configuration, so completion, prompt and tooltip handlers can
				// use rdl from this point on.
				rdl = new RuleDataLoader();							
				this.AddMenuHandlers();
				this.LocalizeMainMenu();
				this.LocalizeToolbar();	
			
				loadIndex++;

				// Regions start collapsed; SetText and a recovered backup collapse them again
				// after loading text.
				editControl1.CollapseAll();
			
			} 
			catch ( Exception e) 
			{
				System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_LOAD_CONFIG") + 
					" [" + loadIndex.ToString() + "]: " + e.Message);
			}
		}

		
		public void MyMethod(int hCube, int hUser)
		{
		}
		/// <summary>
		/// Builds &lt;application data&gt;\...\TM1\_$&lt;server&gt;$&lt;cube&gt;.RUX, for example
		/// _$srv$Sales.RUX for server srv and cube Sales, creating the folder if needed. The path
		/// is rebuilt from scratch each call, so setting CubeName again switches files.
		/// </summary>
		public void InitializeAutoBackup()
		{
			this.autoBackupFilePath = System.Environment.GetFolderPath(
				System.Environment.SpecialFolder.ApplicationData) + @"\Lanrovan\TM1\";
				if (!System.IO.Directory.Exists(this.autoBackupFilePath))
				{
					System.IO.Directory.CreateDirectory(this.autoBackupFilePath);
				}
				this.autoBackupFilePath += "_$" + ServerName + "$" + CubeName + ".RUX";
				
				// A backup interval of 0 or less leaves the timer stopped.
				if (autoBackupMinutes > 0)
					timerAutoSave.Start();

				// An existing file means StopAutoSave did not run for this server and cube;
				// answering Yes loads it over the editor text, No keeps the file, which the next
				// tick overwrites.
				if (File.Exists(this.autoBackupFilePath) && 
					System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(null,resMgr.GetString("LABEL_RECOVERY_FILE_EXISTS")
					+ resMgr.GetString("LABEL_RECOVERY_REPLACE_WITH"), resMgr.GetString("TITLE_RECOVERY_FILE_EXISTS"),
					System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) )
				{
					editControl1.LoadFile(this.autoBackupFilePath);
					editControl1.CurrentLine = 0;
					editControl1.CurrentColumn = 0;
					editControl1.CollapseAll();
					editControl1.FlushChanges();
					// Cleared after the load so the recovered text counts as unchanged until the
					// user edits it.
					sessionModified =false;
				}
		}
		public void SetText(string ruleText)
		{
			// Assigning Text raises TextChanged, which sets sessionModified, so the flag is
			// cleared only after the assignment and FlushChanges.
			editControl1.Text = ruleText;
			editControl1.FlushChanges();
			editControl1.CurrentLine = 0;
			editControl1.CurrentColumn = 0;
			sessionModified = false;
			editControl1.CollapseAll();
		}


		public void Close( )
		{
			
		}

		/// <summary>
		/// Saves by validating with attach set to true; returns false when the syntax check, the
		/// attach or UpdateRuleInfo fails.
		/// </summary>
		public bool SaveRule()
		{
			// Open completion and prompt popups are closed before the lines are read so neither is
			// left over the editor while message boxes appear.
			if (editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			try 
			{
				editControl1.CloseContextPrompt();
			} 
			catch (Exception) 
			{}

			bool retval = ValidateRule(editControl1.Lines, hUser, hCube, true);
			if (retval)
			{
				sessionModified = false;
				editControl1.FlushChanges(); 
			}
			return retval;
		}
		private delegate void ValidateRuleDelegate(string [] ruleLines, int hUser, int hCube, bool attach);
		/// <summary>
		/// Copies ruleLines into a new calculation rule on the cube, asks the server to check it,
		/// reports the first error with its rule line, and when attach is true attaches the rule.
		/// Returns true only when the check passes and, with attach, the attach and UpdateRuleInfo
		/// also succeed; each path after the pool is created destroys it.
		/// </summary>
		public bool ValidateRule(string [] ruleLines, int hUser, int hCube, bool attach)
		{
			// Longest piece sent per rule line; longer editor lines are cut into pieces of this
			// size, and the error text buffer is sized the same.
			const int ErrorBufLength = 255;

			int pool_handle = 0;
			int hRule, lineNum, hErrorString, hResult;
			int tmpHandle;
			int len, lineNum2, count;
			int r;
			string strError = "";
			string strErrorMessage = "";
			string strTemp = "";
			string strTemp2 = "";
			char [] delim;

			Tm1ApiDef.Logger("ValidateRule hUser: " + hUser + ", hCube: " + hCube, Tm1ApiFuncs.LOG_TRACE);
			
			// TrimEnd with these removes trailing newline, return, tab and space only; leading
			// indentation is sent as written.
			delim = new char[] {'\n', '\t', '\r', ' '};
			
			editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_CHECKING_RULE");

			// Every value created below belongs to this pool; a pool handle of 0 or less stops
			// validation before any server call.
			pool_handle = Tm1ApiDef.TM1ValPoolCreate(hUser);
			if ( pool_handle <= 0)
			{
				System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_POOL_RULE_VALIDATE"));
				Tm1ApiDef.Logger("Save/ValidateRule: failed to get pool", Tm1ApiFuncs.LOG_TRACE);
				editControl1.Cursor = System.Windows.Forms.Cursors.Default;
				return false;
			}
			// hResult first holds the cube name as a server string, later the check result.
			hResult = Tm1ApiDef.TM1ValStringW(pool_handle, CubeName, 0);

			tmpHandle = Tm1ApiDef.TM1ObjectListHandleByNameGet(pool_handle, this.hServer, Tm1ApiDef.TM1ServerCubes(), hResult);
            
			if ( Tm1ApiDef.TM1ValType( hUser, tmpHandle ) == Tm1ApiDef.TM1ValTypeError())
			{
				System.Windows.Forms.MessageBox.Show(resMgr.GetString("IDS_RULE_CREATE_FAILED"));
				if ( pool_handle > 0)
				{
					Tm1ApiDef.TM1ValPoolDestroy(pool_handle);
				}
				editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_RULE_INVALID");
				return false;
			}

			// The rule is built empty and filled line by line; a result that is not an object
			// means it could not be created on this cube.
			hRule = Tm1ApiDef.TM1RuleCreateEmpty(pool_handle, tmpHandle, Tm1ApiDef.TM1TypeRuleCalculation());

			if ( Tm1ApiDef.TM1ValType( hUser ,hRule ) != Tm1ApiDef.TM1ValTypeObject())
			{
				System.Windows.Forms.MessageBox.Show(resMgr.GetString("IDS_RULE_CREATE_FAILED"));
				if ( pool_handle > 0)
				{
					Tm1ApiDef.TM1ValPoolDestroy(pool_handle);
				}
				return false;
			}
			Tm1ApiDef.Logger("ValidateRule hRule: " + hRule, Tm1ApiFuncs.LOG_TRACE);
			
			/* Load rule 'hRule' with text.  Lines longer than
			 * ErrorBufLength are split into several lines.
			 */
			lineNum = 1;

			len	= ruleLines.Length;
			for ( count = 0; count < len; count++)
			{
				// Example: a 600-character line becomes three rule lines of 255, 255 and 90
				// characters, and lineNum advances by 3.
				strTemp = (ruleLines[count]).TrimEnd(delim);

				r = strTemp.Length;
				strTemp2 = strTemp;
				if (r != 0)
				{
					// The loop ends once the remaining text fits in one piece, which is then sent
					// as the last piece.
					do
					{
						if (strTemp.Length > ErrorBufLength)
						{
							strTemp2 = strTemp.Substring(0,ErrorBufLength);
							strTemp = strTemp.Substring(ErrorBufLength);
							r = strTemp.Length;
						}
						else
						{
							strTemp2 = strTemp;
							r = 0;
						}
						Tm1ApiDef.TM1RuleLineInsert(pool_handle, hRule, Tm1ApiDef.TM1ValIndex(pool_handle, lineNum), Tm1ApiDef.TM1ValStringW(pool_handle, strTemp2, 0));
						lineNum++;
					}
					while ( r > 0);
				}
				else
				{
                    // blank lines
                    Tm1ApiDef.TM1RuleLineInsert(pool_handle, hRule, Tm1ApiDef.TM1ValIndex(pool_handle, lineNum), Tm1ApiDef.TM1ValStringW(pool_handle, strTemp, 0));
                    lineNum++;
				}
			}
			
			Tm1ApiDef.Logger("ValidateRule done with lines", Tm1ApiFuncs.LOG_TRACE);

			/* Check the syntax of the rule.
			 */
			hResult = Tm1ApiDef.TM1RuleCheck(pool_handle, hRule);
            Tm1ApiDef.Logger("ValidateRule returned from TM1RuleCheck", Tm1ApiFuncs.LOG_TRACE);

			// 1 means the rule passed; any other value goes to the error branch.
			int isValidRule = Tm1ApiDef.TM1ValBoolGet(hUser, hResult);
			Tm1ApiDef.Logger("ValidateRule returned from TM1ValBoolGet", Tm1ApiFuncs.LOG_TRACE);

			/* Either print the result or an error.
			 */
			if ( 1 != isValidRule ) 
			{
				try
				{
					Tm1ApiDef.Logger("ValidateRule in error handler getting error line", Tm1ApiFuncs.LOG_TRACE);
					errorInRule = true;
					// The server records the error line and message as properties of the rule
					// object after the check.
					lineNum2 = Tm1ApiDef.TM1ObjectPropertyGet(pool_handle, hRule, Tm1ApiDef.TM1RuleErrorLine());
					hErrorString = Tm1ApiDef.TM1ObjectPropertyGet(pool_handle, hRule, Tm1ApiDef.TM1RuleErrorString());
					// The message box appears only when the error line comes back as an index
					// value; otherwise the error is only logged, and the method still returns
					// false.
					if (Tm1ApiDef.TM1ValTypeIndex() == Tm1ApiDef.TM1ValType(hUser, lineNum2))
					{
						lineNum = Tm1ApiDef.TM1ValIndexGet(hUser, lineNum2);
						Tm1ApiDef.Logger("ValidateRule lineNum returned is: " + lineNum, Tm1ApiFuncs.LOG_TRACE);

						if (Tm1ApiDef.TM1ValTypeIsString(hUser, hErrorString))
						{
							// The ref buffer is filled with spaces first and trimmed afterwards,
							// so padding left by a shorter message does not reach the dialog.
							strError = new string(' ',ErrorBufLength);
							Tm1ApiDef.TM1ValStringGet_CSHW(hUser, hErrorString, ref strError);
						}

						strError = strError.Trim();
						strErrorMessage = resMgr.GetString("ERROR_ON_LINE") + " " + lineNum + ":\n" + strError;
						System.Windows.Forms.MessageBox.Show(null, resMgr.GetString("ERROR_IN_RULE") +
							"\n" + strErrorMessage, resMgr.GetString("LABEL_ERROR_IN_RULE"),
							System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error );
					}
					else
					{
						Tm1ApiDef.Logger("ValidateRule error getting error line", Tm1ApiFuncs.LOG_ERROR);
					}
				}
				catch(Exception ex)
				{
					Tm1ApiDef.Logger("ValidateRule Error: " + ex.Message, Tm1ApiFuncs.LOG_ERROR);
				}
				editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_RULE_INVALID");
				Tm1ApiDef.TM1ValPoolDestroy(pool_handle);
				return false;
			} 
			else 
			{
				errorInRule = false;
				Tm1ApiDef.Logger("ValidateRule: Validated", Tm1ApiFuncs.LOG_TRACE);
			}
			bool retval = true;
			editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_RULE_OK");
			// Only here is the rule replaced on the server; with attach false the method ends
			// after the status text reports success.
			if ( attach ) 
			{
			
				editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_SAVING_RULE");
				editControl1.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				Tm1ApiDef.Logger("Attach Rule: Starting", Tm1ApiFuncs.LOG_TRACE);

                string errMsg = "";
				/* Attach the rule to the cube.
				 */
				int x = Tm1ApiDef.TM1RuleAttach(pool_handle, hRule);

                // A failed attach returns a value of error type; its index says which error, and
                // missing admin rights get their own message.
                if (Tm1ApiDef.TM1ValType(hUser, x) == Tm1ApiDef.TM1ValTypeError())
				{
					/* Error */
					editControl1.Cursor = System.Windows.Forms.Cursors.Default;
					Tm1ApiDef.Logger("Attach Rule: Error", Tm1ApiFuncs.LOG_TRACE);
					retval = false;
					if (Tm1ApiDef.TM1ValIndexGet(hUser, x) == Tm1ApiDef.TM1ErrorObjectSecurityNoAdminRights())
					{
						Tm1ApiDef.Logger("No rights to save", Tm1ApiFuncs.LOG_TRACE);
						errMsg = resMgr.GetString("ERROR_CLIENT_NO_ADMIN_RIGHTS");
						System.Windows.Forms.MessageBox.Show(errMsg, resMgr.GetString("LABEL_RULE_SAVE_ERROR"), System.Windows.Forms.MessageBoxButtons.OK, 
							System.Windows.Forms.MessageBoxIcon.Error);
					}
					else
					{
						Tm1ApiDef.Logger(resMgr.GetString("LABEL_ERROR_ATTACHING_RULE"), Tm1ApiFuncs.LOG_TRACE);
						errMsg = resMgr.GetString("ERROR_RULE_ATTACH_FAILED");
						System.Windows.Forms.MessageBox.Show(errMsg, resMgr.GetString("LABEL_RULE_SAVE_ERROR"), System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Error);
					}
					editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_SAVING_RULE_FAILED");
				}
				else
				{
					editControl1.Cursor = System.Windows.Forms.Cursors.Default;
					// The rule is already attached here, yet a false from UpdateRuleInfo still
					// makes the method return false.
					if (!UpdateRuleInfo())
					{
						retval = false;
					}
					Tm1ApiDef.Logger("AttachRule: no error", Tm1ApiFuncs.LOG_TRACE);
					// The text now matches the server copy, so both modified markers are cleared
					// and HasRuleChanged turns false.
					editControl1.FlushChanges();
					sessionModified = false;
					editControl1.StatusBarSettings.TextPanel.Panel.Text = resMgr.GetString("LABEL_RULE_SAVED");
				}
			}
    
			Tm1ApiDef.TM1ValPoolDestroy(pool_handle);
			return retval;
		}
		/// <summary>
		/// Returns false only without a server handle or with an empty cube name; errors from the
		/// change notifications are logged and still return true.
		/// </summary>
		private bool UpdateRuleInfo()
		{
			if (this.hServer <= 0)
				return false;
			if (this._cubeName == "")
			{
				return false;
			}
			try
			{
				Tm1ApiDef.UpdateOrionRuleChanged(_cubeName,this.ServerName);
				// The second notification runs only when the control is not standalone, inside its
				// own catch so its failure is logged separately.
				if ( !standAlone)
				{
				try
				{
					Tm1ApiDef.UpdateExcelRuleChanged(_cubeName,this.ServerName);	
				}
				catch (Exception e)
				{
					Tm1ApiDef.Logger("Error updating excel's worksheet:" + e.Message, Tm1ApiFuncs.LOG_ERROR);	
				}
				}
			}
			catch (Exception e)
			{
				Tm1ApiDef.Logger("Error updating rule information: " + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}
			return true;
		}
		/// <summary>
		/// Returns the local time as HH:mm:ss with two-digit parts, for example 9:05:07 becomes
		/// "09:05:07".
		/// </summary>
		public string GetTime()
		{
			string strTime = "";
			int Hour, Minute, Second;
			Hour = DateTime.Now.Hour;
			Minute = DateTime.Now.Minute;
			Second = DateTime.Now.Second;
			strTime = (Hour < 10) ? "0"+Hour : ""+Hour;
			strTime += ":" + ((Minute < 10) ? "0"+Minute : ""+Minute);
			strTime += ":" + ((Second < 10) ? "0"+Second : ""+Second);	
			return strTime;
		}
		/// <summary>
		/// Maps older language names, compared without case, to culture tags, for example "German"
		/// to "de"; any other input returns an empty string, and Init then tries the
		/// three-to-two-letter conversion instead.
		/// </summary>
		private string LegacyLocalizeTagHack(string oldtag)
		{
			string newTag = "";
			switch (oldtag.ToLower())
			{
				case "sch":
					newTag = "zh-CN";
					break;
				case "japanese":
					newTag = "ja";
					break;
				case "deutsche":
					newTag = "de";
					break;
				case "francais":
					newTag = "fr";
					break;
				case "english":
					newTag = "en";
					break;
				case "german":
					newTag = "de";
					break;
				default:
					break;
			}
			return newTag;
		}
		/// <summary>
		/// Walks one level of child controls and replaces each Label's text with the resource
		/// string keyed by that text; labels nested deeper are not visited, and a missing key
		/// leaves the text as it was.
		/// </summary>
		private void LocalizeMe()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Lanrovan.Controls.TM1RulesEditor", Assembly.GetExecutingAssembly());
			foreach (System.Windows.Forms.Control parent in this.Controls)
			{
				if (parent.HasChildren)
				{
					foreach (System.Windows.Forms.Control child in parent.Controls)
					{
						if (child.GetType().ToString().Equals("System.Windows.Forms.Label"))
						{
							string localized = rm.GetString(child.Text);
							if (localized != null)
							{
								child.Text = localized;
							}
						}
					}
				}
			}
		}
		private string iniFromIniFile()
		{
			return "";
		}
		/// <summary>
		/// Both handlers are added here, not in InitializeComponent, so context menu changes and
		/// change tracking start only once Init reaches this point.
		/// </summary>
		private void CustomConfigure()
		{
			/* these two lines are the connective tissu allowing
			 * The tm1 api to function. 
			 * MenuFill will allow the addition of menu options
			 * TextChanged will notify the rule editor the key
			 * strokes were detected.
			 * */
			editControl1.MenuFill += new System.EventHandler(this.cm_AdjustMenu);  
			editControl1.TextChanged += new System.EventHandler(this.editControl1_TextChanged);
		    editControl1.ShowIndentationGuidelines = true;
		}
		/// <summary>
		/// Runs each time the editor fills its context menu: adds Make Region and removes built-in
		/// entries by caption, so each resource string has to match the caption the editor uses.
		/// </summary>
		private void cm_AdjustMenu(object sender, System.EventArgs e)
		{  
			ContextMenuManager menuManager = (ContextMenuManager)sender;

			IContextMenuProvider contextMenu = editControl1.ContextMenuManager.ContextMenuProvider;

			/* add a menu item for "Make Region" to sender */
			menuManager.AddMenuItem(resMgr.GetString("MAKE_REGION"), new System.EventHandler(this.regionContextMenu_Click)); 
	
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_NEW")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_OPEN"));
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_SAVEAS")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_SAVE")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_TABIFY")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_UNTABIFY")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_CLOSE")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_OPTIONS")); 
			contextMenu.RemoveContextMenuItem(resMgr.GetString("CONTEXTMENUNAME_PRINTPREVIEW"));
		}  
		/// <summary>
		/// First run writes a preferences file holding the current settings and a copy of the
		/// embedded formats node; later runs swap the embedded formats for the saved node and apply
		/// saved settings. Parse errors are shown, other errors only logged, and then schemaDoc
		/// keeps its embedded formats.
		/// </summary>
		private void MergeUserConfig(ref XmlDocument xDoc)
		{
			string fullname = TM1RuleEdit.ApplicationDataPath + @"\Lanrovan\TM1\" + userConfigFileName;
			XmlDocument toFile = new XmlDocument();

			try
			{
				// XPath into the embedded configuration; fromFile is the node replaced on later
				// runs, so the configuration has to keep this ConfigLanguage element.
				XmlNode  fromFile = xDoc.SelectSingleNode("/ArrayOfConfigLanguage/ConfigLanguage[@name='TM1Rule']/formats");
				if (!Directory.Exists(TM1RuleEdit.ApplicationDataPath + @"\Lanrovan\TM1"))
				{
					Directory.CreateDirectory(TM1RuleEdit.ApplicationDataPath + @"\Lanrovan\TM1");
				}

				if (!File.Exists(fullname))
				{
					// The formats node is imported into toFile only to take its OuterXml for the
					// new document.
					XmlNode node = toFile.ImportNode(fromFile, true);
					string xmlBase = @"<?xml version=""1.0"" encoding=""utf-8""?>" + "\n";
					xmlBase += "<preferences>";
					// At this point the settings are the designer defaults plus what Init has set,
					// so the first preferences file records those.
					string configSettings = GetSettings();
					if (configSettings.Length > 0)
					{
						xmlBase += configSettings;
					}
					xmlBase += node.OuterXml;
					xmlBase += @"</preferences>" + "\n";
					toFile.LoadXml(xmlBase);
					toFile.Save(fullname);
				}
				else
				{
					toFile.Load(fullname);
					XmlNode node2 = toFile.SelectSingleNode(@"/preferences/formats");
					XmlNode node = xDoc.ImportNode(node2, true);
					// The saved formats replace the embedded ones inside schemaDoc before it is
					// opened by the configurator.
					fromFile.ParentNode.ReplaceChild(node,fromFile);

					XmlNode settings = toFile.SelectSingleNode(@"/preferences/settings");
					if (settings != null)
					{
						UpdateSettings(settings);
					}
				}
			}
			catch(XmlException e)
			{
				System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_CONFIG_FILE") + "\n" + e.Message);
			}
			catch ( Exception e)
			{
				Tm1ApiDef.Logger("Unknown merge error with user config. " + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}
		}
		/// <summary>
		/// Applies each child element by name; only the exact text "true" counts as true, unknown
		/// names are skipped, and a null node does nothing.
		/// </summary>
		private void UpdateSettings(XmlNode node)
		{
			if (node == null)
				return;
			XmlNodeList l =  node.ChildNodes;
			foreach(XmlNode n in l)
			{
				switch (n.Name)
				{
						//preferences dialog info
				case "wordwrap":
					viewWrap.Checked = n.InnerText == @"true" ? true : false;
					editControl1.WordWrap = viewWrap.Checked;
					break;
				case "linenumbers":
					viewLineNumbers.Checked = n.InnerText == @"true" ? true : false;
					editControl1.ShowLineNumbers = viewLineNumbers.Checked;
					break;
				case "tooltips":
					viewToolTips.Checked = n.InnerText == @"true" ? true : false;
					showToolTips = viewToolTips.Checked;
					break;
				case "autocompletes":
					viewAutoCompletes.Checked = n.InnerText == @"true" ? true : false;
					showAutoCompletes = viewAutoCompletes.Checked;
					break;
				case "toolbar":
					viewToolbar.Checked = n.InnerText == @"true" ? true : false;
					toolBar1.Visible = viewToolbar.Checked;
					break;
				case "statusbar":
					viewStatusBar.Checked = n.InnerText == @"true" ? true : false;
					editControl1.StatusBarSettings.Visible = viewStatusBar.Checked;
					break;
				case "controlobjects":
					viewControlObjects.Checked = n.InnerText == @"true" ? true : false;
					showControlObjects = viewControlObjects.Checked;
					break;
				// These three set the indent mode whatever their text says, so the last one read
				// wins; in a file written by GetSettings the later autoindent element decides the
				// mode in the end.
				case "tab-none":
					viewAutoIndentNone.Checked = n.InnerText == @"true" ? true : false;
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.None;
					break;
				case "tab-block":
					viewAutoIndentBlock.Checked = n.InnerText == @"true" ? true : false;
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Block;
					break;
				case "tab-smart":
					viewAutoIndentSmart.Checked = n.InnerText == @"true" ? true : false;
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Smart;
					break;
				// A value that does not parse keeps the previous minutes; a positive value sets
				// the interval, for example 5 gives 300000 ms, and 0 or less stops the timer.
				case "autoBackupMinutes":
					try 
					{
						autoBackupMinutes = Int32.Parse(n.InnerText);

					}
					catch (Exception) {}
					if (autoBackupMinutes > 0)
						timerAutoSave.Interval = 60000 * autoBackupMinutes;
					else
						timerAutoSave.Stop();
					break;
						//Additional Format & Editor Options Loaded from Preferences Dialog ONLY:
				case "indicatormargin":
					editControl1.ShowIndicatorMargin = n.InnerText == @"true" ? true : false;
					break;
				case "wordwrapmargin":
					editControl1.WordWrapMarginVisible = n.InnerText == @"true" ? true : false;
					break;
				case "selectionmargin":
					editControl1.ShowSelectionMargin = n.InnerText == @"true" ? true : false;
					break;
				case "usermargin":
					editControl1.ShowUserMargin = n.InnerText == @"true" ? true : false;
					break;
				case "markchangedlines":
					editControl1.MarkChangedLines = n.InnerText == @"true" ? true : false;
					break;
				case "marklinewrapping":
					editControl1.MarkLineWrapping = n.InnerText == @"true" ? true : false;
					break;
				case "markwrappedlines":
					editControl1.MarkWrappedLines = n.InnerText == @"true" ? true : false;
					break;
				case "indentguideline":
					editControl1.ShowIndentationGuidelines = n.InnerText == @"true" ? true : false;
					break;
				case "indentationblockborders":
					editControl1.ShowIndentationBlockBorders = n.InnerText == @"true" ? true : false;
					break;
				case "outliningcollapsers":
					editControl1.ShowOutliningCollapsers = n.InnerText == @"true" ? true : false;
					break;
				case "transparentselection":
					editControl1.TransparentSelection = n.InnerText == @"true" ? true : false;
					break;
				case "horizontalscroller":
					editControl1.ShowHorizontalScroller = n.InnerText == @"true" ? true : false;
					break;
				case "verticalscroller":
					editControl1.ShowVerticalScroller = n.InnerText == @"true" ? true : false;
					break;
				case "xpstyle":
					editControl1.UseXPStyle = n.InnerText == @"true" ? true : false;
					break;
				case "virtualspacemode":
					editControl1.VirtualSpaceMode = n.InnerText == @"true" ? true : false;
					break;
				case "insertmode":
					editControl1.InsertMode = n.InnerText == @"true" ? true : false;
					break;
				case "whitespaces":
					editControl1.ShowWhitespaces = n.InnerText == @"true" ? true : false;
					break;
				case "groupundo":
					editControl1.GroupUndo = n.InnerText == @"true" ? true : false;
					break;
				case "usetabs":
					editControl1.UseTabs = n.InnerText == @"true" ? true : false;
					break;
				case "tabstop":
					editControl1.UseTabStops = n.InnerText == @"true" ? true : false;
					break;
				// A value that does not parse keeps the current tab size.
				case "tabsize":
					try 
					{
						editControl1.TabSize = Int32.Parse(n.InnerText);
					}
					catch (Exception) {} 
					break;
				// Matches "Block" and "Smart" exactly; any other text, including a different case,
				// sets None.
				case "autoindent":
					switch ( n.InnerText)
					{
						case "Block":
							editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Block;
							break;
						case "Smart":
							editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Smart;
							break;
						default:
							editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.None;
							break;
					}
					break;
				default:
					break;
				}
			}
		}
		/// <summary>
		/// Builds the settings fragment from menu check marks and editor properties and keeps a
		/// copy in settings, which the Preferences case hands to FormatsDialog. Element names here
		/// must match the cases in UpdateSettings.
		/// </summary>
		public string GetSettings()
		{
			string settXml = "<settings>";
			settXml += "<wordwrap>" +  (viewWrap.Checked ? @"true" : @"false") + "</wordwrap>";
			settXml += "<linenumbers>" +  (viewLineNumbers.Checked ? @"true" : @"false") + "</linenumbers>";
			settXml += "<tooltips>" +  (viewToolTips.Checked ? @"true" : @"false") + "</tooltips>";
			settXml += "<autocompletes>" +  (viewAutoCompletes.Checked ? @"true" : @"false") + "</autocompletes>";
			settXml += "<toolbar>" +  (viewToolbar.Checked ? @"true" : @"false") + "</toolbar>";
			settXml += "<statusbar>" +  (viewStatusBar.Checked ? @"true" : @"false") + "</statusbar>";
			settXml += "<controlobjects>" +  (viewControlObjects.Checked ? @"true" : @"false") + "</controlobjects>";
			settXml += "<tab-none>" +  (viewAutoIndentNone.Checked ? @"true" : @"false") + "</tab-none>";
			settXml += "<tab-block>" +  (viewAutoIndentBlock.Checked ? @"true" : @"false") + "</tab-block>";
			settXml += "<tab-smart>" +  (viewAutoIndentSmart.Checked ? @"true" : @"false") + "</tab-smart>";

			settXml += "<autoBackupMinutes>" +  autoBackupMinutes.ToString() + "</autoBackupMinutes>";

			settXml += "<indicatormargin>" +  (editControl1.ShowIndicatorMargin ? @"true" : @"false") + "</indicatormargin>";
			settXml += "<wordwrapmargin>" +  (editControl1.WordWrapMarginVisible ? @"true" : @"false") + "</wordwrapmargin>";
			settXml += "<selectionmargin>" +  (editControl1.ShowSelectionMargin ? @"true" : @"false") + "</selectionmargin>";
			settXml += "<usermargin>" +  (editControl1.ShowUserMargin ? @"true" : @"false") + "</usermargin>";
			settXml += "<markchangedlines>" +  (editControl1.MarkChangedLines ? @"true" : @"false") + "</markchangedlines>";
			settXml += "<marklinewrapping>" +  (editControl1.MarkLineWrapping ? @"true" : @"false") + "</marklinewrapping>";
			settXml += "<markwrappedlines>" +  (editControl1.MarkWrappedLines ? @"true" : @"false") + "</markwrappedlines>";
			settXml += "<indentguideline>" +  (editControl1.ShowIndentationGuidelines ? @"true" : @"false") + "</indentguideline>";
			settXml += "<indentationblockborders>" +  (editControl1.ShowIndentationBlockBorders ? @"true" : @"false") + "</indentationblockborders>";
			settXml += "<outliningcollapsers>" +  (editControl1.ShowOutliningCollapsers ? @"true" : @"false") + "</outliningcollapsers>";
			settXml += "<transparentselection>" +  (editControl1.TransparentSelection ? @"true" : @"false") + "</transparentselection>";
			settXml += "<horizontalscroller>" +  (editControl1.ShowHorizontalScroller ? @"true" : @"false") + "</horizontalscroller>";
			settXml += "<verticalscroller>" +  (editControl1.ShowVerticalScroller ? @"true" : @"false") + "</verticalscroller>";
			settXml += "<xpstyle>" +  (editControl1.UseXPStyle ? @"true" : @"false") + "</xpstyle>";
			settXml += "<virtualspacemode>" +  (editControl1.VirtualSpaceMode ? @"true" : @"false") + "</virtualspacemode>";
			settXml += "<insertmode>" +  (editControl1.InsertMode ? @"true" : @"false") + "</insertmode>";
			settXml += "<whitespaces>" +  (editControl1.ShowWhitespaces ? @"true" : @"false") + "</whitespaces>";
			settXml += "<groupundo>" +  (editControl1.GroupUndo ? @"true" : @"false") + "</groupundo>";
			settXml += "<usetabs>" +  (editControl1.UseTabs ? @"true" : @"false") + "</usetabs>";
			settXml += "<tabstop>" +  (editControl1.UseTabStops ? @"true" : @"false") + "</tabstop>";
			settXml += "<tabsize>" +  editControl1.TabSize.ToString() + "</tabsize>";
			settXml += "<autoindent>" +  editControl1.AutoIndentMode.ToString() + "</autoindent>";
			
			settXml += "</settings>";
			settings = settXml;
			return settXml;
		}

		public string settings="";
		/// <summary>
		/// All these items share menuValidate_Click, which dispatches on each item's Tag, so every
		/// Tag set in InitializeComponent needs a matching case in menuClick.
		/// </summary>
		private void AddMenuHandlers()
		{
            fileValidate.Click +=new EventHandler(this.menuValidate_Click);
            fileSave.Click +=new EventHandler(this.menuValidate_Click);
            filePrint.Click +=new EventHandler(this.menuValidate_Click);
            filePrintPreview.Click +=new EventHandler(this.menuValidate_Click);
            fileExit.Click +=new EventHandler(this.menuValidate_Click);
            fileSaveAs.Click +=new EventHandler(this.menuValidate_Click);
            fileImport.Click +=new EventHandler(this.menuValidate_Click);
            helpRules.Click +=new EventHandler(this.menuValidate_Click);
            helpFunctions.Click +=new EventHandler(this.menuValidate_Click);
            toolsPreferences.Click +=new EventHandler(this.menuValidate_Click);
            toolsOptions.Click +=new EventHandler(this.menuValidate_Click);
            insertFunction.Click +=new EventHandler(this.menuValidate_Click);
            insertCubeRef.Click +=new EventHandler(this.menuValidate_Click);
            viewAutoIndentSmart.Click +=new EventHandler(this.menuValidate_Click);
            viewAutoIndentNone.Click +=new EventHandler(this.menuValidate_Click);
            viewAutoIndentBlock.Click +=new EventHandler(this.menuValidate_Click);
            viewLineNumbers.Click +=new EventHandler(this.menuValidate_Click);
            viewCollapseAll.Click +=new EventHandler(this.menuValidate_Click);
            viewExpandAll.Click +=new EventHandler(this.menuValidate_Click);
            viewToolbar.Click +=new EventHandler(this.menuValidate_Click);
            viewControlObjects.Click +=new EventHandler(this.menuValidate_Click);
            viewToolTips.Click +=new EventHandler(this.menuValidate_Click);
            viewAutoCompletes.Click +=new EventHandler(this.menuValidate_Click);
            viewStatusBar.Click +=new EventHandler(this.menuValidate_Click);
            viewWrap.Click +=new EventHandler(this.menuValidate_Click);
            editClearBookmarks.Click +=new EventHandler(this.menuValidate_Click);
            editCopy.Click +=new EventHandler(this.menuValidate_Click);
            editCut.Click +=new EventHandler(this.menuValidate_Click);
            editDelete.Click +=new EventHandler(this.menuValidate_Click);
            editFindNext.Click +=new EventHandler(this.menuValidate_Click);
            editFindReplace.Click +=new EventHandler(this.menuValidate_Click);
            editFind.Click +=new EventHandler(this.menuValidate_Click);
            editGoto.Click +=new EventHandler(this.menuValidate_Click);
            editIndent.Click +=new EventHandler(this.menuValidate_Click);
            editNextBookmark.Click +=new EventHandler(this.menuValidate_Click);
            editPaste.Click +=new EventHandler(this.menuValidate_Click);
            editPrevBookmark.Click +=new EventHandler(this.menuValidate_Click);
            editRedo.Click +=new EventHandler(this.menuValidate_Click);
            editSelectAll.Click +=new EventHandler(this.menuValidate_Click);
            editToggleBookmark.Click +=new EventHandler(this.menuValidate_Click);
            editBlockComment.Click +=new EventHandler(this.menuValidate_Click);
            editBlockUncomment.Click +=new EventHandler(this.menuValidate_Click);
            editUndo.Click +=new EventHandler(this.menuValidate_Click);
            editUnindent.Click +=new EventHandler(this.menuValidate_Click);
		}
		private void LocalizeToolbar()
		{
			// One failed lookup ends the whole block, leaving the remaining tooltips with their
			// designer text.
			try 
			{
				tbbImport.ToolTipText		= resMgr.GetString("LABEL_TB_IMPORT_TOOLTIP");
				tbbSave.ToolTipText		= resMgr.GetString("LABEL_TB_SAVE_TOOLTIP");
				tbbCompile.ToolTipText	= resMgr.GetString("LABEL_TB_COMPILE_TOOLTIP");
				tbbCubeRef.ToolTipText  = resMgr.GetString("LABEL_TB_CUBEREF_TOOLTIP");
				tbbFunction.ToolTipText	= resMgr.GetString("LABEL_TB_FUNCTION_TOOLTIP");
				tbbBrackets.ToolTipText	= resMgr.GetString("LABEL_TB_BRACKETS_TOOLTIP");
				tbbCut.ToolTipText		= resMgr.GetString("LABEL_TB_CUT_TOOLTIP");
				tbbCopy.ToolTipText		= resMgr.GetString("LABEL_TB_COPY_TOOLTIP");
				tbbPaste.ToolTipText	= resMgr.GetString("LABEL_TB_PASTE_TOOLTIP");
				tbbDelete.ToolTipText   = resMgr.GetString("LABEL_TB_DELETE_TOOLTIP");
				tbbClear.ToolTipText	= resMgr.GetString("LABEL_TB_CLEAR_TOOLTIP");
				tbbUndo.ToolTipText		= resMgr.GetString("LABEL_TB_UNDO_TOOLTIP");
				tbbRedo.ToolTipText		= resMgr.GetString("LABEL_TB_REDO_TOOLTIP");
				tbbIndent.ToolTipText	= resMgr.GetString("LABEL_TB_INDENT_TOOLTIP");
				tbbUnindent.ToolTipText	= resMgr.GetString("LABEL_TB_UNINDENT_TOOLTIP");
				tbbFind.ToolTipText		= resMgr.GetString("LABEL_TB_FIND_TOOLTIP");
				tbbPrint.ToolTipText	= resMgr.GetString("LABEL_TB_PRINT_TOOLTIP");
				tbbHelp.ToolTipText		= resMgr.GetString("LABEL_TB_HELP_TOOLTIP");
			}
			catch (Exception)
			{ }
		}
		private void LocalizeMainMenu()
		{
			// Like LocalizeToolbar, an exception skips every caption after it.
			try 
			{
				fileMenu.Text				= resMgr.GetString("MENU_FILE");
				fileMenu.Tooltip				= resMgr.GetString("LABEL_FILEMENU_TOOLTIP");
				fileExit.Text							= resMgr.GetString("MENU_FILE_EXIT");
				fileExit.Tooltip						= resMgr.GetString("LABEL_FILEMENU_EXIT_TOOLTIP");
				fileImport.Text							= resMgr.GetString("MENU_FILE_IMPORT");
				fileImport.Tooltip						= resMgr.GetString("LABEL_FILEMENU_IMPORT_TOOLTIP");
				fileSave.Text							= resMgr.GetString("MENU_FILE_SAVE");
				fileSave.Tooltip						= resMgr.GetString("LABEL_FILEMENU_SAVE_TOOLTIP");
				fileSaveAs.Text							= resMgr.GetString("MENU_FILE_SAVEAS");
				fileSaveAs.Tooltip						= resMgr.GetString("LABEL_FILEMENU_SAVEAS_TOOLTIP");
				filePrint.Text							= resMgr.GetString("MENU_FILE_PRINT");
				filePrint.Tooltip						= resMgr.GetString("LABEL_FILEMENU_PRINT_TOOLTIP");
				filePrintPreview.Text					= resMgr.GetString("MENU_FILE_PRINTPREVIEW");
				filePrintPreview.Tooltip				= resMgr.GetString("LABEL_FILEMENU_PRINTPREVIEW_TOOLTIP");
				fileValidate.Text						= resMgr.GetString("MENU_FILE_CHECK_SYNTAX");
				fileValidate.Tooltip					= resMgr.GetString("LABEL_FILEMENU_CHECKSYNTAX_TOOLTIP");
				
				editMenu.Text				= resMgr.GetString("MENU_EDIT");
				editMenu.Tooltip				= resMgr.GetString("LABEL_EDITMENU_TOOLTIP");

				editUndo.Text							= resMgr.GetString("MENU_EDIT_UNDO");
				editUndo.Tooltip							= resMgr.GetString("LABEL_EDITMENU_UNDO_TOOLTIP");
				editRedo.Text							= resMgr.GetString("MENU_EDIT_REDO");
				editRedo.Tooltip							= resMgr.GetString("LABEL_EDITMENU_REDO_TOOLTIP");
				editCut.Text								= resMgr.GetString("MENU_EDIT_CUT");
				editCut.Tooltip							= resMgr.GetString("LABEL_EDITMENU_CUT_TOOLTIP");
				editPaste.Text							= resMgr.GetString("MENU_EDIT_PASTE");
				editPaste.Tooltip						= resMgr.GetString("LABEL_EDITMENU_PASTE_TOOLTIP");
				editCopy.Text							= resMgr.GetString("MENU_EDIT_COPY");
				editCopy.Tooltip							= resMgr.GetString("LABEL_EDITMENU_COPY_TOOLTIP");
				editDelete.Text							= resMgr.GetString("MENU_EDIT_DELETE");
				editDelete.Tooltip						= resMgr.GetString("LABEL_EDITMENU_DELETE_TOOLTIP");
				editSelectAll.Text						= resMgr.GetString("MENU_EDIT_SELECT_ALL");
				editSelectAll.Tooltip					= resMgr.GetString("LABEL_EDITMENU_SELECT_ALL_TOOLTIP");
				editFindReplace.Text						= resMgr.GetString("MENU_EDIT_FIND_REPLACE");
				editFindReplace.Tooltip					= resMgr.GetString("LABEL_EDITMENU_FIND_REPLACE_TOOLTIP");
				editFind.Text							= resMgr.GetString("MENU_EDIT_FIND");
				editFind.Tooltip							= resMgr.GetString("LABEL_EDITMENU_FIND_TOOLTIP");
				editFindNext.Text						= resMgr.GetString("MENU_EDIT_FIND_NEXT");
				editFindNext.Tooltip						= resMgr.GetString("LABEL_EDITMENU_FIND_NEXT_TOOLTIP");
				editToggleBookmark.Text					= resMgr.GetString("MENU_EDIT_TOGGLE_BOOKMARK");
				editToggleBookmark.Tooltip				= resMgr.GetString("LABEL_EDITMENU_TOGGLE_BOOKMARK_TOOLTIP");
				editNextBookmark.Text					= resMgr.GetString("MENU_EDIT_NEXT_BOOKMARK");
				editNextBookmark.Tooltip					= resMgr.GetString("LABEL_EDITMENU_NEXT_BOOKMARK_TOOLTIP");
				editPrevBookmark.Text					= resMgr.GetString("MENU_EDIT_PREVIOUS_BOOKMARK");
				editPrevBookmark.Tooltip					= resMgr.GetString("LABEL_EDITMENU_PREVIOUS_BOOKMARK_TOOLTIP");
				editClearBookmarks.Text					= resMgr.GetString("MENU_EDIT_CLEAR_ALL_BOOKMARKS");
				editClearBookmarks.Tooltip				= resMgr.GetString("LABEL_EDITMENU_CLEAR_ALL_BOOKMARKS_TOOLTIP");
				editBlockComment.Text					= resMgr.GetString("MENU_EDIT_COMMENT_SELECTION");
				editBlockComment.Tooltip					= resMgr.GetString("LABEL_EDITMENU_COMMENT_SELECTION_TOOLTIP");
				editBlockUncomment.Text					= resMgr.GetString("MENU_EDIT_UNCOMMENT_SELECTION");
				editBlockUncomment.Tooltip				= resMgr.GetString("LABEL_EDITMENU_UNCOMMENT_SELECTION_TOOLTIP");
				editIndent.Text							= resMgr.GetString("MENU_EDIT_INDENT");
				editIndent.Tooltip						= resMgr.GetString("LABEL_EDITMENU_INDENT_TOOLTIP");
				editUnindent.Text						= resMgr.GetString("MENU_EDIT_UNINDENT");	
				editUnindent.Tooltip						= resMgr.GetString("LABEL_EDITMENU_UNINDENT_TOOLTIP");
				editGoto.Text							= resMgr.GetString("MENU_EDIT_GOTO");
				editGoto.Tooltip							= resMgr.GetString("LABEL_EDITMENU_GOTO_TOOLTIP");
				
				viewMenu.Text				= resMgr.GetString("MENU_VIEW");
				viewMenu.Tooltip				= resMgr.GetString("LABEL_VIEWMENU_TOOLTIP");
				viewWrap.Text								= resMgr.GetString("MENU_VIEW_WORDWRAP");
				viewWrap.Tooltip							= resMgr.GetString("LABEL_VIEWMENU_WORDWRAP_TOOLTIP");
				viewLineNumbers.Text						= resMgr.GetString("MENU_VIEW_LINE_NUMBERS");
				viewLineNumbers.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_LINE_NUMBERS_TOOLTIP");
				viewToolTips.Text							= resMgr.GetString("MENU_VIEW_FUNCTION_TOOLTIPS");
				viewToolTips.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_FUNCTION_TOOLTIPS_TOOLTIP");
				viewAutoCompletes.Text						= resMgr.GetString("MENU_VIEW_AUTOCOMPLETE");
				viewAutoCompletes.Tooltip					= resMgr.GetString("LABEL_VIEWMENU_AUTOCOMPLETES_TOOLTIP");
				viewStatusBar.Text							= resMgr.GetString("MENU_VIEW_STATUSBAR");
				viewStatusBar.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_STATUSBAR_TOOLTIP");
				viewToolbar.Text							= resMgr.GetString("MENU_VIEW_TOOLBAR");
				viewToolbar.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_TOOLBAR_TOOLTIP");
				viewControlObjects.Text			= resMgr.GetString("MENU_VIEW_CONTROL_OBJECTS");
				viewControlObjects.Tooltip		= resMgr.GetString("LABEL_VIEWMENU_CONTROL_OBJECTS_TOOLTIP");
				
				viewAutoIndentParent.Text = resMgr.GetString("MENU_VIEW_AUTO_INDENT");
				viewAutoIndentParent.Tooltip		= resMgr.GetString("LABEL_VIEWMENU_AUTOINDENT_PARENT_TOOLTIP");
				viewExpandAll.Text							= resMgr.GetString("MENU_VIEW_EXPAND_ALL_REGIONS");
				viewExpandAll.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_EXPAND_ALL_TOOLTIP");
				viewCollapseAll.Text						= resMgr.GetString("MENU_VIEW_COLLAPSE_ALL_REGIONS");
				viewCollapseAll.Tooltip						= resMgr.GetString("LABEL_VIEWMENU_COLLAPSE_ALL_TOOLTIP");
				
				insertMenu.Text				= resMgr.GetString("MENU_INSERT");
				insertMenu.Tooltip				= resMgr.GetString("LABEL_INSERTMENU_TOOLTIP");
				insertFunction.Text						= resMgr.GetString("MENU_INSERT_FUNCTION");
				insertFunction.Tooltip					= resMgr.GetString("LABEL_INSERTMENU_FUNCTION_TOOLTIP");
				insertCubeRef.Text						= resMgr.GetString("MENU_INSERT_CUBE_REFERENCE");
				insertCubeRef.Tooltip					= resMgr.GetString("LABEL_INSERTMENU_CUBEREF_TOOLTIP");				
				
				toolsMenu.Text				= resMgr.GetString("MENU_TOOLS");	
				toolsMenu.Tooltip				= resMgr.GetString("LABEL_TOOLSMENU_TOOLTIP");	
				toolsOptions.Text						= resMgr.GetString("MENU_TOOLS_OPTIONS");			
				toolsOptions.Tooltip					= resMgr.GetString("LABEL_TOOLSMENU_OPTIONS_TOOLTIP");			
				toolsPreferences.Text					= resMgr.GetString("MENU_TOOLS_PREFERENCES");	
				toolsPreferences.Tooltip				= resMgr.GetString("LABEL_TOOLSMENU_PREFERENCES_TOOLTIP");	
				
				helpMenu.Text				= resMgr.GetString("MENU_HELP");	
				helpMenu.Tooltip				= resMgr.GetString("LABEL_HELPMENU_TOOLTIP");	
				helpRules.Text							= resMgr.GetString("MENU_HELP_RULES_EDITOR");	
				helpRules.Tooltip						= resMgr.GetString("LABEL_HELPMENU_RULES_TOOLTIP");	
				helpFunctions.Text						= resMgr.GetString("MENU_HELP_RULES_FUNCTIONS");	
				helpFunctions.Tooltip					= resMgr.GetString("LABEL_HELPMENU_FUNCTIONS_TOOLTIP");

			}
			catch (Exception) 
			{}
		}
		/// <summary>
		/// Dispatches on each button's Tag string; tags with no case, such as "rhs" on the
		/// drop-down, do nothing here, and the drop-down's menu items have their own Click
		/// handlers.
		/// </summary>
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			/* as soon as you click outside the editor the intellisense
			 * is closed. 
			 * */
			if ( editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			switch ( e.Button.Tag.ToString()) 
			{
				case "Import":
					// Import replaces the editor text from a file without sending anything to the
					// server; the text is then marked unchanged, so saving it needs a new edit.
					if ( System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
						resMgr.GetString("WARNING_OVERWRITE_RULE"), resMgr.GetString("LABEL_IMPORT_RULE"),
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) )
					{
						openFileDialog1.DefaultExt = "rux";
						if ( System.Windows.Forms.DialogResult.OK == openFileDialog1.ShowDialog() ) 
						{
							if ( File.Exists(openFileDialog1.FileName) ) 
							{
								editControl1.LoadFile(openFileDialog1.FileName);
						
								editControl1.FlushChanges();
                                sessionModified = false;
							} 
							else 
							{
								System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_FILE_NOT_FOUND"));
							}
						}
						openFileDialog1.Dispose();
					}
					break;
				
				case "Save":
					this.Command_Save();
					break;

				case "Compile":
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
					try 
					{
						editControl1.CloseContextPrompt();
					} 
					catch (Exception) 
					{}
					ValidateRule(editControl1.Lines, hUser, hCube, false);
					break;

				// Inserts four characters and moves back three columns, leaving the caret just
				// after "["; the one-shot flag lets ContextChoiceOpen show the dimension list even
				// with autocompletes off.
				case "Brackets":
					editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, "[ ] ");
					editControl1.CurrentColumn = editControl1.CurrentColumn - 3;
					customCompleteInstance = true;
					editControl1.ShowContextChoice();
					break;
				
				case "Cut":
					editControl1.Cut();
					break;
				case "Copy":
					editControl1.Copy();
					break;
				case "Paste":
					try
					{
						editControl1.Paste();
					}
					catch (Exception exept)
					{
						Tm1ApiDef.Logger("Paste Error: " + exept.Message, Tm1ApiFuncs.LOG_WARN); 
					}
					break;
				case "Delete":
					// Deletes only an existing selection; with nothing selected this button does
					// nothing.
					if ( editControl1.Selection != null ) {
						editControl1.DeleteText(editControl1.Selection.Top, editControl1.Selection.Bottom);
					}
					break;
				case "Find":
					editControl1.ShowFindDialog();
					break;
				case "CubeRef":
					Insert_CubeRef();
					break;
				case "Function":
					Insert_Function();
					break;
				case "Help":
					ReUtils.CallHelp(this.baseHelpPath + editHelpTop);
					break;
				case "Print":
					editControl1.Print();
					break;
				case "Undo":
					this.Command_Undo();
					break;
				case "Redo":
					this.Command_Redo();
					break;
				case "Indent":
					editControl1.IndentSelection();
					break;
				case "Unindent":
					editControl1.OutdentSelection();
					break;
				default:
					break;
			}
		}

		/*
		 * right-click something in your region to construct
		 * a #region #endregion set.
		 * */
		private void regionContextMenu_Click(object sender, System.EventArgs e)
		{
			if (editControl1.Selection == null) 
			{
				return;
			}
			int top = editControl1.Selection.Start.VirtualLine;
			int topcol = editControl1.Selection.Start.VirtualColumn;
			int bot = editControl1.Selection.End.VirtualLine;
			int botcol = editControl1.Selection.End.VirtualColumn;

			int tmp = 0;
			int tmpcol = 0;
			// A selection made upwards or leftwards has its ends swapped, so top is the upper end.
			if (top > bot || (top == bot && topcol > botcol)) 
			{
				tmp = top;
				top = bot;
				bot = tmp;
				
				tmpcol = topcol;
				topcol = botcol;
				botcol = tmpcol;
			}

			// The lower end is written first, because inserting lines at the upper end would move
			// every position below it.
			editControl1.InsertText(bot,botcol,"\n#endregion\n");
			editControl1.InsertText(top,topcol,"\n#region\n");
		}

		/// <summary>
		/// Clicks on menu headers are ignored; only leaf items reach menuClick.
		/// </summary>
		private void menuValidate_Click(object sender, System.EventArgs e)
		{
			if ( sender is ParentBarItem) {
				return;
			}
			else this.menuClick(sender, e);
		}
		/// <summary>
		/// Dispatches on the clicked item's Tag; any Tag without a case shows the unknown-handler
		/// message.
		/// </summary>
		private void menuClick(object sender, System.EventArgs e)
		{
            BarItem myMenu = sender as BarItem; // we're already checking the type: 'ParentBarItem'
			string ss="";
			if ( editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			switch ( (string)myMenu.Tag) 
			{
				case "Check Syntax":
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
					try 
					{
						editControl1.CloseContextPrompt();
					} 
					catch (Exception) 
					{}
					ValidateRule(editControl1.Lines, hUser, hCube, false);
					break;
				case "Save":
					Command_Save();
					break;
				case "Save As":
					// Characters '/' and '\' in the short date become '_', so the suggested file
					// name is <cube>_<date>.rux.
					ss = System.DateTime.Now.ToShortDateString();
					ss = ss.Replace( '\\', '_');
					ss = ss.Replace( '/', '_');
					editControl1.FileName = CubeName+"_" + ss + ".rux";
					editControl1.SaveAs();
					break;
				case "Import":
					if ( System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
						resMgr.GetString("WARNING_OVERWRITE_RULE"), resMgr.GetString("LABEL_IMPORT_RULE"),
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) )
					{
						openFileDialog1.DefaultExt = "rux";
						if ( System.Windows.Forms.DialogResult.OK == openFileDialog1.ShowDialog() ) 
						{
							if ( File.Exists(openFileDialog1.FileName) ) 
							{
								editControl1.LoadFile(openFileDialog1.FileName);
						
								editControl1.FlushChanges();
                                sessionModified = false;
							} 
							else 
							{
								System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_FILE_NOT_FOUND"));
							}
						}
						openFileDialog1.Dispose();
					}
					break;
				// With changes, Yes saves to the server; a failed save then asks whether to exit
				// anyway, and No there keeps the editor open. Answering No to the first prompt
				// exits without saving. Leaving clears sessionModified, deletes the backup file
				// and closes the parent, which has to be a Form.
				case "Exit":
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
					try 
					{
						editControl1.CloseContextPrompt();
					} 
					catch (Exception) 
					{}
					if ( this.editControl1.IsModified || this.sessionModified)
					{
						if ( System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(resMgr.GetString("WARNING_TEXT_CHANGED"),
							resMgr.GetString("LABEL_RULES_EDITOR"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning)
							&& !ValidateRule(editControl1.Lines, hUser, hCube, true) )
						{
							if ( System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show(
								resMgr.GetString("ASK_EXIT_ANYWAY"), resMgr.GetString("LABEL_ERROR_IN_RULE"),
								System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) )
							{
								return;
							}
						}	
					}
					sessionModified = false;
					this.StopAutoSave();
					((Form)this.Parent).Close();
					break;
				case "Print":
					editControl1.Print();
					break;
				case "PrintPreview":
					if ( editControl1.Selection != null )
					{
						int top = editControl1.Selection.Start.VirtualLine;
						int topcol = editControl1.Selection.Start.VirtualColumn;
						int bot = editControl1.Selection.End.VirtualLine;
						int botcol = editControl1.Selection.End.VirtualColumn;
						int tmp = 0;
						int tmpcol = 0;
						if (top > bot) 
						{
							tmp = top;
							top = bot;
							bot = tmp;
							tmpcol = topcol;
							topcol = botcol;
							botcol = tmpcol;
						}
					}

					editControl1.PrintPreview();
					break;
				case "Undo":
					this.Command_Undo();
					break;
				case "Redo":
					this.Command_Redo();
					break;
				case "Cut":
					editControl1.Cut();
					break;
				case "Copy":
					editControl1.Copy();
					break;
				case "Paste":
					try 
					{
						editControl1.Paste();
					}
					catch (Exception exept)
					{
						Tm1ApiDef.Logger("Paste Error: " + exept.Message, Tm1ApiFuncs.LOG_ERROR);
					}
					break;
				case "Clear":
					System.Windows.Forms.DialogResult result;
					result = System.Windows.Forms.MessageBox.Show(resMgr.GetString("WARNING_CLEAR_ALL"), resMgr.GetString("WARNING_WARNING"), 
						System.Windows.Forms.MessageBoxButtons.YesNo);
					if ( result == System.Windows.Forms.DialogResult.Yes )
					{
						editControl1.DeleteAll();
					}
					break;
				case "Select All":
					editControl1.SelectAll();
					break;
				case "Delete":
					try 
					{
						if ( editControl1.Selection != null ) {
							editControl1.DeleteText(editControl1.Selection.Top, editControl1.Selection.Bottom);
						}						
						editControl1.Focus();
					}
					catch (Exception exept)
					{
						Tm1ApiDef.Logger("Delete Error: " + exept.Message, Tm1ApiFuncs.LOG_ERROR);
					}
					break;
				case "Delete All":
					editControl1.DeleteAll();
					break;
				case "Find...":
					editControl1.Focus();
					editControl1.ShowFindDialog();
					break;
				case "Find Next":
					editControl1.FindNext();
					editControl1.Focus();
					break;
				case "Find / Replace...":
					editControl1.ShowReplaceDialog();
					break;
				case "Goto Line...":
					editControl1.ShowGoToDialog();
					editControl1.Focus();
					break;
				case "Next Bookmark":
					editControl1.BookmarkNext();
					editControl1.Focus();
					break;
				case "Previous Bookmark":
					editControl1.BookmarkPrevious();
					editControl1.Focus();
					break;
				// Adds a bookmark when the line has none; otherwise the editor's own toggle
				// handles the existing one.
				case "Toggle Bookmark":
					if ( editControl1.BookmarkGet(editControl1.CurrentLine) == null)
					{
						editControl1.BookmarkAdd(editControl1.CurrentLine);
					}
					else
					{
						editControl1.BookmarkToggle();
					}
					break;
				case "Add Bookmark":
					editControl1.BookmarkAdd(editControl1.CurrentLine);
					break;
				case "Remove Bookmark":
					editControl1.BookmarkToggle();
					break;
				case "Clear All Bookmarks":
					editControl1.BookmarkClear();
					break;
				// Chooses by the first character of the selected text: a leading '#' uncomments,
				// anything else comments.
				case "Toggle Comment":
					if ( editControl1.Selection != null && 
						editControl1.Selection.Start != null &&
						editControl1.Selection.End != null ){
						String txt = editControl1.Selection.ToString();
						if ( txt[0] == '#' ) 
						{
							editControl1.UncommentSelection();
						}
						else 
						{
							editControl1.CommentSelection();
						}
					}
					break;
				case "Comment Selection":
					if ( editControl1.Selection != null && 
						editControl1.Selection.Start != null &&
						editControl1.Selection.End != null ){
							editControl1.CommentSelection();					
					}
					break;
				case "Uncomment Selection":
					if ( editControl1.Selection != null && 
						editControl1.Selection.Start != null &&
						editControl1.Selection.End != null ){
							editControl1.UncommentSelection();					
					}
					break;
				case "Indent":
					editControl1.IndentSelection();
					break;
				case "Un-Indent":
					editControl1.OutdentSelection();
					break;
				// Each toggle reads the new editor state back into the check mark so menu and
				// editor stay in step.
				case "Word Wrap":
					editControl1.WordWrap = !editControl1.WordWrap;
					myMenu.Checked = editControl1.WordWrap;
					editControl1.Refresh();
					break;
				// The three indent cases uncheck the other two items by position: View has to stay
				// the third top-level item and Auto-indent the ninth View item, with None, Block
				// and Smart in that order, as built in InitializeComponent.
				case "Smart":
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Smart;
					myMenu.Checked = true;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[0].Checked = false;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[1].Checked = false;				
					break;
				
				case "Block":
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.Block;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[0].Checked = false;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[2].Checked = false;
					myMenu.Checked = true;
					break;
				case "None":
					editControl1.AutoIndentMode = Syncfusion.Windows.Forms.Edit.Enums.AutoIndentMode.None;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[1].Checked = false;
					((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			((Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)this.xpToolBar1.Items[2]).Items[8] ).
						Items[2].Checked = false;				
					myMenu.Checked = true;
					break;
				case "Line Numbers":
					editControl1.ShowLineNumbers = !editControl1.ShowLineNumbers;
					myMenu.Checked = editControl1.ShowLineNumbers;
					editControl1.Refresh();
					break;
				case "Function Tooltips":
					showToolTips = !showToolTips;
					myMenu.Checked = showToolTips;
					break;
				case "Autocomplete":
					showAutoCompletes = !showAutoCompletes;
					myMenu.Checked = showAutoCompletes;
					break;
				case "Toolbar":
					toolBar1.Visible = !(toolBar1.Visible);
					myMenu.Checked = toolBar1.Visible;
					break;
				case "Control Objects":
					showControlObjects = !showControlObjects;
					myMenu.Checked = showControlObjects;
					break;
				case "Collapse All Regions":
					editControl1.CollapseAll();
					break;
				case "Expand All Regions":
					editControl1.ExpandAll();
					break;
				case "Status Bar":
					editControl1.StatusBarSettings.Visible = !editControl1.StatusBarSettings.Visible;
					myMenu.Checked = editControl1.StatusBarSettings.Visible;
					editControl1.Refresh();
					break;
				case "Function":
					Insert_Function();
					break;
				case "Cube Reference":
					Insert_CubeRef();
					break;
				// settings is refreshed first so the dialog starts from the current state; on OK,
				// ReColor re-reads the preferences file, so changes reach the editor through that
				// file.
				case "Preferences...":
					this.GetSettings();
					FormatsDialog fd = new FormatsDialog(settings);
					fd.SetBaseHelpPath = baseHelpPath;
					DialogResult r = fd.ShowDialog(this.Parent);
					if (r == System.Windows.Forms.DialogResult.OK)
					{
						ReColor();
					}
					fd.Dispose();
					break;
				case "Options...":					
					Syncfusion.Windows.Forms.Edit.Dialogs.Options.ControlOptions opts =
						new Syncfusion.Windows.Forms.Edit.Dialogs.Options.ControlOptions(editControl1);
					// Disables three controls of the library's options dialog by their nested
					// positions, which ties these lines to that dialog's layout.
					opts.Controls[1].Controls[4].Controls[4].Enabled = false;
					opts.Controls[1].Controls[4].Controls[1].Enabled = false;
					opts.Controls[1].Controls[2].Controls[1].Enabled = false; 
							
					opts.ShowDialog();
					opts.Dispose();

					// The dialog can change these editor properties, so the matching View check
					// marks are copied back from the editor.
					viewStatusBar.Checked = editControl1.StatusBarSettings.Visible;
					viewLineNumbers.Checked = editControl1.ShowLineNumbers;
					viewWrap.Checked = editControl1.WordWrap;
					editControl1.Refresh();
					break;
				case "Rules Editor":
					ReUtils.CallHelp(baseHelpPath + editHelpTop);
					break;
				case "Rules Functions":				
					ReUtils.CallHelp(baseHelpPath + ruleHelpTop);
					break;
				case "Cancel":
					break;
				default:
					System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_UNKNOWN_HANDLER"));
					break;
			}
		}
		/// <summary>
		/// Repeats Init's configuration load: the embedded XML merged with the user's preferences
		/// file, then applied as "TM1Rule". Errors are only logged, leaving the previous colors in
		/// place.
		/// </summary>
		private void ReColor()
		{
			try {
				/* reload the new format settings from the preferences dialog: */

				//Load XML Configure we need to load through the stream 
				Stream intellisenseSchemaStream = Assembly.GetExecutingAssembly().
					GetManifestResourceStream("Lanrovan.Controls.LanrovanEditConfig.xml");
				XmlDocument schemaDoc = new XmlDocument();
				schemaDoc.Load(intellisenseSchemaStream);
				intellisenseSchemaStream.Close();
				MergeUserConfig(ref schemaDoc);

				editControl1.Configurator.Open(schemaDoc);
				editControl1.ApplyConfiguration("TM1Rule");

			} catch (Exception e) {
				Tm1ApiDef.Logger("Error loading formats xml file:" + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}
		}
		private void ValidateText()
		{
			System.Windows.Forms.MessageBox.Show("ValidateText Event");
			Console.WriteLine("Text validated");
		}
		/// <summary>
		/// Returns a new collection with each entry lowercased; the input is not changed.
		/// </summary>
		private StringCollection CastLower(StringCollection stringCollection)
		{
			StringCollection newList = new StringCollection();
			foreach(string i in stringCollection)
			{
				newList.Add(i.ToLower());
			}
			return newList;
		}
		/// <summary>
		/// Writes the current editor text to the backup path each interval; a failed write is
		/// logged and retried on the next tick.
		/// </summary>
		private void timerAutoSave_Tick(object sender, System.EventArgs e)
		{
			try 
			{
				editControl1.SaveFile(autoBackupFilePath);
			} catch ( Exception) 
			{
                Tm1ApiDef.Logger("TM1 Rule Editor: Backup file not saved", Tm1ApiFuncs.LOG_WARN);
			}
		}
	
		/// <summary>
		/// Runs on the tick after a list pick cancelled its own insert. The timer is stopped first,
		/// so one pick opens the subset editor once, and the chosen dimension is read and cleared
		/// before the modal editor opens.
		/// </summary>
		private void subsetEditorTimer_Tick(object sender, System.EventArgs e)
		{
			string tmpdim = subsetEditorDimension;
			subsetEditorDimension = "";
			editControl1.ContextChoiceController.Items.Clear();
			editControl1.CloseContextChoice();
			subsetEditorTimer.Stop();
			try 
			{
				editControl1.CloseContextPrompt();
			} 
			catch (Exception) 
			{}
			string subsetName = Tm1ApiDef.OpenSubsetEditor(ServerName, tmpdim,false);
			subsetName = subsetName.Trim();
			string strTemp = "";
			// A blank result means no subset was chosen, and nothing is inserted.
			if ("" != subsetName ) 
			{
				// When the lexem before the caret ends with a quote, ", " is placed in front, so
				// after 'Actual' the insertion reads 'Actual', <subset>.
				if ( editControl1.CurrentColumn > 0 ) 
				{
					ILexemLine line = editControl1.GetLine(editControl1.CurrentLine);
					ILexem lex = line.FindLexemByColumn(editControl1.CurrentColumn-1);
					if ( lex.Text.Length > 0 ) 
					{
						char t = lex.Text[lex.Text.Length-1];
						if ( '\'' == t) 
						{
							strTemp += ", ";
						}
					}
				}
				strTemp += subsetName;
				// In dynamicvalue mode the word under the caret is deleted first, so the subset
				// name replaces it rather than joining it.
				if ( String.Compare(specialMode, "dynamicvalue", true) == 0) 
				{
					CoordinatePoint end = ((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
						editControl1.GetCurrentWordColumn() +
						editControl1.GetCurrentWord().Length);
					CoordinatePoint begin = ((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
						editControl1.GetCurrentWordColumn());
					editControl1.DeleteText(begin,end);
				} 
				editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, strTemp);
			}
			specialMode = "";
		}
		/// <summary>
		/// Runs once after an edit: finds the "Errors" and "DynamicValues" formats of the TM1Rule
		/// language, then colors every lexem that starts with "!" with DynamicValues colors when
		/// the rest names a cube dimension, or with Errors colors when it does not.
		/// </summary>
		private void dimensionCheckTimer_Tick(object sender, System.EventArgs e)
		{
			this.dimensionCheckTimer.Stop();
			// The list is fetched on the first check only; DB_Refresh reloads it after the server
			// changes.
			if ( this.dimList == null )
			{
				dimList = Tm1ApiDef.GetDims(_cubeName, this.UserHandle, this.ServerHandle);
			}
			StringCollection dimList_lower = CastLower(dimList); 
			try 
			{
				ILexemLine line;
				Format temp = null;
				Format tempDimValue = null;
				
				foreach (FormatManager manager in editControl1.Languages) 
				{
					if (manager.ToString().Trim() == "TM1Rule") 
					{
						temp = manager["Errors"] as Format;
						if (temp.XmlFont.ToLower().IndexOf("underline") > 0)
						{
							temp.UnderlineStyle = Syncfusion.Windows.Forms.Edit.Enums.UnderlineStyle.Solid;
						}
						tempDimValue = manager["DynamicValues"] as Format;
						break;
					}
				}
				// Editor lines are numbered from 1 here, so the loop runs to Lines.Length
				// inclusive.
				for(int i = 1; i <= editControl1.Lines.Length; i++) 
				{
					line = editControl1.GetLine(i);	
					foreach (ILexem lex in line.LineLexems) 
					{
						string strval = "";
						if (lex.Text.Trim().StartsWith("!")){
							strval = lex.Text.Trim().Substring(1);
							System.Drawing.Color currentBackColor = System.Drawing.Color.FromName(tempDimValue.XmlBackColor);
							System.Drawing.Color currentBorderColor = System.Drawing.Color.FromName(tempDimValue.XmlBorderColor);
							System.Drawing.Color currentFontColor = System.Drawing.Color.FromName(tempDimValue.XmlFontColor);
							if ( strval.EndsWith("@") ) 
							{
								strval = strval.Substring(0, strval.Length-2).Trim();
							}
							// Compared against the lowercased list, so "!region" and "!Region"
							// both match a dimension named Region.
							if ( !dimList_lower.Contains(strval.ToLower()) )
							{
								System.Drawing.Color errorBackColor = System.Drawing.Color.FromName(temp.XmlBackColor);
								System.Drawing.Color errorBorderColor = System.Drawing.Color.FromName(temp.XmlBorderColor);
								System.Drawing.Color errorFontColor = System.Drawing.Color.FromName(temp.XmlFontColor);
								// The lexem is selected only to give the coloring calls a range,
								// and the selection is reset afterwards.
								editControl1.SetSelection(lex.Column, i, lex.Column + lex.Length, i);
								editControl1.SetSelectionBackColor(editControl1.RegisterBackColorFormat(
									errorBackColor, errorBorderColor));
								editControl1.SetTextColor(editControl1.Selection.Start,editControl1.Selection.End,errorFontColor);
								editControl1.SetUnderline(editControl1.Selection.Start,editControl1.Selection.End,temp);
								editControl1.ResetSelection();
							} 
							else
							{
								editControl1.SetSelection(lex.Column, i, lex.Column + lex.Length, i);
								editControl1.SetSelectionBackColor(editControl1.RegisterBackColorFormat(
									currentBackColor, currentBorderColor));
								editControl1.SetTextColor(editControl1.Selection.Start,editControl1.Selection.End,currentFontColor);
								editControl1.SetUnderline(editControl1.Selection.Start,editControl1.Selection.End,tempDimValue);
								editControl1.ResetSelection();

							}
						}
					}//foreach
				}
			}
			catch (Exception ex)
			{ Tm1ApiDef.Logger("Inline syntax error: " + ex.Message, Tm1ApiFuncs.LOG_ERROR); } 
		}
		/// <summary>
		/// True from the moment a list item is inserted until the next key or list opening, so
		/// TextChanged ignores the text the insert adds.
		/// </summary>
		private bool replacing;
		/// <summary>
		/// Decides whether the completion list may open. Autocompletes off cancels unless the
		/// one-shot flag was set; a caret in column 0 cancels; any exception cancels. customTagVal
		/// gets the lexem just before the caret.
		/// </summary>
		private void editControl1_ContextChoiceBeforeOpen(object sender, System.ComponentModel.CancelEventArgs e)
		{
			replacing = false;
			try 
			{
				if (!showAutoCompletes && !customCompleteInstance)
				{
					customCompleteInstance = false;
					e.Cancel = true;
					return;
				}
				// The one-shot permission is used up here whether or not the list opens.
				customCompleteInstance = false;
				ILexemLine line = editControl1.GetLine(editControl1.CurrentLine);
				ILexem lexAtCaret = line.FindLexemByColumn(editControl1.CurrentColumn);
				customTagVal = "";
				int left = 0;

				if ( editControl1.CurrentColumn > 0 ) 
				{
					ILexem lexPriorToCaret = line.FindLexemByColumn(editControl1.CurrentColumn-1);
					if (lexPriorToCaret != null )
					{
						left = lexPriorToCaret.Config.ID;
						customTagVal = lexPriorToCaret.Text;
						if ( left == 330055 )  // hack for the colors in the rule editor
						{
							e.Cancel = true;
							return;
						}
						/* hack, lexPriorInstance is not finding the lexem preceding the quotes,
						 * so we use GetWord() (now tagVal).  set the cancel text to "asdf".
						 * then it should allow pattern selection.
						 * */
						if ( lexPriorToCaret.Text == "asdf")
						{
							customTagVal = lexPriorToCaret.Text;
							e.Cancel = false;
						}

						if ( String.Compare(lexPriorToCaret.Text, "dimension", true) == 0 
							|| String.Compare(lexPriorToCaret.Text, "element", true) == 0 
							|| String.Compare(lexPriorToCaret.Text, "element1", true) == 0 
							|| String.Compare(lexPriorToCaret.Text, "attribute", true) == 0 
							|| String.Compare(lexPriorToCaret.Text,"cube", true) == 0 )
						{
							e.Cancel = false;
						} 
					} 
				} 
				else 
				{
					e.Cancel = true;
				}
			}
			catch (Exception ex)
			{
				Tm1ApiDef.Logger("ContextChoiceBeforeOpen handler error: " + ex.Message, Tm1ApiFuncs.LOG_TRACE);
				e.Cancel = true;
			}
		}
		
		private void editControl1_ContextChoiceItemSelected(Syncfusion.Windows.Forms.Edit.Interfaces.IContextChoiceController sender, Syncfusion.Windows.Forms.Edit.ContextChoiceItemSelectedEventArgs e)
		{
		}
		
		/// <summary>
		/// Returns the index of the last "(" lexem in the line, or -1 when there is none; for
		/// lexems DB, (, 'x', ( it returns 3.
		/// </summary>
		private int GetContextPromptCharIndex(ILexemLine line)
		{
			int index = -1;
			for (int i = 0; i < line.LineLexems.Count; i++) 
			{
				ILexem lex = line.LineLexems[i] as ILexem;
				if ( lex.Text == "(" )
				{
					index = i;
				}
			}
			return index;
		}
		/// <summary>
		/// Opens the parameter prompt only when the second-to-last lexem of the line is a known
		/// function, for example DB in a line ending with "DB(". That name is stored for
		/// ContextPromptOpen; lines with fewer than two lexems cancel.
		/// </summary>
		private void editControl1_ContextPromptBeforeOpen(object sender, System.ComponentModel.CancelEventArgs e)
		{		
			ILexemLine line = editControl1.GetLine(editControl1.CurrentLine);
			
			if (line.LineLexems.Count < 2) 
			{
				e.Cancel = true;
				return;
			}
			ILexem lexAtCaret = line.LineLexems[line.LineLexems.Count-1] as ILexem;
		
			try 
			{
				ILexem lexAtPriorToCaret = line.LineLexems[line.LineLexems.Count-2] as ILexem;
				if ( rdl.InList(lexAtPriorToCaret.Text) ) 
				{
					contextPromptLexem = lexAtPriorToCaret.Text;
					e.Cancel = false;
				}
				else
				{
					e.Cancel = true;
				}
			} 
			catch (Exception ex)
			{ 
				// An exception leaves e.Cancel as it was when the event arrived.
				Tm1ApiDef.Logger("Can't find lexem to match: " + ex.Message, Tm1ApiFuncs.LOG_WARN); 
			}
		}
		private void editControl1_ContextPromptSelectionChanged(Syncfusion.Windows.Forms.Edit.Forms.Popup.ContextPrompt sender, Syncfusion.Windows.Forms.Edit.ContextPromptSelectionChangedEventArgs e)
		{

		}
		private void editControl1_ContextPromptClose(object sender, Syncfusion.Windows.Forms.Edit.ContextPromptCloseEventArgs e)
		{
			contextPromptLexem = "";
		}
		/// <summary>
		/// Replaces the prompt's entries with the stored function's syntax and help and closes the
		/// completion list so only one popup shows; a function with no syntax closes the prompt
		/// instead.
		/// </summary>
		private void editControl1_ContextPromptOpen(object sender, Syncfusion.Windows.Forms.Edit.ContextPromptUpdateEventArgs e)
		{
			if ( contextPromptLexem != "" ) 
			{
				e.List.Clear();
				TM1Function f = rdl.GetFunctionData(contextPromptLexem);
				if ( f.Syntax != "" )
				{
					e.AddPrompt(f.Syntax, f.PopHelp );
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
				}
				else 
				{
					try 
					{
						editControl1.CloseContextPrompt();
					} 
					catch (Exception) 
					{}
				}
			}
		}
		/// <summary>
		/// Unsaved text prompts Yes, No or Cancel. Cancel keeps the editor open, and No discards
		/// the changes. Yes saves; if the save fails, the user may still exit, which closes the
		/// parent form, or answer No, which keeps the editor open. A successful save leaves
		/// e.Action unchanged.
		/// </summary>
		private void editControl1_Closing(object sender, Syncfusion.Windows.Forms.Edit.StreamCloseEventArgs e)
		{
			if (editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			if (sessionModified) 
			{
				DialogResult ret = System.Windows.Forms.MessageBox.Show(
					resMgr.GetString("LABEL_TEXT_CHANGED_ASK_SAVE"),resMgr.GetString("LABEL_CLOSING_EDITOR"),System.Windows.Forms.MessageBoxButtons.YesNoCancel,
					System.Windows.Forms.MessageBoxIcon.Question);
				if (ret == DialogResult.Cancel) 
				{
					e.Action = SaveChangesAction.Cancel;
				} 
				else if (ret == DialogResult.Yes) 
				{
					// Validation with attach true is the save; a true result leaves e.Action
					// unchanged.
					if ( !ValidateRule(editControl1.Lines, hUser, hCube, true) )
					{
						if ( System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
							resMgr.GetString("ASK_EXIT_ANYWAY"), resMgr.GetString("LABEL_ERROR_IN_RULE"),
							System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) )
						{
							editControl1.FlushChanges();
							sessionModified = false;
							((Form)this.Parent).Close(); 
						}
						else 
						{
							e.Action = SaveChangesAction.Cancel;
						}
					}
				} 
				else 
				{
					e.Action = SaveChangesAction.Discard;
				}
			}
		}
		/// <summary>
		/// A right click chooses between the context menu and a list or picker. "] " before the
		/// caret opens the operator list; the words dimension, cube and attribute open their lists;
		/// element and element2 open the subset editor for the matching dimension argument; a
		/// DynamicValues lexem opens the dimension list. Everything else gets the normal context
		/// menu.
		/// </summary>
		private void editControl1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs evt)
		{
			string currentWord = "";
			customCompleteInstance = false;
			if (evt.Button == System.Windows.Forms.MouseButtons.Right) {
				// With virtual space on, a click past the end of the line does nothing here.
				if ( editControl1.VirtualSpaceMode == false 
					|| editControl1.CurrentColumn <= editControl1.GetLine(
					editControl1.CurrentLine).LineLength)
				{					
					currentWord = editControl1.GetCurrentWord();
					editControl1.ContextMenuEnabled = true;
					char c = editControl1.GetCurrentCharacter();
					if (c==' ' ) 
					{
						if (editControl1.CurrentColumn > 1) 
						{
							char p = editControl1.GetLineText(editControl1.CurrentLine)[editControl1.CurrentColumn-2];

							if ( ']' == p) 
							{
								editControl1.ContextMenuEnabled = false;
								customCompleteInstance = true;
								editControl1.ShowContextChoice();

								return;
							}
						}
						editControl1.ContextMenu = null;
					} 
					//data picker hack or patch on the wound
					else if (string.Compare("dimension", currentWord, true) == 0 || string.Compare("cube", currentWord, true) == 0
						|| string.Compare("attribute", currentWord, true) == 0)
					{
						editControl1.ContextMenuEnabled = false;
						customCompleteInstance = true;
						editControl1.ShowContextChoice();
						return;
					}
					else if ( currentWord != null && currentWord.Length > 6 
						&& string.Compare("element", currentWord.Substring(0,7), true) == 0) 
					{
						editControl1.ContextMenuEnabled = false;		
						int dimnum = 1;
						int dimidx;
						// element2 takes the dimension two commas to the left, while element and
						// element1 take the one just before the first comma.
						if (currentWord.Length > 7 && string.Compare(currentWord.Substring(7,1),"2",true) == 0) 
						{
							dimnum = 2;
						}
						ILexemLine line = editControl1.GetLine(editControl1.CurrentLine);
						ILexem lex;
						int commaCount = 0;
						dimidx = 0;

						dimidx = editControl1.CurrentColumn -1 ;	
						// Scans left from the caret counting comma lexems until dimnum is reached;
						// in ATTRS('Region', element) the first comma found sits after 'Region',
						// so that lexem names the dimension.
						while( dimidx > 0 )
						{
							lex = line.FindLexemByColumn(dimidx);
							dimidx--;					
							if ( lex.Text == "," ) 
							{
								commaCount++;
							}
							if (commaCount == dimnum) 
							{
								break;
							}
						}
						if ( commaCount == dimnum && dimidx > 1 ) 
						{//dimnames are for 0 based arrays so compute the next index for correct offset
							lex = line.FindLexemByColumn(dimidx-1);
							string strtemp = lex.Text;
							strtemp.Trim(); 
							// Surrounding quotes are stripped, so 'Region' becomes Region before
							// it is passed to the subset editor.
							if ( strtemp[0] == '\'' ) 
							{
								strtemp = strtemp.Substring(1);
							}
							if ( strtemp[strtemp.Length-1] == '\'' ) 
							{
								strtemp = strtemp.Substring(0,strtemp.Length-1);
							}

							if ( strtemp.Length > 0 )
							{
								string subsetName = Tm1ApiDef.OpenSubsetEditor(ServerName, strtemp,false);
								subsetName = subsetName.Trim();
								if ( "" != subsetName ) 
								{
									// The keyword under the caret is deleted and the chosen subset
									// name inserted in its place; with no subset chosen the line
									// stays as it was.
									editControl1.DeleteText(((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
										editControl1.GetCurrentWordColumn()),
										((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
										editControl1.GetCurrentWordColumn() +
										editControl1.GetCurrentWord().Length));
									editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, subsetName);						
									return;
								}
							}

						} 
					} 
					else
					{
						ILexemLine line = null;
						ILexem lexAtCaret = null;
						try 
						{
							line = editControl1.GetLine(editControl1.CurrentLine);
							lexAtCaret = line.FindLexemByColumn(editControl1.CurrentColumn);
						} catch (Exception) 
						{  /* The file has no lines.*/}
						if ( lexAtCaret != null && lexAtCaret.Config != null 
							&& lexAtCaret.Config.FormatName != null
							&& String.Compare(lexAtCaret.Config.FormatName, "DynamicValues") == 0) 
						{
							editControl1.ContextMenuEnabled = false;
							customCompleteInstance = true;
							editControl1.ShowContextChoice();
							return;
						}
						else
						{
							editControl1.ContextMenuEnabled = true;
							editControl1.ContextMenu = null;
						}
					}//else
				}//virtualspaceOn and currentcolumn > length
			}//RMB
		}//mousedown
		/// <summary>
		/// Marks the session modified, starts the dimension check and clears any status message.
		/// For an insertion not made by Return, a list pick, undo or redo, it opens the completion
		/// list, then closes it again when no item starts with the current word, ignoring case.
		/// </summary>
		private void editControl1_TextChanged(object sender, System.EventArgs e)
		{
			bool matching = true;
			this.sessionModified = true;			
			this.dimensionCheckTimer.Start();

			// Clear statusbar text if required
			if ( this.editControl1.StatusBarSettings.TextPanel.Panel.Text.Length > 0  )
			{
				this.editControl1.StatusBarSettings.TextPanel.Panel.Text ="";
			}

			/* determine if the exceution has priority for the contextpromptbeforeopen event handler
			 * which is evaluated prior to this event being processed.
			*/
			if (this.inserted == true && this.enter == false && this.replacing == false) 
			{
				// The list opens only when a lexem starts at the current word's column and the
				// change does not come from Undo or Redo.
				if (editControl1.CurrentLineInstance.FindLexemByColumn(editControl1.GetCurrentWordColumn()) != null 
					&& undo==false && redo == false && editControl1.ContextChoiceController != null)
				{
					editControl1.ShowContextChoice();
				}
				try 
				{
					if ( editControl1.ContextChoiceController.IsVisible && editControl1.CurrentColumn > 0)
					{
						try 
						{
							ILexem currentLexem = editControl1.CurrentLineInstance.FindLexemByColumn(editControl1.GetCurrentWordColumn());
							string currentlex = currentLexem.Text;
							if ( currentlex != null ) 
							{
								currentlex = currentlex.Trim();
							}
							if ( currentlex.Length > 0) 
							{
								try 
								{
									// Any item starting with the typed word keeps the list open:
									// typing "DB" keeps items DB and DBS, typing "DX" closes the
									// list.
									foreach (IContextChoiceItem item in editControl1.ContextChoiceController.Items)
									{
										if (item != null && item.Text != null && item.Text.Length > 0 
											&& item.Text.ToUpper().StartsWith(currentlex.ToUpper())) 
										{
											matching = false;
											break;
										}
									}									
								} 
								catch (Exception) 
								{ 
									Tm1ApiDef.Logger("Matching lexem issue, continuing", Tm1ApiFuncs.LOG_WARN); 
								}
							}
						} catch (Exception)
						{}
						if ( matching ) 
						{
							if ( editControl1.ContextChoiceController != null ) 
							{
								editControl1.ContextChoiceController.Items.Clear();
							}
							editControl1.CloseContextChoice();
						}
					} //ContextChoiceController.IsVisible
				}
				catch (Exception) 
				{
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
				}
			}//end check inserted...enter
		}
		/// <summary>
		/// Runs before TextChanged and tells it whether the coming change is an insertion, the only
		/// kind that may open the list.
		/// </summary>
		private void editControl1_TextChanging (object sender, Syncfusion.Windows.Forms.Edit.TextChangingEventArgs e)
		{
			try 
			{
				if ( e.Type == Syncfusion.Windows.Forms.Edit.Enums.TextChange.Insert) 
				{
					this.inserted = true;
				} else {
					this.inserted = false;
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("tc: error: " + ex.Message);
			}
		}

		/// <summary>
		/// Any key ends the replacing state left by a list insert; Return with no list open sets
		/// enter so the new line does not open the list.
		/// </summary>
		private void editControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.replacing = false;
			if (e.KeyCode == System.Windows.Forms.Keys.Return && editControl1.ContextChoiceController.IsVisible == false) 
			{
					this.enter = true;
			} 
			else 
			{
				this.enter = false;
			}
		}

		
		
		/// <summary>
		/// Each command name added here must equal a name bound to a key in
		/// RegisteringDefaultKeyBindings, which connects the keys to these methods.
		/// </summary>
		private void editControl1_RegisteringKeyCommands(object sender, System.EventArgs e)
		{
			#region Register commands
			// ctrl+s - save
			editControl1.Commands.Add("File.SaveCommand").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Command_Save);
			// ctrl+F7 - validate
			editControl1.Commands.Add("File.CheckSyntax").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Command_CheckSyntax);
			// F1 - help editor
			editControl1.Commands.Add("Help.Rules").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Help_Rules);
			// F11 - help functions
			editControl1.Commands.Add("Help.Functions").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Help_Functions);
			// F7 - insert function
			editControl1.Commands.Add("Insert.Function").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Insert_Function);			
			// F8 - insert cube ref
			editControl1.Commands.Add("Insert.CubeRef").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Insert_CubeRef);	
			// F5 - refresh model
			editControl1.Commands.Add("DB.Refresh").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.DB_Refresh);	
			// ctrl+i - indent
			editControl1.Commands.Add("Edit.Indent").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Edit_Indent);			
			// ctrl+u - unindent
			editControl1.Commands.Add("Edit.Unindent").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Edit_Unindent);			
			// ctrl+F4 - comment selection
			editControl1.Commands.Add("Edit.CommentSelection").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Edit_CommentSelection);			
			// ctrl+F5 - uncomment selection
			editControl1.Commands.Add("Edit.UncommentSelection").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Edit_UncommentSelection);
			// ctrl+y - redo
			editControl1.Commands.Add("Edit.RedoCommand").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Command_Redo);
			// ctrl+z - undo
			editControl1.Commands.Add("Edit.UndoCommand").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Command_Undo);
			// ctrl+v - paste
			editControl1.Commands.Add("Edit.Paste").ProcessCommand += new Syncfusion.Windows.Forms.Edit.ProcessCommandEventHandler(this.Command_Paste);
			#endregion
		}

		/// <summary>
		/// Plain F5 reloads the dimension list while Ctrl+F5 uncomments, and plain F7 inserts a
		/// function while Ctrl+F7 checks syntax.
		/// </summary>
		private void editControl1_RegisteringDefaultKeyBindings(object sender, System.EventArgs e)
		{
			#region Register shortcuts
			// ctrl+s for save
			this.editControl1.KeyBinder.BindToCommand(Keys.S | Keys.Control, "File.SaveCommand");
			// ctrl+F7 for check syntax
			this.editControl1.KeyBinder.BindToCommand(Keys.F7 | Keys.Control, "File.CheckSyntax");
			// F1 for help rules
			this.editControl1.KeyBinder.BindToCommand(Keys.F1, "Help.Rules");
			// F11 for help functions
			this.editControl1.KeyBinder.BindToCommand(Keys.F11, "Help.Functions");
			// F7 for insert function
			this.editControl1.KeyBinder.BindToCommand(Keys.F7, "Insert.Function");
			// F8 for insert cube ref
			this.editControl1.KeyBinder.BindToCommand(Keys.F8, "Insert.CubeRef");
			// F5 for refresh data model
			this.editControl1.KeyBinder.BindToCommand(Keys.F5, "DB.Refresh");
			// CTRL+i for indent
			this.editControl1.KeyBinder.BindToCommand(Keys.I | Keys.Control, "Edit.Indent");
			// CTRL+U for unindent
			this.editControl1.KeyBinder.BindToCommand(Keys.U | Keys.Control, "Edit.Unindent");
			// CTRL+F4 for comment selection
			this.editControl1.KeyBinder.BindToCommand(Keys.F4 | Keys.Control, "Edit.CommentSelection");
			// CTRL+F5 for uncomment selection
			this.editControl1.KeyBinder.BindToCommand(Keys.F5 | Keys.Control, "Edit.UncommentSelection");
			// ctrl+y for redo
			this.editControl1.KeyBinder.BindToCommand(Keys.Y | Keys.Control, "Edit.RedoCommand");
			// ctrl+z for undo
			this.editControl1.KeyBinder.BindToCommand(Keys.Z | Keys.Control, "Edit.UndoCommand");
			// ctrl+v for paste
			this.editControl1.KeyBinder.BindToCommand(Keys.V | Keys.Control, "Edit.Paste");
			#endregion
		}
		#region Custom Command Methods 
		private void Edit_Indent()
		{
			editControl1.IndentSelection();
		}
		/// <summary>
		/// Comments only with a selection whose start and end are set; otherwise the key does
		/// nothing.
		/// </summary>
		private void Edit_CommentSelection()
		{
			if ( editControl1.Selection != null && 
				editControl1.Selection.Start != null &&
				editControl1.Selection.End != null )
			{
				editControl1.CommentSelection();					
			}
		}
		private void Edit_UncommentSelection()
		{
			if ( editControl1.Selection != null && 
				editControl1.Selection.Start != null &&
				editControl1.Selection.End != null )
			{
				editControl1.UncommentSelection();					
			}
		}
		private void Edit_Unindent()
		{
			editControl1.OutdentSelection();
		}
		/// <summary>
		/// True only while Redo or Undo runs, so the TextChanged it raises does not open the
		/// completion list.
		/// </summary>
		private bool redo = false;
		private bool undo = false;
		private void Command_Redo()
		{
			try 
			{
				if (editControl1.ContextChoiceController.IsVisible) 
				{
					editControl1.CloseContextChoice();
				}
				try 
				{
					editControl1.CloseContextPrompt();
				} 
				catch (Exception) 
				{}
				redo = true;
				editControl1.Redo();
				redo = false;
			}
			catch (Exception exept)
			{
				Tm1ApiDef.Logger("Redo Error: " + exept.Message, Tm1ApiFuncs.LOG_WARN);
			}
		}
		private void Command_Undo()
		{
			if (editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			try 
			{
				editControl1.CloseContextPrompt();
			} 
			catch (Exception) 
			{}
			undo = true;
			editControl1.Undo();
			undo = false;
		}
		private void Command_Paste()
		{
			try 
			{
				if (editControl1.ContextChoiceController.IsVisible) 
				{
					editControl1.CloseContextChoice();
				}
				try 
				{
					editControl1.CloseContextPrompt();
				} 
				catch (Exception) 
				{}
				editControl1.Paste();
			}
			catch (Exception exept)
			{
				Tm1ApiDef.Logger("Paste Error: " + exept.Message, Tm1ApiFuncs.LOG_WARN);
			}
		}

		#endregion Edit Commands
		/// <summary>
		/// Stops the backup timer, closes the editor stream, then deletes the backup file up to
		/// five times 50 ms apart while it still exists, about 250 ms at most; I/O and other errors
		/// are logged, not thrown.
		/// </summary>
		public void StopAutoSave()
		{
			timerAutoSave.Stop();
            int timerStopCnt = 0;
            int maxRetry = 5;
			try 
			{
				editControl1.Close();
				while(timerStopCnt < maxRetry && File.Exists(autoBackupFilePath)) 
				{
				    File.Delete(autoBackupFilePath);
                    timerStopCnt++;
					System.Threading.Thread.Sleep(50);
				} 				
			} catch (System.IO.IOException eiox) 
			{
				Tm1ApiDef.Logger("Shutdown reported iox: " + eiox.Message, Tm1ApiFuncs.LOG_WARN);
			} catch (Exception ex) 
			{
				Tm1ApiDef.Logger("Shudown reported ex: " + ex.Message, Tm1ApiFuncs.LOG_WARN);
			}
		}
		/// <summary>
		/// Does nothing unless the session has changes; otherwise it validates and attaches, and a
		/// failed save leaves sessionModified set.
		/// </summary>
		private void Command_Save()
		{
			if (sessionModified) 
			{
				if (this.ValidateRule(editControl1.Lines, hUser, hCube, true))
					sessionModified = false;
			}
		}

		private void Help_Rules()
		{
			ReUtils.CallHelp(this.baseHelpPath + editHelpTop);
		}

		private void Help_Functions()
		{
			ReUtils.CallHelp(this.baseHelpPath + ruleHelpTop);
		}
		/// <summary>
		/// Opens the cube reference dialog in "DB" mode for the current cube and inserts its
		/// statement at the caret unless the dialog is cancelled or returns an empty statement.
		/// </summary>
		private void Insert_CubeRef()
		{
			CubeRefForm cr = new CubeRefForm(hUser, hServer, this.CubeName, 
				ServerName,true, "DB");
                
				if ( cr != null)
				{
					cr.SetBaseHelpPath = baseHelpPath;
					if (editControl1.ContextChoiceController.IsVisible) 
					{
						editControl1.CloseContextChoice();
					}
					try 
					{
						editControl1.CloseContextPrompt();
					} 
					catch (Exception) 
					{}
					DialogResult r = cr.ShowDialog(this.Parent);
					if ( r != System.Windows.Forms.DialogResult.Cancel && cr.OutputStatement.Length > 0) 
					{
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, cr.OutputStatement);
					}
					cr.Dispose();
				}
				else 
				{
					System.Windows.Forms.MessageBox.Show(resMgr.GetString("ERROR_INVALID_CUBE_REF"));
				}
				cr.Dispose();
		}
		/// <summary>
		/// Reloads the cached dimension list that dimensionCheckTimer_Tick checks "!" names against.
		/// </summary>
		private void DB_Refresh()
		{
			dimList = Tm1ApiDef.GetDims(_cubeName, UserHandle,ServerHandle);
		}
		/// <summary>
		/// Asks for a function, then inserts by its arguments: a function with none inserts its
		/// syntax directly, DB opens the cube reference dialog, and any other function opens the
		/// argument dialog whose result is inserted. chosenFuncName holds the choice only while
		/// this runs.
		/// </summary>
		private void Insert_Function()
		{
			chosenFuncName = "";
			FunctionForm ff;
			ff = new FunctionForm();
			ff.SetBaseHelpPath = baseHelpPath;
			if (editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			try 
			{
				editControl1.CloseContextPrompt();
			} 
			catch (Exception) 
			{}
			// Cancel leaves the editor untouched and chosenFuncName empty.
			if ( System.Windows.Forms.DialogResult.Cancel == ff.ShowDialog() ) 
			{
				ff.Dispose();
				return;
			}
			chosenFuncName = ff.SelectedFunction;
            ff.Dispose();
			
			TM1Function tm1f = rdl.GetFunctionData(chosenFuncName);

			if ( tm1f.Args.Count > 0) 
			{
				if ( String.Compare(tm1f.Name, "DB", true) == 0 ) 
				{
					CubeRefForm crf = new CubeRefForm(hUser, hServer, CubeName, ServerName, 
						(String.Compare(tm1f.Name, "DB", true) == 0),
                              tm1f.Name);
					
					if ( crf != null) 
					{
						crf.SetBaseHelpPath = baseHelpPath;
						if (System.Windows.Forms.DialogResult.OK == crf.ShowDialog(this.Parent)
							&& crf.OutputStatement.Length > 0) 
						{
							editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, crf.OutputStatement);
						}
					}
					crf.Dispose();
	
				} 
				else 
				{
					FunctionArguments fa = new FunctionArguments(hUser, hServer, this.ServerName, this.baseHelpPath);
					fa.SetTM1Function(tm1f);
					if (System.Windows.Forms.DialogResult.OK == fa.ShowDialog()) 
					{
						if ( fa.ReturnString.Length > 0) 
						{
							editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, fa.ReturnString);
						}
					}
					fa.Dispose();
				}
			} 
			else 
			{
				editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, tm1f.Syntax);
			}
            chosenFuncName = "";
		}
		/// <summary>
		/// Same as the Check Syntax menu item: closes popups and validates without attaching, so
		/// the server copy is left alone.
		/// </summary>
		private void Command_CheckSyntax()
		{
			if (editControl1.ContextChoiceController.IsVisible) 
			{
				editControl1.CloseContextChoice();
			}
			try 
			{
				editControl1.CloseContextPrompt();
			} 
			catch (Exception) 
			{}
			ValidateRule(editControl1.Lines, hUser, hCube, false);
		}
		/// <summary>
		/// SynchronizingObject is the control, so this runs on the UI thread; the timer is stopped
		/// on its first elapse.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			timer1.Stop();
		}
        
		/// <summary>
		/// Each drop-down item inserts its operator with a space on each side at the caret; these
		/// first two also give the editor focus before inserting.
		/// </summary>
		private void toolbarDropDownItem1_Click(object sender, System.EventArgs e)
		{
			editControl1.Select();
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " = ");
		}

		private void toolbarDropDownItem2_Click(object sender, System.EventArgs e)
		{
			editControl1.Select();
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " => ");
		}

		private void toolbarDropDownItem3_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " = C: ");
		}

		private void toolbarDropDownItem4_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " = N: ");
		}

		private void toolbarDropDownItem5_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " = S: ");
		}

		private void toolbarDropDownItem6_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " * ");
		}

		private void toolbarDropDownItem8_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " / ");
		}

		private void toolbarDropDownItem7_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " + ");
		}

		private void toolbarDropDownItem9_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " \\ ");
		}

		private void toolbarDropDownItem10_Click(object sender, System.EventArgs e)
		{
			editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, " ; ");
		}
		#region ITM1RuleEdit Members

		/// <summary>
		/// Explicit interface member that reads and writes the control's own Name.
		/// </summary>
		string Lanrovan.Controls.ITM1RuleEdit.Name
		{
			set {this.Name = value;}
			get {return this.Name;}
		}

		#endregion

		/// <summary>
		/// Fills an empty tooltip with the help text of the function under the pointer; nothing is
		/// shown when tooltips are off, the pointer is not over a line, or the word has no help.
		/// </summary>
		private void editControl1_UpdateContextToolTip(object sender, Syncfusion.Windows.Forms.Edit.UpdateTooltipEventArgs e)
		{
			if (showToolTips) {
				try 
				{
					if (e.Text == string.Empty) 
					{
						Point p = editControl1.PointToVirtualPosition(new Point(e.X,e.Y));
						// Editor lines start at 1, so a virtual Y of 0 or less means the pointer
						// is outside the text.
						if ( p.Y > 0 ) 
						{
							ILexemLine line = editControl1.GetLine(p.Y);
							if ( line != null ) 
							{
								ILexem lex = line.FindLexemByColumn(p.X);
								if ( lex != null && lex.Text.Trim().Length > 0 )
								{						
									TM1Function tm1f = rdl.GetFunctionData(lex.Text);						
									if ( tm1f.PopHelp != "") 
									{
										e.Text = tm1f.PopHelp;
									}
								}
							}
						}
					}
				} 
				catch (Exception ex) 
				{
					Tm1ApiDef.Logger("Error trying to show tooltip: " + ex.Message, Tm1ApiFuncs.LOG_ERROR);
				}
			}
		}

		/// <summary>
		/// Replaces the default insertion for each specialMode and cancels it afterwards. Setting
		/// replacing keeps TextChanged from treating the inserted text as typing; for dynamicvalue
		/// and bracket the insert is handed to subsetEditorTimer_Tick.
		/// </summary>
		private void editControl1_ContextChoiceSelectedTextInsert(Syncfusion.Windows.Forms.Edit.Interfaces.IContextChoiceController sender, Syncfusion.Windows.Forms.Edit.ContextChoiceTextInsertEventArgs e)
		{
			string currentWord = editControl1.GetCurrentWord();
			if ( e.SelectedItem != null ) 
			{
				string s = e.SelectedItem.Text;
				replacing = true;
				switch ( specialMode ) 
				{
					case "dynamicvalue":
					    subsetEditorDimension = s;
						subsetEditorTimer.Start();
						e.Cancel = true;
						break;
					case "bracket":
						subsetEditorDimension = s;
						subsetEditorTimer.Start();
						e.Cancel = true;
						break;
					// The partly typed word is replaced by the quoted name, so picking Sales after
					// typing Sa gives 'Sales'.
					case "cube":
						editControl1.DeleteText(((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() ),
							((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() + 
							editControl1.GetCurrentWord().Length));
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, "'" + s + "'" );
						e.Cancel = true;
						break;
					case "dimension":
						editControl1.DeleteText(((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() ),
							((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() + 
							editControl1.GetCurrentWord().Length));
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, "'" + s + "'" );
						e.Cancel = true;
						break;
					case "attribute":
						editControl1.DeleteText(((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() ),
							((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
							editControl1.GetCurrentWordColumn() + 
							editControl1.GetCurrentWord().Length));
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, "'" + s + "'" );
						e.Cancel = true;
						break;
					case "insert":
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, s );
						e.Cancel = true;
						break;
					// A function pick replaces the current word with the function's syntax from
					// rdl, unless the editor is empty, when the syntax is just inserted.
					default:
						int currentWordColumn = editControl1.GetCurrentWordColumn();
						int currentLine = editControl1.CurrentLine;
						if (editControl1.Text != "") 
						{
							editControl1.DeleteText(((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
								editControl1.GetCurrentWordColumn() ),
								((LexemParser)editControl1.Parser).GetCoordinatePoint(editControl1.CurrentLine, 
								editControl1.GetCurrentWordColumn() + 
								editControl1.GetCurrentWord().Length));
						}
						TM1Function tm1f = rdl.GetFunctionData(s);
												
						editControl1.InsertText(editControl1.CurrentLine, editControl1.CurrentColumn, tm1f.Syntax);
						e.Cancel = true;
						break;
				}
			}
			// dynamicvalue is kept here because subsetEditorTimer_Tick still reads it and clears it
			// itself.
			if ( String.Compare(specialMode, "dynamicvalue", true) != 0) 
			{
				specialMode = "";
			}
		}
		/// <summary>
		/// Fills the completion list from the caret context, first match wins: a DynamicValues
		/// lexem lists all server dimensions; "] " lists operators; "[" lists the cube's
		/// dimensions; a comma or certain droppers list them too; the words cube, attribute or
		/// dimension list names; otherwise function names match the word. Names starting with '}'
		/// are hidden unless control objects are shown, and an empty list closes at the end.
		/// </summary>
		private void editControl1_ContextChoiceOpen(Syncfusion.Windows.Forms.Edit.Interfaces.IContextChoiceController controller)
		{
			// With no cube name set, the list opens with whatever items it already holds.
			if (this._cubeName == null)
			{
				return;
			}
			controller.UseAutocomplete = true;
			customCompleteInstance = false;
			specialMode = "";
            if (controller != null)
            {
                controller.Items.Clear();
            }
			try 
			{
				ILexemLine line = editControl1.GetLine(editControl1.CurrentLine);
			
				if ( line == null )
				{
					System.Windows.Forms.MessageBox.Show("Error reading text");
					customTagVal = "";
					return;
				}
				ILexem lexAtCaret = line.FindLexemByColumn(editControl1.CurrentColumn);
				StringCollection list;
				if ( lexAtCaret != null && lexAtCaret.Config != null
					&& lexAtCaret.Config.FormatName != null
					&& String.Compare(lexAtCaret.Config.FormatName, "DynamicValues") == 0) 
				{
					list = Tm1ApiDef.GetDims(this.hUser, this.hServer);
					controller.UseAutocomplete = false;
					foreach(string d in list)
					{
						if (showControlObjects || d[0] != '}') 
						{
							controller.Items.Add(d );
						}
					}
					specialMode = "dynamicvalue";
					customTagVal = "";
					return;
				} 
					
				char ch = editControl1.GetCurrentCharacter();
				// The character two places left of the caret in the line string being ']' after a
				// space means a bracket expression just ended, so only operators are offered.
				if ( ch == ' ' && editControl1.CurrentColumn > 1 ) 
				{
					char p = editControl1.GetLineText(editControl1.CurrentLine)[editControl1.CurrentColumn-2];

					if ( ']' == p) 
					{
						controller.UseAutocomplete = false;
						string [] temp = { " = " , " => " , " = C: " , " = N: " , " = S: " };
						foreach(string s in temp) 
						{
							controller.Items.Add(s);
						}
						specialMode = "insert";

						return;
					}
				}

				ILexem lexAtCaretMinus1 = line.FindLexemByColumn(editControl1.CurrentColumn-1);
				string tagVal = "";
				if (lexAtCaretMinus1 != null && lexAtCaretMinus1.Text != null) 
				{
					tagVal = lexAtCaretMinus1.Text;
				}

				/*-------------------------------------------------------------*/
				customTagVal = tagVal;
				/*-------------------------------------------------------------*/
	
				if ( tagVal.Equals("[") || ( lexAtCaret != null && String.Compare(lexAtCaret.Text, "[", true) == 0 )) 
				{

					specialMode = "bracket";
					controller.UseAutocomplete = false;
					list = Tm1ApiDef.GetDims(this.CubeName, this.hUser, this.ServerHandle);
					foreach(string d in list)
					{
						if (showControlObjects || d[0] != '}') 
						{
							controller.Items.Add(d);
						}
					}
				} 			
				else if ( tagVal.Equals(","))
				{
						// The cube's dimension list after a comma is offered only when the lexem
						// that opened the list has config ID 330065.
						if (null != controller && controller.Dropper != null && ((ILexem)controller.Dropper).Config.ID == 330065)
						{
							StringCollection dims = Tm1ApiDef.GetDims(this.CubeName, this.hUser, this.ServerHandle);
							controller.UseAutocomplete = false;
							foreach(string d in dims)
							{
								if (showControlObjects || d[0] != '}') 
								{
									controller.Items.Add(d);
								}
							}
							if ( controller.Items.Count > 0 ) 
							{
								specialMode = "bracket";
							}
						}
				}
				else if ( customTagVal.ToLower().Equals("cube") 
					|| customTagVal.ToLower().Equals("attribute")
					|| customTagVal.ToLower().Equals("dimension")
					|| customTagVal.ToLower().Equals("element"))
				{
					// "element" reaches this switch but has no case, so its list stays empty and
					// is closed below; element names are picked through the right-click subset
					// editor instead.
					switch(customTagVal.ToLower())
					{
						case "cube":
							specialMode = "cube";
							cubeList = Tm1ApiDef.GetCubeNames(this.hServer, this.hUser);
							if(cubeList == null || cubeList.Count == 0)
							{
								System.Windows.Forms.MessageBox.Show("Cube list init failure");
								break;
							}
							controller.UseAutocomplete = false;
							foreach(string d in cubeList)
							{
								if (showControlObjects || d[0] != '}') 
								{
									controller.Items.Add(d,d);
								}
							}
							break;
						case "attribute":
						{
							specialMode = "attribute";
							// Walks left to the second comma to find the dimension argument, then
							// further left to the "(" and the function name before it; in
							// ATTRS('Region', 'East', attribute) the dimension is Region.
							int commaCount = 0;
							int idx2 = editControl1.CurrentColumn-1;
							ILexem lex;
							while( idx2 > 0 ) 
							{
								lex = line.FindLexemByColumn(idx2);
								idx2--;
								if ( lex.Text == "," ) 
								{
									commaCount++;
								}
								if (commaCount == 2) 
								{
									break;
								}
							}

							// find the function name in front of the opening bracket
							bool openBracketFound = false;
							string temp = "";
							int j = idx2;
							while ( j > 0 ) 
							{
								lex = line.FindLexemByColumn(j);
								j--;				
								if ( lex.Text == "(" ) 
								{
									openBracketFound = true;
								}
								if ( openBracketFound && lex.Text.Trim().Length > 0 ) 
								{
									lex = line.FindLexemByColumn(j-1);
									temp = lex.Text;
									break;
								}
							}
							TM1Function tm1f = rdl.GetFunctionData(temp);
							attributeType at = attributeType.ATTRIBUTE_ALL;
							// The type of the function's third argument narrows the list to string
							// or numeric attributes; any other function lists all attributes.
							if (tm1f.Args.Count == 3) 
							{
								TM1FunctionArgument y = (TM1FunctionArgument)tm1f.Args[2];
								if (y.TM1Type == "attribute_S") 
								{
									at = attributeType.ATTRIBUTE_STRING;
								} 
								else if (y.TM1Type== "attribute_N") 
								{
									at = attributeType.ATTRIBUTE_NUMERIC;
								} 
								else 
								{
									at = attributeType.ATTRIBUTE_ALL;
								}
							}
				
							if ( commaCount == 2 && idx2 > 1 ) 
							{//dimnames are for 0 based arrays so compute the next index for correct offset
								lex = line.FindLexemByColumn(idx2-1);
								
								StringCollection listOfNames = new StringCollection();								
                                string dimtemp;
								dimtemp = lex.Text;
								dimtemp.Trim();
								if ( dimtemp[0] == '\'' ) 
								{
									dimtemp = dimtemp.Substring(1);
								}
								if ( dimtemp[dimtemp.Length-1] == '\'' ) 
								{
									dimtemp = dimtemp.Substring(0,dimtemp.Length-1);
								}
								listOfNames = Tm1ApiDef.GetAttributes(this.hUser, this.hServer, dimtemp, at);
								Tm1ApiDef.Logger("dimtemp : " +dimtemp, Tm1ApiFuncs.LOG_TRACE);
								if ( listOfNames.Count > 0) 
								{
									controller.UseAutocomplete = false;
									foreach(string item in listOfNames) 
									{
										controller.Items.Add(item);
									}
								} 
								else 
								{
									editControl1.CloseContextChoice();
								}
							}
							break;
						}
						case "dimension":
							specialMode = "dimension";
							StringCollection list2;
							list2 = Tm1ApiDef.GetDims(this.hUser, this.hServer);
							controller.UseAutocomplete = false;
							foreach(string d in list2)
							{
								if (showControlObjects || d[0] != '}') 
								{
									controller.Items.Add(d,d);
								}
							}
							break;
						default:
							break;
					}
				}
				else if ( null != controller ) 
				{
					if (null != controller.Dropper && ((ILexem)controller.Dropper).Config.ID == 330065)
					{
						StringCollection dims = Tm1ApiDef.GetDims(this.CubeName, this.hUser, this.ServerHandle);
						controller.UseAutocomplete = false;
						foreach(string d in dims)
						{
							if (showControlObjects || d[0] != '}') 
							{
								controller.Items.Add(d);
							}
						}
						if ( controller.Items.Count > 0 ) 
						{
							specialMode = "bracket";
						}
					}
					else 
					{
						// Fallback: function names that match the word before the caret, each
						// shown with its help text.
						StringCollection nameMatches;
						nameMatches = rdl.MatchList(tagVal);
						foreach(string f in nameMatches) 
						{
							TM1Function tempF = rdl.GetFunctionData(f);
							controller.Items.Add(f, tempF.Help);
						}

					}

				}	
			}
			catch (Exception e)
			{
				Tm1ApiDef.Logger("ContextChoiceOpen Error: " + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}
			// Also catches lists left empty by a failed lookup or an exception above.
			if ( null != controller && controller.Items.Count == 0 ) 
			{
				editControl1.CloseContextChoice();
			}
			// customTagVal lives only for one opening of the list.
			customTagVal = "";
		}
		/// <summary>
		/// Emptying the items on close means the next opening always starts from an empty list.
		/// </summary>
		private void editControl1_ContextChoiceClose(Syncfusion.Windows.Forms.Edit.Interfaces.IContextChoiceController controller, System.Windows.Forms.DialogResult dialogresult)
		{
			try 
			{
				controller.Items.Clear();
			}
			catch (Exception e)
			{
				Tm1ApiDef.Logger("ContextChoiceClose: " + e.Message, Tm1ApiFuncs.LOG_ERROR);
			}
		}

		/// <summary>
		/// The container disposes the timers and image lists created with it in
		/// InitializeComponent.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code

		/// <summary>
		/// The Tags set here are the keys menuClick and toolBar1_ButtonClick switch on, and the
		/// View menu order built here is what the Smart, Block and None cases index into. Editor
		/// events are wired here; TextChanged and MenuFill are added later in CustomConfigure.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TM1RuleEdit));
			Syncfusion.Windows.Forms.Edit.Implementation.Config.Config config1 = new Syncfusion.Windows.Forms.Edit.Implementation.Config.Config();
			this.xpToolBar1 = new Syncfusion.Windows.Forms.Tools.XPMenus.XPToolBar();
			this.fileMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.fileImport = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.fileSep1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.fileSave = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.fileSaveAs = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.fileValidate = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem3 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.filePrint = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.filePrintPreview = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem10 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.fileExit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.editUndo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editRedo = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem7 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editCut = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editCopy = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editPaste = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editDelete = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem9 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editSelectAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem11 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editFind = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editFindReplace = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editFindNext = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem8 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editToggleBookmark = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editNextBookmark = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editPrevBookmark = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editClearBookmarks = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem14 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editBlockComment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editBlockUncomment = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem16 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editIndent = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editUnindent = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem19 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.editGoto = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.viewWrap = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewLineNumbers = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewToolTips = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewAutoCompletes = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewToolbar = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewStatusBar = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewControlObjects = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem4 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewAutoIndentParent = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.viewAutoIndentNone = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewAutoIndentBlock = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewAutoIndentSmart = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem6 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewExpandAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.viewCollapseAll = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.insertMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.insertFunction = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.insertCubeRef = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.toolsMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.toolsPreferences = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.toolsOptions = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.helpMenu = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
			this.helpRules = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.helpFunctions = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbbImport = new System.Windows.Forms.ToolBarButton();
			this.tbbSave = new System.Windows.Forms.ToolBarButton();
			this.tbbCompile = new System.Windows.Forms.ToolBarButton();
			this.sep1 = new System.Windows.Forms.ToolBarButton();
			this.tbbCubeRef = new System.Windows.Forms.ToolBarButton();
			this.tbbFunction = new System.Windows.Forms.ToolBarButton();
			this.tbbBrackets = new System.Windows.Forms.ToolBarButton();
			this.tbbRHSOptions = new System.Windows.Forms.ToolBarButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.toolbarDropDownItem1 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem2 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem3 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem4 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem6 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem7 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem8 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem9 = new System.Windows.Forms.MenuItem();
			this.toolbarDropDownItem10 = new System.Windows.Forms.MenuItem();
			this.sep3 = new System.Windows.Forms.ToolBarButton();
			this.tbbCut = new System.Windows.Forms.ToolBarButton();
			this.tbbCopy = new System.Windows.Forms.ToolBarButton();
			this.tbbPaste = new System.Windows.Forms.ToolBarButton();
			this.tbbDelete = new System.Windows.Forms.ToolBarButton();
			this.tbbClear = new System.Windows.Forms.ToolBarButton();
			this.sep2 = new System.Windows.Forms.ToolBarButton();
			this.tbbUndo = new System.Windows.Forms.ToolBarButton();
			this.tbbRedo = new System.Windows.Forms.ToolBarButton();
			this.sep4 = new System.Windows.Forms.ToolBarButton();
			this.tbbIndent = new System.Windows.Forms.ToolBarButton();
			this.tbbUnindent = new System.Windows.Forms.ToolBarButton();
			this.sep5 = new System.Windows.Forms.ToolBarButton();
			this.tbbFind = new System.Windows.Forms.ToolBarButton();
			this.tbbPrint = new System.Windows.Forms.ToolBarButton();
			this.tbbHelp = new System.Windows.Forms.ToolBarButton();
			this.toolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.editControl1 = new Syncfusion.Windows.Forms.Edit.EditControl();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.barItem1 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.barItem2 = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.subsetEditorTimer = new System.Windows.Forms.Timer(this.components);
			this.dimensionCheckTimer = new System.Windows.Forms.Timer(this.components);
			this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
			this.timer1 = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.editControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// xpToolBar1
			// 
			this.xpToolBar1.AccessibleName = "xpToolBar1";
			this.xpToolBar1.Bar.BarName = "";
			this.xpToolBar1.Bar.BarStyle = ((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle)((((Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.AllowQuickCustomizing | Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.RotateWhenVertical) 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.Visible) 
				| Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.DrawDragBorder)));
			this.xpToolBar1.Bar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.insertMenu,
            this.toolsMenu,
            this.helpMenu});
			this.xpToolBar1.Bar.Manager = null;
			this.xpToolBar1.Bar.SeparatorIndices.AddRange(new int[] {
            0});
			this.xpToolBar1.BarItemActiveFormCheckOverride = true;
			this.xpToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.xpToolBar1.Location = new System.Drawing.Point(0, 0);
			this.xpToolBar1.Name = "xpToolBar1";
			this.xpToolBar1.SeparatorIndices.AddRange(new int[] {
            0,
            0,
            0,
            0,
            0});
			this.xpToolBar1.ShowChevron = true;
			this.xpToolBar1.Size = new System.Drawing.Size(584, 25);
			this.xpToolBar1.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.xpToolBar1.TabIndex = 1;
			this.xpToolBar1.Tag = "xpToolBar1";
			this.xpToolBar1.Text = "xpToolBar1";
			// 
			// fileMenu
			// 
			this.fileMenu.ID = "File";
			this.fileMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.fileImport,
            this.fileSep1,
            this.fileSave,
            this.fileSaveAs,
            this.fileValidate,
            this.barItem3,
            this.filePrint,
            this.filePrintPreview,
            this.barItem10,
            this.fileExit});
			this.fileMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.fileMenu.Tag = "File";
			this.fileMenu.Text = "File";
			this.fileMenu.Tooltip = "File Options";
			// 
			// fileImport
			// 
			this.fileImport.ID = "&Import";
			this.fileImport.Tag = "Import";
			this.fileImport.Text = "&Import";
			this.fileImport.Tooltip = "Import from a saved *.rux file.  This will replace the current rule contents but n" +
				"ot save it to the database.";
			// 
			// fileSep1
			// 
			this.fileSep1.ID = "fileSep1";
			this.fileSep1.Text = "-";
			// 
			// fileSave
			// 
			this.fileSave.ID = "Save";
			this.fileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.fileSave.Tag = "Save";
			this.fileSave.Text = "&Save";
			this.fileSave.Tooltip = "Save to the TM1 Database";
			// 
			// fileSaveAs
			// 
			this.fileSaveAs.ID = "Save As";
			this.fileSaveAs.Tag = "Save As";
			this.fileSaveAs.Text = "Save &As";
			this.fileSaveAs.Tooltip = "Export to a text file";
			// 
			// fileValidate
			// 
			this.fileValidate.ID = "Validate";
			this.fileValidate.Shortcut = System.Windows.Forms.Shortcut.CtrlF7;
			this.fileValidate.Tag = "Check Syntax";
			this.fileValidate.Text = "&Check Syntax";
			this.fileValidate.Tooltip = "Check Syntax";
			// 
			// barItem3
			// 
			this.barItem3.ID = "barItem3";
			this.barItem3.Text = "-";
			// 
			// filePrint
			// 
			this.filePrint.ID = "Print";
			this.filePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.filePrint.Tag = "Print";
			this.filePrint.Text = "&Print";
			this.filePrint.Tooltip = "Print";
			// 
			// filePrintPreview
			// 
			this.filePrintPreview.ID = "PrintPreview";
			this.filePrintPreview.Tag = "PrintPreview";
			this.filePrintPreview.Text = "Print Preview";
			this.filePrintPreview.Tooltip = "Print Preview";
			this.filePrintPreview.Visible = false;
			// 
			// barItem10
			// 
			this.barItem10.ID = "barItem10";
			this.barItem10.Text = "-";
			// 
			// fileExit
			// 
			this.fileExit.ID = "Exit";
			this.fileExit.Tag = "Exit";
			this.fileExit.Text = "E&xit";
			this.fileExit.Tooltip = "Exit, prompting to save if there are were changes made";
			// 
			// editMenu
			// 
			this.editMenu.ID = "Edit";
			this.editMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.editUndo,
            this.editRedo,
            this.barItem7,
            this.editCut,
            this.editCopy,
            this.editPaste,
            this.editDelete,
            this.barItem9,
            this.editSelectAll,
            this.barItem11,
            this.editFind,
            this.editFindReplace,
            this.editFindNext,
            this.barItem8,
            this.editToggleBookmark,
            this.editNextBookmark,
            this.editPrevBookmark,
            this.editClearBookmarks,
            this.barItem14,
            this.editBlockComment,
            this.editBlockUncomment,
            this.barItem16,
            this.editIndent,
            this.editUnindent,
            this.barItem19,
            this.editGoto});
			this.editMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.editMenu.Tag = "Edit";
			this.editMenu.Text = "Edit";
			this.editMenu.Tooltip = "Edit Options";
			// 
			// editUndo
			// 
			this.editUndo.ID = "Undo";
			this.editUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.editUndo.Tag = "Undo";
			this.editUndo.Text = "&Undo";
			// 
			// editRedo
			// 
			this.editRedo.ID = "Redo";
			this.editRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.editRedo.ShowMnemonicUnderlinesAlways = true;
			this.editRedo.Tag = "Redo";
			this.editRedo.Text = "&Redo";
			// 
			// barItem7
			// 
			this.barItem7.ID = "barItem7";
			this.barItem7.Text = "-";
			// 
			// editCut
			// 
			this.editCut.ID = "Cut";
			this.editCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.editCut.ShowMnemonicUnderlinesAlways = true;
			this.editCut.Tag = "Cut";
			this.editCut.Text = "Cu&t";
			// 
			// editCopy
			// 
			this.editCopy.ID = "Copy";
			this.editCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.editCopy.ShowMnemonicUnderlinesAlways = true;
			this.editCopy.Tag = "Copy";
			this.editCopy.Text = "&Copy";
			// 
			// editPaste
			// 
			this.editPaste.ID = "Paste";
			this.editPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.editPaste.ShowMnemonicUnderlinesAlways = true;
			this.editPaste.Tag = "Paste";
			this.editPaste.Text = "&Paste";
			// 
			// editDelete
			// 
			this.editDelete.ID = "Delete";
			this.editDelete.ShowMnemonicUnderlinesAlways = true;
			this.editDelete.Tag = "Delete";
			this.editDelete.Text = "Delete";
			// 
			// barItem9
			// 
			this.barItem9.ID = "barItem9";
			this.barItem9.Text = "-";
			// 
			// editSelectAll
			// 
			this.editSelectAll.ID = "Select All";
			this.editSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.editSelectAll.ShowMnemonicUnderlinesAlways = true;
			this.editSelectAll.Tag = "Select All";
			this.editSelectAll.Text = "Select &All";
			// 
			// barItem11
			// 
			this.barItem11.ID = "barItem11";
			this.barItem11.Text = "-";
			// 
			// editFind
			// 
			this.editFind.ID = "Find";
			this.editFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.editFind.ShowMnemonicUnderlinesAlways = true;
			this.editFind.Tag = "Find...";
			this.editFind.Text = "Find...";
			// 
			// editFindReplace
			// 
			this.editFindReplace.ID = "Find / Replace";
			this.editFindReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
			this.editFindReplace.ShowMnemonicUnderlinesAlways = true;
			this.editFindReplace.Tag = "Find / Replace...";
			this.editFindReplace.Text = "&Find / Replace...";
			// 
			// editFindNext
			// 
			this.editFindNext.ID = "Find Next";
			this.editFindNext.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.editFindNext.ShowMnemonicUnderlinesAlways = true;
			this.editFindNext.Tag = "Find Next";
			this.editFindNext.Text = "Find Ne&xt";
			// 
			// barItem8
			// 
			this.barItem8.ID = "barItem8";
			this.barItem8.Text = "-";
			// 
			// editToggleBookmark
			// 
			this.editToggleBookmark.ID = "Toggle BookMark";
			this.editToggleBookmark.Shortcut = System.Windows.Forms.Shortcut.CtrlF2;
			this.editToggleBookmark.ShowMnemonicUnderlinesAlways = true;
			this.editToggleBookmark.Tag = "Toggle Bookmark";
			this.editToggleBookmark.Text = "Toggle &Bookmark";
			// 
			// editNextBookmark
			// 
			this.editNextBookmark.ID = "Next Bookmark";
			this.editNextBookmark.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.editNextBookmark.ShowMnemonicUnderlinesAlways = true;
			this.editNextBookmark.Tag = "Next Bookmark";
			this.editNextBookmark.Text = "Next B&ookmark";
			// 
			// editPrevBookmark
			// 
			this.editPrevBookmark.ID = "Previous Bookmark";
			this.editPrevBookmark.Shortcut = System.Windows.Forms.Shortcut.ShiftF2;
			this.editPrevBookmark.ShowMnemonicUnderlinesAlways = true;
			this.editPrevBookmark.Tag = "Previous Bookmark";
			this.editPrevBookmark.Text = "Previous Boo&kmark";
			// 
			// editClearBookmarks
			// 
			this.editClearBookmarks.ID = "Clear All Bookmarks";
			this.editClearBookmarks.ShowMnemonicUnderlinesAlways = true;
			this.editClearBookmarks.Tag = "Clear All Bookmarks";
			this.editClearBookmarks.Text = "Cl&ear All Bookmarks";
			// 
			// barItem14
			// 
			this.barItem14.ID = "barItem14";
			this.barItem14.Text = "-";
			// 
			// editBlockComment
			// 
			this.editBlockComment.ID = "Comment Selection";
			this.editBlockComment.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
			this.editBlockComment.ShowMnemonicUnderlinesAlways = true;
			this.editBlockComment.Tag = "Comment Selection";
			this.editBlockComment.Text = "Co&mment Selection";
			// 
			// editBlockUncomment
			// 
			this.editBlockUncomment.ID = "Uncomment Selection";
			this.editBlockUncomment.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
			this.editBlockUncomment.ShowMnemonicUnderlinesAlways = true;
			this.editBlockUncomment.Tag = "Uncomment Selection";
			this.editBlockUncomment.Text = "Uncomment &Selection";
			// 
			// barItem16
			// 
			this.barItem16.ID = "barItem16";
			this.barItem16.Text = "-";
			// 
			// editIndent
			// 
			this.editIndent.ID = "Indent";
			this.editIndent.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.editIndent.ShowMnemonicUnderlinesAlways = true;
			this.editIndent.Tag = "Indent";
			this.editIndent.Text = "&Indent";
			// 
			// editUnindent
			// 
			this.editUnindent.ID = "Un-Indent";
			this.editUnindent.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.editUnindent.ShowMnemonicUnderlinesAlways = true;
			this.editUnindent.Tag = "Un-Indent";
			this.editUnindent.Text = "Un-Indent";
			this.editUnindent.Tooltip = "Un-Indent";
			// 
			// barItem19
			// 
			this.barItem19.ID = "barItem19";
			this.barItem19.Text = "-";
			// 
			// editGoto
			// 
			this.editGoto.ID = "Goto Line...";
			this.editGoto.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
			this.editGoto.ShowMnemonicUnderlinesAlways = true;
			this.editGoto.Tag = "Goto Line...";
			this.editGoto.Text = "&Goto Line...";
			// 
			// viewMenu
			// 
			this.viewMenu.ID = "View";
			this.viewMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.viewWrap,
            this.viewLineNumbers,
            this.viewToolTips,
            this.viewAutoCompletes,
            this.viewToolbar,
            this.viewStatusBar,
            this.viewControlObjects,
            this.barItem4,
            this.viewAutoIndentParent,
            this.barItem6,
            this.viewExpandAll,
            this.viewCollapseAll});
			this.viewMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.viewMenu.Tag = "View";
			this.viewMenu.Text = "View";
			this.viewMenu.Tooltip = "View Options";
			// 
			// viewWrap
			// 
			this.viewWrap.ID = "Word Wrap";
			this.viewWrap.ShowMnemonicUnderlinesAlways = true;
			this.viewWrap.Tag = "Word Wrap";
			this.viewWrap.Text = "&Word Wrap";
			// 
			// viewLineNumbers
			// 
			this.viewLineNumbers.Checked = true;
			this.viewLineNumbers.ID = "Line Numbers";
			this.viewLineNumbers.ShowMnemonicUnderlinesAlways = true;
			this.viewLineNumbers.Tag = "Line Numbers";
			this.viewLineNumbers.Text = "&Line Numbers";
			// 
			// viewToolTips
			// 
			this.viewToolTips.Checked = true;
			this.viewToolTips.ID = "viewFunctionTooltips";
			this.viewToolTips.ShowMnemonicUnderlinesAlways = true;
			this.viewToolTips.Tag = "Function Tooltips";
			this.viewToolTips.Text = "Fu&nction Tooltips";
			// 
			// viewAutoCompletes
			// 
			this.viewAutoCompletes.Checked = true;
			this.viewAutoCompletes.ID = "viewAutoCompletes";
			this.viewAutoCompletes.ShowMnemonicUnderlinesAlways = true;
			this.viewAutoCompletes.Tag = "Autocomplete";
			this.viewAutoCompletes.Text = "Autocomplete";
			this.viewAutoCompletes.Tooltip = "Suggest list of function names to complete";
			// 
			// viewToolbar
			// 
			this.viewToolbar.Checked = true;
			this.viewToolbar.ID = "ViewToolBar";
			this.viewToolbar.ShowMnemonicUnderlinesAlways = true;
			this.viewToolbar.Tag = "Toolbar";
			this.viewToolbar.Text = "&Toolbar";
			this.viewToolbar.Tooltip = "Show the toolbar";
			// 
			// viewStatusBar
			// 
			this.viewStatusBar.ID = "Status Bar";
			this.viewStatusBar.ShowMnemonicUnderlinesAlways = true;
			this.viewStatusBar.Tag = "Status Bar";
			this.viewStatusBar.Text = "&Status Bar";
			this.viewStatusBar.Tooltip = "Show the status bar on the bottom of the edit window";
			// 
			// viewControlObjects
			// 
			this.viewControlObjects.Checked = true;
			this.viewControlObjects.ID = "Control Objects";
			this.viewControlObjects.ShowMnemonicUnderlinesAlways = true;
			this.viewControlObjects.Tag = "Control Objects";
			this.viewControlObjects.Text = "Control &Objects";
			this.viewControlObjects.Tooltip = "Show control objects";
			// 
			// barItem4
			// 
			this.barItem4.ID = "barItem4";
			this.barItem4.Text = "-";
			// 
			// viewAutoIndentParent
			// 
			this.viewAutoIndentParent.ID = "Auto-indent";
			this.viewAutoIndentParent.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.viewAutoIndentNone,
            this.viewAutoIndentBlock,
            this.viewAutoIndentSmart});
			this.viewAutoIndentParent.Tag = "Auto-indent";
			this.viewAutoIndentParent.Text = "&Auto-indent";
			// 
			// viewAutoIndentNone
			// 
			this.viewAutoIndentNone.Checked = true;
			this.viewAutoIndentNone.ID = "None";
			this.viewAutoIndentNone.Tag = "None";
			this.viewAutoIndentNone.Text = "None";
			// 
			// viewAutoIndentBlock
			// 
			this.viewAutoIndentBlock.ID = "Block";
			this.viewAutoIndentBlock.Tag = "Block";
			this.viewAutoIndentBlock.Text = "Block";
			this.viewAutoIndentBlock.Visible = false;
			// 
			// viewAutoIndentSmart
			// 
			this.viewAutoIndentSmart.ID = "Smart";
			this.viewAutoIndentSmart.Tag = "Smart";
			this.viewAutoIndentSmart.Text = "Smart";
			// 
			// barItem6
			// 
			this.barItem6.ID = "barItem6";
			this.barItem6.Text = "-";
			// 
			// viewExpandAll
			// 
			this.viewExpandAll.ID = "ViewExpandAll";
			this.viewExpandAll.ShowMnemonicUnderlinesAlways = true;
			this.viewExpandAll.Tag = "Expand All Regions";
			this.viewExpandAll.Text = "&Expand All Regions";
			// 
			// viewCollapseAll
			// 
			this.viewCollapseAll.ID = "viewCollapseAll";
			this.viewCollapseAll.ShowMnemonicUnderlinesAlways = true;
			this.viewCollapseAll.Tag = "Collapse All Regions";
			this.viewCollapseAll.Text = "&Collapse All Regions";
			// 
			// insertMenu
			// 
			this.insertMenu.ID = "Insert";
			this.insertMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.insertFunction,
            this.insertCubeRef});
			this.insertMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.insertMenu.Tag = "Insert";
			this.insertMenu.Text = "Insert";
			this.insertMenu.Tooltip = "Insert Options";
			// 
			// insertFunction
			// 
			this.insertFunction.ID = "Function";
			this.insertFunction.Shortcut = System.Windows.Forms.Shortcut.F7;
			this.insertFunction.ShowMnemonicUnderlinesAlways = true;
			this.insertFunction.Tag = "Function";
			this.insertFunction.Text = "&Function";
			this.insertFunction.Tooltip = "Insert TM1 Rule Function from List";
			// 
			// insertCubeRef
			// 
			this.insertCubeRef.ID = "Cube Reference";
			this.insertCubeRef.Shortcut = System.Windows.Forms.Shortcut.F8;
			this.insertCubeRef.ShowMnemonicUnderlinesAlways = true;
			this.insertCubeRef.Tag = "Cube Reference";
			this.insertCubeRef.Text = "&Cube Reference";
			// 
			// toolsMenu
			// 
			this.toolsMenu.ID = "Tools";
			this.toolsMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.toolsPreferences,
            this.toolsOptions});
			this.toolsMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.toolsMenu.Tag = "Tools";
			this.toolsMenu.Text = "Tools";
			this.toolsMenu.Tooltip = "Tools Options";
			// 
			// toolsPreferences
			// 
			this.toolsPreferences.ID = "Preferences...";
			this.toolsPreferences.ShowMnemonicUnderlinesAlways = true;
			this.toolsPreferences.Tag = "Preferences...";
			this.toolsPreferences.Text = "Preferences...";
			this.toolsPreferences.Tooltip = "Set Preferences";
			// 
			// toolsOptions
			// 
			this.toolsOptions.ID = "Options...";
			this.toolsOptions.ShowMnemonicUnderlinesAlways = true;
			this.toolsOptions.Tag = "Options...";
			this.toolsOptions.Text = "Options...";
			this.toolsOptions.Tooltip = "Set syntax coloring and edit behavior";
			// 
			// helpMenu
			// 
			this.helpMenu.ID = "Help";
			this.helpMenu.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.helpRules,
            this.helpFunctions});
			this.helpMenu.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
			this.helpMenu.Tag = "Help";
			this.helpMenu.Text = "Help";
			this.helpMenu.Tooltip = "Help Options";
			// 
			// helpRules
			// 
			this.helpRules.ID = "Rules Editor";
			this.helpRules.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.helpRules.ShowMnemonicUnderlinesAlways = true;
			this.helpRules.Tag = "Rules Editor";
			this.helpRules.Text = "Rules Editor";
			this.helpRules.Tooltip = "Help on TM1 Rules Editor";
			// 
			// helpFunctions
			// 
			this.helpFunctions.ID = "Rules Functions";
			this.helpFunctions.Shortcut = System.Windows.Forms.Shortcut.F11;
			this.helpFunctions.ShowMnemonicUnderlinesAlways = true;
			this.helpFunctions.Tag = "Rules Functions";
			this.helpFunctions.Text = "Rules Functions";
			this.helpFunctions.Tooltip = "Help on TM1 Rules Functions";
			// 
			// toolBar1
			// 
			this.toolBar1.AccessibleDescription = "Main Toolbar";
			this.toolBar1.AccessibleName = "toolBar1";
			this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbbImport,
            this.tbbSave,
            this.tbbCompile,
            this.sep1,
            this.tbbCubeRef,
            this.tbbFunction,
            this.tbbBrackets,
            this.tbbRHSOptions,
            this.sep3,
            this.tbbCut,
            this.tbbCopy,
            this.tbbPaste,
            this.tbbDelete,
            this.tbbClear,
            this.sep2,
            this.tbbUndo,
            this.tbbRedo,
            this.sep4,
            this.tbbIndent,
            this.tbbUnindent,
            this.sep5,
            this.tbbFind,
            this.tbbPrint,
            this.tbbHelp});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.toolbarImageList;
			this.toolBar1.Location = new System.Drawing.Point(0, 25);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(584, 28);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.Tag = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbbImport
			// 
			this.tbbImport.ImageIndex = 0;
			this.tbbImport.Name = "tbbImport";
			this.tbbImport.Tag = "Import";
			this.tbbImport.ToolTipText = "Import";
			// 
			// tbbSave
			// 
			this.tbbSave.ImageIndex = 1;
			this.tbbSave.Name = "tbbSave";
			this.tbbSave.Tag = "Save";
			this.tbbSave.ToolTipText = "Save";
			// 
			// tbbCompile
			// 
			this.tbbCompile.ImageIndex = 2;
			this.tbbCompile.Name = "tbbCompile";
			this.tbbCompile.Tag = "Compile";
			this.tbbCompile.ToolTipText = "Check Syntax";
			// 
			// sep1
			// 
			this.sep1.Name = "sep1";
			this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep1.Tag = "sep1";
			// 
			// tbbCubeRef
			// 
			this.tbbCubeRef.ImageIndex = 3;
			this.tbbCubeRef.Name = "tbbCubeRef";
			this.tbbCubeRef.Tag = "CubeRef";
			this.tbbCubeRef.ToolTipText = "Insert Cube Reference";
			// 
			// tbbFunction
			// 
			this.tbbFunction.ImageIndex = 4;
			this.tbbFunction.Name = "tbbFunction";
			this.tbbFunction.Tag = "Function";
			this.tbbFunction.ToolTipText = "Insert Function";
			// 
			// tbbBrackets
			// 
			this.tbbBrackets.ImageIndex = 5;
			this.tbbBrackets.Name = "tbbBrackets";
			this.tbbBrackets.Tag = "Brackets";
			this.tbbBrackets.ToolTipText = "Insert Brackets (Area Definition)";
			// 
			// tbbRHSOptions
			// 
			this.tbbRHSOptions.DropDownMenu = this.contextMenu1;
			this.tbbRHSOptions.ImageIndex = 22;
			this.tbbRHSOptions.Name = "tbbRHSOptions";
			this.tbbRHSOptions.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.tbbRHSOptions.Tag = "rhs";
			this.tbbRHSOptions.ToolTipText = "Insert Qualifier or Operator: =, =>, = C:, = N:, = S:, *, /, \\, +, -, ;";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.toolbarDropDownItem1,
            this.toolbarDropDownItem2,
            this.toolbarDropDownItem3,
            this.toolbarDropDownItem4,
            this.toolbarDropDownItem5,
            this.menuItem1,
            this.toolbarDropDownItem6,
            this.toolbarDropDownItem7,
            this.toolbarDropDownItem8,
            this.toolbarDropDownItem9,
            this.toolbarDropDownItem10});
			// 
			// toolbarDropDownItem1
			// 
			this.toolbarDropDownItem1.Index = 0;
			this.toolbarDropDownItem1.Text = "=";
			this.toolbarDropDownItem1.Click += new System.EventHandler(this.toolbarDropDownItem1_Click);
			// 
			// toolbarDropDownItem2
			// 
			this.toolbarDropDownItem2.Index = 1;
			this.toolbarDropDownItem2.Text = "=>";
			this.toolbarDropDownItem2.Click += new System.EventHandler(this.toolbarDropDownItem2_Click);
			// 
			// toolbarDropDownItem3
			// 
			this.toolbarDropDownItem3.Index = 2;
			this.toolbarDropDownItem3.Text = "= C:";
			this.toolbarDropDownItem3.Click += new System.EventHandler(this.toolbarDropDownItem3_Click);
			// 
			// toolbarDropDownItem4
			// 
			this.toolbarDropDownItem4.Index = 3;
			this.toolbarDropDownItem4.Text = "= N:";
			this.toolbarDropDownItem4.Click += new System.EventHandler(this.toolbarDropDownItem4_Click);
			// 
			// toolbarDropDownItem5
			// 
			this.toolbarDropDownItem5.Index = 4;
			this.toolbarDropDownItem5.Text = "= S:";
			this.toolbarDropDownItem5.Click += new System.EventHandler(this.toolbarDropDownItem5_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// toolbarDropDownItem6
			// 
			this.toolbarDropDownItem6.Index = 6;
			this.toolbarDropDownItem6.Text = "*";
			this.toolbarDropDownItem6.Click += new System.EventHandler(this.toolbarDropDownItem6_Click);
			// 
			// toolbarDropDownItem7
			// 
			this.toolbarDropDownItem7.Index = 7;
			this.toolbarDropDownItem7.Text = "+";
			this.toolbarDropDownItem7.Click += new System.EventHandler(this.toolbarDropDownItem7_Click);
			// 
			// toolbarDropDownItem8
			// 
			this.toolbarDropDownItem8.Index = 8;
			this.toolbarDropDownItem8.Text = "/";
			this.toolbarDropDownItem8.Click += new System.EventHandler(this.toolbarDropDownItem8_Click);
			// 
			// toolbarDropDownItem9
			// 
			this.toolbarDropDownItem9.Index = 9;
			this.toolbarDropDownItem9.Text = "\\";
			this.toolbarDropDownItem9.Click += new System.EventHandler(this.toolbarDropDownItem9_Click);
			// 
			// toolbarDropDownItem10
			// 
			this.toolbarDropDownItem10.Index = 10;
			this.toolbarDropDownItem10.Text = ";";
			this.toolbarDropDownItem10.Click += new System.EventHandler(this.toolbarDropDownItem10_Click);
			// 
			// sep3
			// 
			this.sep3.Name = "sep3";
			this.sep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep3.Tag = "sep3";
			// 
			// tbbCut
			// 
			this.tbbCut.ImageIndex = 6;
			this.tbbCut.Name = "tbbCut";
			this.tbbCut.Tag = "Cut";
			this.tbbCut.ToolTipText = "Cut";
			// 
			// tbbCopy
			// 
			this.tbbCopy.ImageIndex = 7;
			this.tbbCopy.Name = "tbbCopy";
			this.tbbCopy.Tag = "Copy";
			this.tbbCopy.ToolTipText = "Copy";
			// 
			// tbbPaste
			// 
			this.tbbPaste.ImageIndex = 8;
			this.tbbPaste.Name = "tbbPaste";
			this.tbbPaste.Tag = "Paste";
			this.tbbPaste.ToolTipText = "Paste";
			// 
			// tbbDelete
			// 
			this.tbbDelete.ImageIndex = 9;
			this.tbbDelete.Name = "tbbDelete";
			this.tbbDelete.Tag = "Delete";
			this.tbbDelete.ToolTipText = "Delete";
			// 
			// tbbClear
			// 
			this.tbbClear.ImageIndex = 16;
			this.tbbClear.Name = "tbbClear";
			this.tbbClear.Tag = "Clear";
			this.tbbClear.ToolTipText = "Clear";
			this.tbbClear.Visible = false;
			// 
			// sep2
			// 
			this.sep2.Name = "sep2";
			this.sep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep2.Tag = "sep2";
			// 
			// tbbUndo
			// 
			this.tbbUndo.ImageIndex = 10;
			this.tbbUndo.Name = "tbbUndo";
			this.tbbUndo.Tag = "Undo";
			this.tbbUndo.ToolTipText = "Undo";
			// 
			// tbbRedo
			// 
			this.tbbRedo.ImageIndex = 11;
			this.tbbRedo.Name = "tbbRedo";
			this.tbbRedo.Tag = "Redo";
			this.tbbRedo.ToolTipText = "Redo";
			// 
			// sep4
			// 
			this.sep4.Name = "sep4";
			this.sep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep4.Tag = "sep4";
			// 
			// tbbIndent
			// 
			this.tbbIndent.ImageIndex = 13;
			this.tbbIndent.Name = "tbbIndent";
			this.tbbIndent.Tag = "Indent";
			this.tbbIndent.ToolTipText = "Indent";
			// 
			// tbbUnindent
			// 
			this.tbbUnindent.ImageIndex = 12;
			this.tbbUnindent.Name = "tbbUnindent";
			this.tbbUnindent.Tag = "Unindent";
			this.tbbUnindent.ToolTipText = "Unindent";
			// 
			// sep5
			// 
			this.sep5.Name = "sep5";
			this.sep5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sep5.Tag = "sep5";
			// 
			// tbbFind
			// 
			this.tbbFind.ImageIndex = 16;
			this.tbbFind.Name = "tbbFind";
			this.tbbFind.Tag = "Find";
			this.tbbFind.ToolTipText = "Find";
			// 
			// tbbPrint
			// 
			this.tbbPrint.ImageIndex = 14;
			this.tbbPrint.Name = "tbbPrint";
			this.tbbPrint.Tag = "Print";
			this.tbbPrint.ToolTipText = "Print";
			// 
			// tbbHelp
			// 
			this.tbbHelp.ImageIndex = 15;
			this.tbbHelp.Name = "tbbHelp";
			this.tbbHelp.Tag = "Help";
			this.tbbHelp.ToolTipText = "Help";
			// 
			// toolbarImageList
			// 
			this.toolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImageList.ImageStream")));
			this.toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.toolbarImageList.Images.SetKeyName(0, "");
			this.toolbarImageList.Images.SetKeyName(1, "");
			this.toolbarImageList.Images.SetKeyName(2, "");
			this.toolbarImageList.Images.SetKeyName(3, "");
			this.toolbarImageList.Images.SetKeyName(4, "");
			this.toolbarImageList.Images.SetKeyName(5, "");
			this.toolbarImageList.Images.SetKeyName(6, "");
			this.toolbarImageList.Images.SetKeyName(7, "");
			this.toolbarImageList.Images.SetKeyName(8, "");
			this.toolbarImageList.Images.SetKeyName(9, "");
			this.toolbarImageList.Images.SetKeyName(10, "");
			this.toolbarImageList.Images.SetKeyName(11, "");
			this.toolbarImageList.Images.SetKeyName(12, "");
			this.toolbarImageList.Images.SetKeyName(13, "");
			this.toolbarImageList.Images.SetKeyName(14, "");
			this.toolbarImageList.Images.SetKeyName(15, "");
			this.toolbarImageList.Images.SetKeyName(16, "");
			this.toolbarImageList.Images.SetKeyName(17, "");
			this.toolbarImageList.Images.SetKeyName(18, "");
			this.toolbarImageList.Images.SetKeyName(19, "");
			this.toolbarImageList.Images.SetKeyName(20, "");
			this.toolbarImageList.Images.SetKeyName(21, "");
			this.toolbarImageList.Images.SetKeyName(22, "rhs16x16.gif");
			// 
			// editControl1
			// 
			this.editControl1.Configurator = config1;
			this.editControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.editControl1.DropAllFiles = false;
			this.editControl1.FileExtensions = new string[] {
        ".rux",
        ".rxu"};
			this.editControl1.Location = new System.Drawing.Point(0, 53);
			this.editControl1.Name = "editControl1";
			this.editControl1.PseudoFileName = "";
			this.editControl1.SaveOnClose = false;
			this.editControl1.Size = new System.Drawing.Size(584, 355);
			this.editControl1.StatusBarSettings.EncodingPanel.Visible = false;
			this.editControl1.StatusBarSettings.FileNamePanel.Visible = false;
			this.editControl1.StatusBarSettings.StatusPanel.MinWidth = 70;
			this.editControl1.StatusBarSettings.TextPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.editControl1.TabIndex = 1;
			this.editControl1.Text = "";
			this.editControl1.UseXPStyle = false;
			this.editControl1.ContextPromptBeforeOpen += new System.ComponentModel.CancelEventHandler(this.editControl1_ContextPromptBeforeOpen);
			this.editControl1.ContextChoiceOpen += new Syncfusion.Windows.Forms.Edit.ContextChoiceEventHandler(this.editControl1_ContextChoiceOpen);
			this.editControl1.Closing += new Syncfusion.Windows.Forms.Edit.StreamCloseEventHandler(this.editControl1_Closing);
			this.editControl1.ContextPromptClose += new Syncfusion.Windows.Forms.Edit.ContextPromptCloseEventHandler(this.editControl1_ContextPromptClose);
			this.editControl1.ContextChoiceBeforeOpen += new System.ComponentModel.CancelEventHandler(this.editControl1_ContextChoiceBeforeOpen);
			this.editControl1.ContextChoiceItemSelected += new Syncfusion.Windows.Forms.Edit.ContextChoiceItemSelectedEventHandler(this.editControl1_ContextChoiceItemSelected);
			this.editControl1.ContextPromptSelectionChanged += new Syncfusion.Windows.Forms.Edit.ContextPromptSelectionChangedEventHandler(this.editControl1_ContextPromptSelectionChanged);
			this.editControl1.ContextPromptOpen += new Syncfusion.Windows.Forms.Edit.ContextPromptUpdateEventHandler(this.editControl1_ContextPromptOpen);
			this.editControl1.RegisteringKeyCommands += new System.EventHandler(this.editControl1_RegisteringKeyCommands);
			this.editControl1.RegisteringDefaultKeyBindings += new System.EventHandler(this.editControl1_RegisteringDefaultKeyBindings);
			this.editControl1.TextChanging += new Syncfusion.Windows.Forms.Edit.TextChangingEventHandler(this.editControl1_TextChanging);
			this.editControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.editControl1_MouseDown);
			this.editControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editControl1_KeyDown);
			this.editControl1.ContextChoiceSelectedTextInsert += new Syncfusion.Windows.Forms.Edit.ContextChoiceTextInsertEventHandler(this.editControl1_ContextChoiceSelectedTextInsert);
			this.editControl1.ContextChoiceClose += new Syncfusion.Windows.Forms.Edit.ContextChoiceCloseEventHandler(this.editControl1_ContextChoiceClose);
			this.editControl1.UpdateContextToolTip += new Syncfusion.Windows.Forms.Edit.UpdateTooltipEventHandler(this.editControl1_UpdateContextToolTip);
			// 
			// barItem1
			// 
			this.barItem1.ID = "barItem1";
			this.barItem1.ImageIndex = 1;
			this.barItem1.ImageList = this.toolbarImageList;
			this.barItem1.UpdateUIOnAppIdle = true;
			// 
			// barItem2
			// 
			this.barItem2.ID = "barItem2";
			this.barItem2.ImageIndex = 3;
			this.barItem2.ImageList = this.toolbarImageList;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "Icon.ico");
			this.imageList1.Images.SetKeyName(1, "Save.ico");
			this.imageList1.Images.SetKeyName(2, "appaloosa.ico");
			this.imageList1.Images.SetKeyName(3, "plats.ico");
			this.imageList1.Images.SetKeyName(4, "damier.ico");
			this.imageList1.Images.SetKeyName(5, "zigzag.ico");
			this.imageList1.Images.SetKeyName(6, "ball.ico");
			this.imageList1.Images.SetKeyName(7, "eight.ico");
			this.imageList1.Images.SetKeyName(8, "conga.ico");
			this.imageList1.Images.SetKeyName(9, "checker.ico");
			this.imageList1.Images.SetKeyName(10, "bubbles.ico");
			// 
			// subsetEditorTimer
			// 
			this.subsetEditorTimer.Tick += new System.EventHandler(this.subsetEditorTimer_Tick);
			// 
			// dimensionCheckTimer
			// 
			this.dimensionCheckTimer.Tick += new System.EventHandler(this.dimensionCheckTimer_Tick);
			// 
			// timerAutoSave
			// 
			this.timerAutoSave.Tick += new System.EventHandler(this.timerAutoSave_Tick);
			// 
			// timer1
			// 
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// TM1RuleEdit
			// 
			this.Controls.Add(this.editControl1);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.xpToolBar1);
			this.Name = "TM1RuleEdit";
			this.Size = new System.Drawing.Size(584, 408);
			((System.ComponentModel.ISupportInitialize)(this.editControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// Text of the lexem just before the caret, written by ContextChoiceBeforeOpen and
		/// ContextChoiceOpen for the keyword checks and cleared when ContextChoiceOpen finishes.
		/// </summary>
		private string customTagVal = "";
	}
}

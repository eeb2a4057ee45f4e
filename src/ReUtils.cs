/*
 * Static helpers for an editor, covering three jobs. The first opens help pages in the browser
 * registered for HTTP: Internet Explorer is driven through late-bound COM, and any other browser
 * is started as a process. The second reads a language setting from tm1p.ini, looking in the
 * per-user folder and then the all-users application data folder, and applies it as the thread
 * culture. The third writes user settings into a preferences XML file, building a fresh one from
 * an embedded resource when none exists. The two cached folder paths at the end are shared by the
 * ini code and the XML code.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using Microsoft.Win32;

namespace Lanrovan.Controls
{
  public class ReUtils
  {
    /// <summary>
    /// Opens a help document in the system's default browser
    /// </summary>
    /// <param name="target">url pointing to HTML doc</param>
    public static void CallHelp(string target)
    {
      try
      {
        // Internet Explorer is driven directly, other browsers are started with the url
        string sBrowser = GetDefaultBrowser();

        // GetDefaultBrowser runs inside this try, so a missing HTTP open command or an unreadable
        // value ends in the general catch below, which shows the message.
        if (BrowserIsIE(sBrowser))
        {
          CallIEHelp(target);
        }
        else
        {
          Process p = new Process();
          p.StartInfo.FileName = sBrowser;
          // The URL is wrapped in quotes so a path with spaces reaches the browser as a single
          // argument.
          p.StartInfo.Arguments = "\"" + target + "\"";
          p.Start();
        }
      }
      catch (System.ComponentModel.Win32Exception ce)
      {
        // Only a Win32Exception with this exact error code is shown to the user; any other
        // Win32Exception is swallowed without a message.
        if (ce.ErrorCode == -2147467259)
        {
          MessageBox.Show(ce.Message);
        }
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    static bool BrowserIsIE(string path)
    {
      // Any path containing "iexplore", in any letter case, counts as Internet Explorer.
      string temp = path.ToLower();
      if (temp.IndexOf("iexplore") >= 0)
        return (true);
      return (false);
    }

    /// <summary>
    /// Starts a new Internet Explorer instance by ProgID and drives it by name through late
    /// binding. If the ProgID is not registered, the type is null, CreateInstance throws, and
    /// CallHelp's catch reports the error.
    /// </summary>
    private static void CallIEHelp(string target)
    {
      int hwnd;

      string progId = "InternetExplorer.Application";
      Type IEType = Type.GetTypeFromProgID(progId);
      object o = System.Activator.CreateInstance(IEType);

      // Navigate takes five arguments; only the URL is supplied and the remaining optional ones
      // are passed as null.
      object[] NavParms = new object[] { target, null, null, null, null };

      IEType.InvokeMember("Visible",
                       BindingFlags.SetProperty, null, o, new object[] { true });

      IEType.InvokeMember("Navigate",
                       BindingFlags.InvokeMethod, null, o, NavParms);

      // The window handle is read only after the window has been made visible and navigation has
      // started, and is then used to bring that window to the front.
      hwnd = (int)GetProperty(o, "hwnd");

      SetForegroundWindow(hwnd);

      Marshal.ReleaseComObject(o);
    }

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern int SetForegroundWindow(int hwnd);

    /// <summary>
    /// GetProperty, SetProperty and CallMethod bind by name at run time against the object's actual
    /// type. For a COM object they dispatch through IDispatch, so misspelled names fail only when
    /// the call runs.
    /// </summary>
    public static object GetProperty(object loObject, string lcProperty)
    {
      return loObject.GetType().InvokeMember(lcProperty,
                                             BindingFlags.GetProperty,
                                             null, loObject, null);
    }

    public static void SetProperty(object loObject, string lcProperty,
                                   params object[] loValue)
    {
      loObject.GetType().InvokeMember(lcProperty,
                                      BindingFlags.SetProperty,
                                      null, loObject, loValue);
    }

    public static object CallMethod(object loObject, string lcMethod,
                                    params object[] loParams)
    {
      return loObject.GetType().InvokeMember(lcMethod,
                                              BindingFlags.InvokeMethod,
                                              null,
                                              loObject,
                                              loParams);
    }


    /// <summary>
    /// get the systems default browser path
    /// </summary>
    /// <returns>And executable path to browser</returns>
    private static string GetDefaultBrowser()
    {

      string result = string.Empty;
      RegistryKey key = null;
      try
      {
        // The key is opened read-only, and the finally block closes it even when reading the value
        // throws.
        key = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

        // trim off quotes
        result = key.GetValue(null).ToString().ToLower().Replace("\"", "");

        // The stored command line often carries arguments after the program path. For example,
        // "C:\Program Files\Web\web.exe" -- "%1" becomes c:\program files\web\web.exe -- %1 once
        // lowered and unquoted, and is then cut just after its last ".exe".
        if (!result.EndsWith("exe"))
          result = result.Substring(0, result.LastIndexOf(".exe") + 4);

      }
      finally
      {
        if (key != null)
          key.Close();
      }

      return result;
    }


    /// <summary>
    /// Scans the neutral cultures for a case-insensitive match on the three-letter ISO name, so
    /// "ENG" gives "en" and "DEU" gives "de". When nothing matches, or listing the cultures fails,
    /// the result is an empty string.
    /// </summary>
    public static string LocalizationThreeToTwoLetters(string locString)
    {
      string mTwoLetters="";
      try
      {
        foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
        {
          if (String.Compare(ci.ThreeLetterISOLanguageName, locString, true) == 0)
          {
            mTwoLetters = ci.TwoLetterISOLanguageName;
            break;
          }
        }
      }
      catch (Exception Ex)
      {
        Tm1ApiDef.Logger("Error converting localization string: " + Ex.Message, Tm1ApiFuncs.LOG_WARN);
      }
      return mTwoLetters.Trim().ToLower();
    }



    public static string LocalizationString()
  {
      // "ENG" is returned unchanged when neither ini file exists, when no usable language line is
      // found, or when reading fails, since the catch below is empty.
      string locale = "ENG";
      try
      {
        string locLanguageName = "";
        string filename = "tm1p.ini";
        string tm1LanrovanDataDirectory = ApplicationDataPath;
        string filenameToCheck = tm1LanrovanDataDirectory + @"\Lanrovan\TM1\" + filename;

        // check 'local' version of the ini file
        if (File.Exists(filenameToCheck) == false)
        {
          // check common local version of the ini file
          tm1LanrovanDataDirectory = CommonApplicationDataPath;
          filenameToCheck = tm1LanrovanDataDirectory + @"\Lanrovan\TM1\" + filename;
          if (File.Exists(filenameToCheck) == false)
          {
            return locale;
          }
        }
        
        StreamReader ReadFile;
        ReadFile = File.OpenText(filenameToCheck);
        string line = "";
        while ((line = ReadFile.ReadLine()) != null)
        {
          line = line.ToLower();
          // The first line containing "language" anywhere, whether in a key or a value, decides
          // the outcome; later lines are never read.
          if (line.IndexOf("language") >= 0)
          {
            // A line with no "=", with "=" as its first character, or with nothing after the "="
            // stops the search and keeps the default. For example, "Language = deu" yields "DEU".
            if (line.IndexOf("=") <= 0 || ((line.IndexOf("=") + 1) >= line.Length))
              break;
            locLanguageName = line.Substring(line.IndexOf("=") + 1);
            locLanguageName = locLanguageName.Trim();
            if (locLanguageName == "")
              break;
            locale = locLanguageName.ToUpper();
            break;
          }
        }
        ReadFile.Close();
      }
      catch(Exception )
      {
      }
      return locale;
    }


    public static void SetCurCulture()
  {
      string tm1Lang = LocalizationString();
      // "sch" is turned into "zh-CN" directly; every other code goes through the
      // three-to-two-letter lookup.
      if (tm1Lang.ToLower() == "sch")
      {
        tm1Lang = "zh-CN";
      }
      else
      {
        tm1Lang = LocalizationThreeToTwoLetters(tm1Lang);
      }

      try
      {
        // CreateSpecificCulture expands a neutral code into a specific culture, for example "de"
        // into de-DE.
        CultureInfo ci = CultureInfo.CreateSpecificCulture(tm1Lang);
        // When the language is English, the thread's existing culture is left untouched; any other
        // culture replaces both the formatting culture and the UI culture.
        if (String.Compare(tm1Lang, "en", true) != 0)
        {
          Thread.CurrentThread.CurrentCulture = ci;
          Thread.CurrentThread.CurrentUICulture = ci;
        }
      }
      catch (Exception Ex)
      {
        Tm1ApiDef.Logger("Error setting culture: " + Ex.Message, Tm1ApiFuncs.LOG_WARN);
      }
    }

    public static void SaveOptions(string settings)
    {
      string xmlDir = @"\Lanrovan\TM1\";
      string xmlFile = "TM1RuleEditUserPrefs.xml";

      string xmlFullPath = ReUtils.ApplicationDataPath + xmlDir + xmlFile;

      // The caller passes a fragment wrapped in settings tags. Every occurrence of those tags is
      // removed, so only the inner elements are stored under the file's own settings node.
      string currSettings = settings.Replace("<settings>", "");
      currSettings = currSettings.Replace("</settings>", "");

      // A failure to create the folder is ignored here; the save below then fails and is logged
      // by the general catch.
      if (!Directory.Exists(ReUtils.ApplicationDataPath + @"\Lanrovan\TM1"))
      {
        try 
        {
          Directory.CreateDirectory(ReUtils.ApplicationDataPath + @"\Lanrovan\TM1");
        }
        catch (Exception)
        {}

      }

      XmlDocument xmlDoc = new XmlDocument();
      try
      {
        // Create File with attributes, if it doesn't exist
        if (!File.Exists(xmlFullPath))
        {
          xmlDoc.LoadXml(createStub());
        }
        else
        {
          xmlDoc.Load(xmlFullPath);
        }

        // get Settings node 
        XmlNode settingsNode = xmlDoc.SelectSingleNode("/preferences/settings");
        // A file that lacks /preferences/settings gets a new settings element appended to its root
        // element.
        if (settingsNode == null)
          settingsNode = xmlDoc.DocumentElement.AppendChild(xmlDoc.CreateElement("settings"));

        // delete previous settings
        settingsNode.InnerXml = "";

        // add new settings
        settingsNode.InnerXml = currSettings;

        //save the Modified document
        xmlDoc.Save(xmlFullPath);
      }
      catch (System.Xml.XmlException Ex)
      {
        // An XmlException can come from a malformed existing file or from a malformed settings
        // fragment; either way the message box appears and nothing is written.
        MessageBox.Show("Local Config file error, restoring defaults\n" + Ex.Message);
      }
      catch (Exception Ex)
      {
        Tm1ApiDef.Logger("Error saving options: " + Ex.Message, Tm1ApiFuncs.LOG_WARN);
      }
    }

    /// <summary>
    /// Builds the initial preferences document. It holds an XML declaration, a preferences root, a
    /// copy of the formats element of the TM1Rule language taken from the embedded
    /// LanrovanEditConfig.xml resource, and an empty settings element.
    /// </summary>
    private static string createStub()
    {
      string stubXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
      stubXML += "\r\n<preferences>";
      // add the languages config file to the user preferences
      // so on start up MergeUserConfig() handles this section
      // better
      Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Lanrovan.Controls.LanrovanEditConfig.xml");
      XmlDocument xmlLanguagesDoc = new System.Xml.XmlDocument();
      xmlLanguagesDoc.Load(s);
      s.Close();
      // pull only the tm1rules section of the document
      XmlNode tm1rulesSection = xmlLanguagesDoc.SelectSingleNode("/ArrayOfConfigLanguage/ConfigLanguage[@name='TM1Rule']/formats");
      stubXML += tm1rulesSection.OuterXml;
      stubXML += "\r\n<settings>";
      stubXML += "\r\n</settings>";
      stubXML += "\r\n</preferences>";

      return (stubXML);
    }


    /// <summary>
    /// Both folder paths are resolved once, when the class is first used, and are reused by every
    /// later call.
    /// </summary>
    private static readonly string ApplicationDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
    private static readonly string CommonApplicationDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
  }
}

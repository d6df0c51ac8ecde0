/*
 * Holds the options of a report page setup, adding a mode number, three class flags, table and
 * section switches and a list of plug names to the inherited page settings. Both constructors go
 * through Load, so an instance always starts filled in. Save writes every field under a key
 * through RegENVIS and then lets the base class store its own values. Load either sets fixed
 * defaults or reads the stored values, then corrects combinations that would leave nothing to
 * show.
 */
using KMB.Lib;
using KMB.GUILib.TT.Reports;
using KMB.GUILib;
using System.Xml.Serialization;
using DevExpress.XtraReports.UI;
//---------------------------------------
namespace EltaNex.eplug
{ 
    [XmlRoot(Namespace = "EltaNex")]
    public class Setting : PageSetup
    {
        /// <summary>
        /// Load keeps this within 0 to 2.
        /// </summary>
        public int EN;
        public bool Class1;
        public bool Class2;
        public bool Class3;
        public bool UsePQMain;
        public bool HarmTable;
        public bool HideOK;
        public bool Summary;
        public bool Details;
        public string[] plugs;

        //------------------------------------
        public Setting(string key)
        {
            Load(key);
        }
        public Setting()
        {
            // A null key gives the built-in defaults without reading any stored values.
            Load(null);
        }
        //--------------------------------------
        ////---------------------------------
        #region ===save

        public override void Save(string key)
        {
            // Nothing is written for a null key, since Load treats that key as "use defaults".
            if (key == null) { return; }
            RegENVIS.writeInt(key, "EN", EN);
            // Flags are stored as 1 or 0 because Load compares the read value with 1.
            RegENVIS.writeInt(key, "UsePQMain", UsePQMain ? 1 : 0);
            RegENVIS.writeInt(key, "Class1", Class1 ? 1 : 0);
            RegENVIS.writeInt(key, "Class2", Class2 ? 1 : 0);
            RegENVIS.writeInt(key, "Class3", Class3 ? 1 : 0);
            RegENVIS.writeInt(key, "HarmTable", HarmTable ? 1 : 0);
            RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
            RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
            RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
            RegENVIS.writeStringArray(key, "Plugs", plugs);
            // The base call comes last so the page settings are stored under the same key.
            base.Save(key);
        }
        #endregion
        #region ===load
        public override void Load(string key) 
        {
            if (key == null)
            {
                EN = 1;
                UsePQMain = true;
                Class1 = true;
                Class2= true;
                Class3= true;
                HarmTable = true;
                Summary = true;
                Details = true;
                HideOK = false;
                plugs = new string[0];
            }
            else
            {
                EN = RegENVIS.Read(key, "EN", 1);
                // A stored 5 or -1 is reset to 1.
                if (EN < 0 || EN > 2)
                {
                    EN = 1;
                }
                // Only a stored 1 reads as true, so 2 reads as false.
                UsePQMain = RegENVIS.Read(key, "UsePQMain", 1) == 1 ? true : false;
                Class1 = RegENVIS.Read(key, "Class1", 1) == 1 ? true : false;
                Class2 = RegENVIS.Read(key, "Class2", 1) == 1 ? true : false;
                Class3 = RegENVIS.Read(key, "Class3", 1) == 1 ? true : false;
                // At least one class stays selected: if all three are false, Class1 is turned back
                // on.
                if (!Class1 && !Class2 && !Class3)
                {
                    Class1 = true;
                }
                HideOK = RegENVIS.Read(key, "HideOK", 1) == 1 ? true : false;
                Summary = RegENVIS.Read(key, "Summary", 1) == 1 ? true : false;
                Details = RegENVIS.Read(key, "Details", 1) == 1 ? true : false;
                // Summary is forced on when both sections are off, so the report still has
                // content.
                if (!Details && !Summary)
                {
                    Summary = true;
                }
                HarmTable = RegENVIS.Read(key, "HarmTable", 1) == 1 ? true : false;
                plugs = RegENVIS.Read(key, "Plugs",new string[0]);
            }
            // Both branches reach this call, so the page settings are reset or loaded along with
            // the fields above.
            base.Load(key);
        }
        #endregion
    }
}

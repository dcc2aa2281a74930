/*
 * Gives scripts one SEPA object over a single library session. Each method forwards to the wrapped
 * library object, and results come back as the script classes through their implicit operators.
 * Option objects for init and setLogFile are read through the settings classes. Enum arguments are
 * reduced to their numeric ids, and JavaScript dates are converted to DateTime before they reach
 * the library. dispose frees the library object, and Dispose routes to it so that host code using
 * IDisposable gets the same cleanup.
 */
using calvalor.SDK.SEPA.Classes;
using calvalor.SDK.SEPA.Classes.Enums;
using calvalor.SDK.SEPA.Settings;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Helper;
using Microsoft.ClearScript;

namespace calvalor.SDK.SEPA
{
    [SDKClass("SEPA")]
    public class SepaTS : IDisposable
    {
        /// <summary>
        /// Assigned only in the constructor, so every member, including dispose, acts on this one
        /// library object.
        /// </summary>
        private Calvalor.SEPA.Sepa instance;

        public SepaTS()
        {
            instance = new Calvalor.SEPA.Sepa();
        }

        public bool hasError => instance.HasError;

        public bool hasWarning => instance.HasWarning;

        /// <summary>
        /// Each read runs the implicit operator, which wraps the library's current error in a new
        /// object.
        /// </summary>
        public SepaLastErrorTS lastError => instance.LastError;

        /// <summary>
        /// As with lastError, each read wraps the library's current warning in a new object.
        /// </summary>
        public SepaLastWarningTS lastWarning => instance.LastWarning;

        public bool writeToTempFirst
        {
            get { return instance.WriteToTempFirst; }
            set { instance.WriteToTempFirst = value; }
        }
        /// <summary>
        /// A null options object yields settings with all three paths null, which are then passed
        /// to the library as they are.
        /// </summary>
        public bool init(string databasePath, [SDKParam(typeof(SepaInitSettings))] IScriptObject? options = null)
        {
            var settings = SepaInitSettings.GetOption(options);
            return instance.Init(databasePath, settings.configPath, settings.tempPath, settings.userPath);
        }

        public XMLInfoTS info()
        {
            return instance.Info();
        }

        public bool setLogFile(string logFilePath, [SDKParam(typeof(LogFileSettings))] IScriptObject? options = null)
        {
            var settings = LogFileSettings.GetOption(options);
            // Options are sent as their numeric ids. Any option that is left out becomes newFile,
            // error or flushAndReopen, taken from LogFileSettings.
            return instance.SetLogFile(logFilePath, settings.action.id, settings.content.id, settings.flush.id);
        }

        public bool setLogFileInhalt(LogFileContent content)
        {
            return instance.SetLogFileInhalt(content.id);
        }

        public bool checkIBAN(string iban)
        {
            return instance.CheckIBAN(iban);
        }

        public bool checkIBANStrong(string iban)
        {
            return instance.CheckIBAN_Strong(iban);
        }

        public BLZKontoTS getBLZKonto(string iban)
        {
            return instance.GetBLZKonto(iban);
        }

        public string getBIC(string blz)
        {
            return instance.GetBIC(blz);
        }

        public int checkSEPATeilnahme(string bic)
        {
            return instance.CheckSEPATeilnahme(bic);
        }

        public bool checkCI(string ci)
        {
            return instance.CheckCI(ci);
        }

        public bool checkIBANLand(string land, bool sepaCountrysOnly = true)
        {
            // The library takes the country filter as an int, so the flag becomes 1 or 0.
            return instance.CheckIBANLand(land, sepaCountrysOnly ? 1 : 0);
        }

        /// <summary>
        /// Only the ids are sent to the library, so passing land ch sends 2.
        /// </summary>
        public bool setVersionUndLand(XMLFileStructure version, CountryOfSubmission land)
        {
            return instance.SetVersionUndLand(version.id, land.id);
        }

        public XMLConvertTS convertBLZKonto(string blz, string konto)
        {
            return instance.ConvertBLZKonto(blz, konto);
        }

        public XMLBankInfoTS getBankInfo(string bic)
        {
            return instance.GetBankInfo(bic);
        }

        public bool createXMLExt(XMLCreateExtTS xmlCreateExt)
        {
            // Passes the library object held inside the wrapper, so the values set on it in script
            // are what the library receives.
            return instance.CreateXMLExt(xmlCreateExt.instance);
        }

        public bool writeXMLExt(XMLWriteExtTS writeExt)
        {
            return instance.WriteXMLExt(writeExt.instance);
        }

        public XMLCloseTS closeXML()
        {
            return instance.CloseXML();
        }

        [SDKReturnType(typeof(DateTime))]
        public object? getTargetDatum([SDKParam(typeof(DateTime))] object date, int days, int skip)
        {
            DateTime? value = DateTimeHelper.FromJsDate(date);
            if (!value.HasValue)
            {
                throw new Exception("Der Datumswert konnte nicht gewandelt werden.");
            }
            
            return DateTimeHelper.ToJsDate(instance.GetTargetDatum(value.Value, days, skip));
        }

        /// <summary>
        /// Uses the same date conversion and exception as getTargetDatum, then returns the
        /// library's answer as it is.
        /// </summary>
        public bool isTargetDatum([SDKParam(typeof(DateTime))] object date)
        {
            DateTime? value = DateTimeHelper.FromJsDate(date);
            if (!value.HasValue)
            {
                throw new Exception("Der Datumswert konnte nicht gewandelt werden.");
            }
            
            return instance.IsTargetDatum(value.Value);
        }
        
        [SDKIgnore]
        public void Dispose()
        {
            dispose();
        }
        
        public void dispose()
        {
            instance.Free();
        }
    }
}

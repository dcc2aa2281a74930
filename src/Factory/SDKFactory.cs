/*
 * Registers this module with the scripting host. AppendModuleContext puts a host type into the
 * caller's map for each wrapper class, for SepaTS and for each enum. The cs2ts include comments
 * name the same fifteen types that the map receives. BuildInto is the separate entry point, which
 * logs and then runs the two registration helpers in order.
 */
using calvalor.SDK.SEPA.Classes;
using calvalor.SDK.SEPA.Classes.Enums;
using calvalor.SDK.SEPA.Settings;
using Calvalor.Scripting.SDKCore.Factory;
using Microsoft.ClearScript;
using Serilog;

namespace calvalor.SDK.SEPA.Factory;

//@cs2ts:include calvalor.SDK.SEPA.SepaTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.BLZKontoTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.SepaLastErrorTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.SepaLastWarningTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLBankInfoTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLCloseTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLConvertTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLCreateExtTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLInfoTS
//@cs2ts:include calvalor.SDK.SEPA.Classes.XMLWriteExtTS

//@cs2ts:include calvalor.SDK.SEPA.Classes.Enums.CountryOfSubmission
//@cs2ts:include calvalor.SDK.SEPA.Classes.Enums.LogFileAction
//@cs2ts:include calvalor.SDK.SEPA.Classes.Enums.LogFileContent
//@cs2ts:include calvalor.SDK.SEPA.Classes.Enums.LogFileFlush
//@cs2ts:include calvalor.SDK.SEPA.Classes.Enums.XMLFileStructure

public class SDKFactory : ISDKFactory, IModuleSDKFactory
{
    /// <summary>
    /// Writes a debug log line, then registers host classes before enum classes.
    /// </summary>
    public static void BuildInto(ISDKReceiver receiver, Dictionary<string, object?> parameters)
    {
        Log.Debug("SDK Factory für calvalor.SDK.SEPA wird ausgeführt");
        AddGlobalSDKHostClasses(receiver);
        AddGlobalSDKEnumClasses(receiver);
    }

    private static void AddGlobalSDKHostClasses(ISDKReceiver receiver)
    {
    }
    
    private static void AddGlobalSDKEnumClasses(ISDKReceiver receiver)
    {
    }

    /// <summary>
    /// Fills the given map, or a new one when none is given, and returns it. The keys are fixed
    /// names, so running it twice overwrites each entry instead of adding a second one.
    /// </summary>
    private static IDictionary<string, object?> AppendModuleHostTypeMap(IDictionary<string, object?>? map = null)
    {
        if (map == null)
        {
            map = new Dictionary<string, object?>();
        }

        // Each key is the script name from the SDKClass attribute plus _Type, so BLZKontoTS is
        // stored under BLZKonto_Type.
        map["BLZKonto_Type"] = typeof(BLZKontoTS).ToHostType();
        map["SepaLastError_Type"] = typeof(SepaLastErrorTS).ToHostType();
        map["SepaLastWarning_Type"] = typeof(SepaLastWarningTS).ToHostType();
        map["XMLBankInfo_Type"] = typeof(XMLBankInfoTS).ToHostType();
        map["XMLClose_Type"] = typeof(XMLCloseTS).ToHostType();
        map["XMLConvert_Type"] = typeof(XMLConvertTS).ToHostType();
        map["XMLCreateExt_Type"] = typeof(XMLCreateExtTS).ToHostType();
        map["XMLInfo_Type"] = typeof(XMLInfoTS).ToHostType();
        map["XMLWriteExt_Type"] = typeof(XMLWriteExtTS).ToHostType();
        // Following that rule, SepaTS is keyed by its script name SEPA, not by its C# class name.
        map["SEPA_Type"] = typeof(SepaTS).ToHostType();
        
        // The enum classes use the same key scheme, for example CountryOfSubmission_Type.
        map["CountryOfSubmission_Type"] = typeof(CountryOfSubmission).ToHostType();
        map["LogFileAction_Type"] = typeof(LogFileAction).ToHostType();
        map["LogFileContent_Type"] = typeof(LogFileContent).ToHostType();
        map["LogFileFlush_Type"] = typeof(LogFileFlush).ToHostType();        
        map["XMLFileStructure_Type"] = typeof(XMLFileStructure).ToHostType();
        
        return map;
    }

    public static void AppendModuleContext(IDictionary<string, object?> map, Dictionary<string, object?> parameters)
    {
        // The returned map is ignored because the entries are written into the caller's map in
        // place.
        AppendModuleHostTypeMap(map);
    }
}

/*
 * Reads the optional path options that a script passes to SepaTS.init. Unlike the log options, the
 * paths have no initializers, so with no options object all three stay null.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Extensions;
using Microsoft.ClearScript;

namespace calvalor.SDK.SEPA.Settings;

[SDKInterface("SepaInitSettings", Inline = true)]
internal class SepaInitSettings
{
    [SDKPropertyType(typeof(string), true)]
    public string? configPath { get; set; }
    
    [SDKPropertyType(typeof(string), true)]
    public string? tempPath { get; set; }
    
    [SDKPropertyType(typeof(string), true)]
    public string? userPath { get; set; }

    [SDKIgnore]
    public SepaInitSettings() { }

    [SDKIgnore]
    public SepaInitSettings(IScriptObject scriptObject)
    {
        // Each path is read by name through GetStringProperty, and this class adds no check on the
        // text.
        configPath = scriptObject.GetStringProperty("configPath");
        tempPath = scriptObject.GetStringProperty("tempPath");
        userPath = scriptObject.GetStringProperty("userPath");
    }

    /// <summary>
    /// A null options object returns empty settings, so SepaTS.init can always read the three paths
    /// without a null check.
    /// </summary>
    internal static SepaInitSettings GetOption(IScriptObject? scriptObject)
    {
        if (scriptObject == null)
        {
            return new SepaInitSettings();
        }
        else
        {
            return new SepaInitSettings(scriptObject);
        }
    }
}

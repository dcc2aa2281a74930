/*
 * Reads the optional log file options that a script passes to SepaTS.setLogFile. Any of the three
 * settings that is missing falls back to newFile, error or flushAndReopen.
 */
using calvalor.SDK.SEPA.Classes.Enums;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Extensions;
using Microsoft.ClearScript;

namespace calvalor.SDK.SEPA.Settings;

[SDKInterface("LogFileSettings", Inline = true)]
public class LogFileSettings
{
    [SDKPropertyType(typeof(LogFileAction), true)]
    public LogFileAction action { get; set; } = LogFileAction.newFile;
    
    [SDKPropertyType(typeof(LogFileContent), true)]
    public LogFileContent content { get; set; } = LogFileContent.error;
    
    [SDKPropertyType(typeof(LogFileFlush), true)]
    public LogFileFlush flush { get; set; } = LogFileFlush.flushAndReopen;

    [SDKIgnore]
    public LogFileSettings() { }

    [SDKIgnore]
    public LogFileSettings(IScriptObject scriptObject) : this()
    {
        // Any value that is not a LogFileAction makes the as cast give null and falls back to
        // newFile. content and flush below fall back the same way.
        action = scriptObject.GetScriptObjectProperty("action") as LogFileAction ?? LogFileAction.newFile;
        content = scriptObject.GetScriptObjectProperty("content") as LogFileContent ?? LogFileContent.error;
        flush = scriptObject.GetScriptObjectProperty("flush") as LogFileFlush ?? LogFileFlush.flushAndReopen;
    }

    /// <summary>
    /// A null options object gets the initializer defaults without reading any script properties.
    /// </summary>
    internal static LogFileSettings GetOption(IScriptObject? scriptObject)
    {
        if (scriptObject == null)
        {
            return new LogFileSettings();
        }
        else
        {
            return new LogFileSettings(scriptObject);
        }
    }
}

using calvalor.SDK.SEPA.Example;

namespace calvalor.SDK.SEPA.Tests;

/// <summary>
/// Runs a script as a standard module through the example's engine setup. The script gets the module's
/// types under their script names and the sample database path as db, and leaves its findings in r,
/// which comes back as JSON.
/// </summary>
internal static class Scripts
{
    public static readonly string Database = Path.Combine(AppContext.BaseDirectory, "bankdaten.txt");

    public static string Run(string body)
    {
        using var engine = ScriptHost.CreateEngine();
        var prefix = "const { SEPA_Type: SEPA, XMLCreateExt_Type: XMLCreateExt, XMLWriteExt_Type: XMLWriteExt, "
            + "XMLFileStructure_Type: XMLFileStructure, CountryOfSubmission_Type: CountryOfSubmission, "
            + "LogFileAction_Type: LogFileAction, LogFileContent_Type: LogFileContent, LogFileFlush_Type: LogFileFlush } = import.meta;\n"
            + $"const db = {System.Text.Json.JsonSerializer.Serialize(Database)};\n";
        ScriptHost.RunModule(engine, "test.mjs", prefix + body + "\nglobalThis.r = JSON.stringify(r);");
        return (string)engine.Script.r;
    }
}

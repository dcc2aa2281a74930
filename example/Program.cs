// Does the scripting host's part for calvalor.SDK.SEPA, as far as the module needs it: a V8 engine, the
// module's factory called once, its types handed to each module as import.meta, Console for output, and
// the script file named on the command line run as a standard module.
using calvalor.SDK.SEPA.Factory;
using Calvalor.Scripting.SDKCore.Factory;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;
using Microsoft.ClearScript.V8;

namespace calvalor.SDK.SEPA.Example;

public static class ScriptHost
{
    private class Receiver : ISDKReceiver { }

    public static V8ScriptEngine CreateEngine()
    {
        var parameters = new Dictionary<string, object?>();
        var engine = new V8ScriptEngine();
        SDKFactory.BuildInto(new Receiver(), parameters);
        engine.DocumentSettings.ContextCallback = _ =>
        {
            var map = new Dictionary<string, object?>();
            SDKFactory.AppendModuleContext(map, parameters);
            return map!;
        };
        engine.AddHostType("Console", typeof(Console));
        return engine;
    }

    public static void RunModule(V8ScriptEngine engine, string name, string code)
    {
        engine.Execute(new DocumentInfo(name) { Category = ModuleCategory.Standard }, code);
    }

    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("Aufruf: calvalor.SDK.SEPA.Example <Skript.mjs>");
            return 2;
        }

        using var engine = CreateEngine();
        RunModule(engine, Path.GetFileName(args[0]), File.ReadAllText(args[0]));
        return 0;
    }
}

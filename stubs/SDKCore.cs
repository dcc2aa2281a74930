// Stand-in for Calvalor.Scripting.SDKCore, the scripting host's SDK core, which no registry serves.
// It holds only the members that calvalor.SDK.SEPA calls. The attributes are plain markers for the
// host's TypeScript generator (not part of this project) and do nothing at run time.
using System.Collections;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;

namespace Calvalor.Scripting.SDKCore
{
    public class SDKClassAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }

    public class SDKIgnoreAttribute : Attribute { }

    public class SDKEnumClassAttribute(string? name = null, bool flags = false) : Attribute
    {
        public string? Name { get; } = name;
        public bool Flags { get; } = flags;
    }

    public class SDKParamAttribute(Type type) : Attribute
    {
        public Type Type { get; } = type;
        public bool IsParam { get; set; }
    }

    public class SDKInterfaceAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
        public bool Inline { get; set; }
    }

    public class SDKPropertyTypeAttribute(Type type, bool optional = false) : Attribute
    {
        public Type Type { get; } = type;
        public bool Optional { get; } = optional;
    }

    public class SDKReturnTypeAttribute(Type type) : Attribute
    {
        public Type Type { get; } = type;
    }
}

namespace Calvalor.Scripting.SDKCore.Enums
{
    /// <summary>
    /// Base of the script enums: a code and a name. The flags constructor combines the codes bitwise.
    /// </summary>
    public class EnumIntBase
    {
        public int id { get; }
        public string name { get; }

        public EnumIntBase(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public EnumIntBase(EnumIntBase[] flags)
            : this(flags.Aggregate(0, (value, flag) => value | flag.id), string.Join("|", flags.Select(flag => flag.name)))
        {
        }
    }
}

namespace Calvalor.Scripting.SDKCore.Extensions
{
    public static class ScriptExtensions
    {
        /// <summary>
        /// The items of a script array as T[].
        /// </summary>
        public static T[] ToArray<T>(this IList list)
        {
            return list.Cast<T>().ToArray();
        }

        /// <summary>
        /// A property's value; one that is not set (Undefined) gives null.
        /// </summary>
        public static object? GetScriptObjectProperty(this IScriptObject scriptObject, string name)
        {
            var value = scriptObject.GetProperty(name);
            return value is Undefined ? null : value;
        }

        /// <summary>
        /// A property's value when it is a string, else null.
        /// </summary>
        public static string? GetStringProperty(this IScriptObject scriptObject, string name)
        {
            return scriptObject.GetProperty(name) as string;
        }
    }
}

namespace Calvalor.Scripting.SDKCore.Helper
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// A JavaScript Date of the same moment, made in engine, else in the engine that runs the
        /// current script.
        /// </summary>
        public static IJavaScriptObject ToJsDate(DateTime value, ScriptEngine? engine = null)
        {
            engine ??= ScriptEngine.Current ?? throw new InvalidOperationException("Kein Skript läuft.");
            var date = (ScriptObject)engine.Global.GetProperty("Date");
            return (IJavaScriptObject)date.Invoke(true, (double)new DateTimeOffset(value).ToUnixTimeMilliseconds());
        }

        /// <summary>
        /// The local DateTime of a JavaScript Date (its getTime) or a DateTime as it is; anything else
        /// gives null.
        /// </summary>
        public static DateTime? FromJsDate(object? value)
        {
            if (value is DateTime dateTime)
            {
                return dateTime;
            }

            if (value is ScriptObject date && date.GetProperty("getTime") is ScriptObject
                && Convert.ToDouble(date.InvokeMethod("getTime")) is var time && !double.IsNaN(time))
            {
                return DateTimeOffset.FromUnixTimeMilliseconds((long)time).LocalDateTime;
            }

            return null;
        }
    }
}

namespace Calvalor.Scripting.SDKCore.Factory
{
    /// <summary>
    /// What the host hands to BuildInto to take global classes; this module registers none.
    /// </summary>
    public interface ISDKReceiver { }

    public interface ISDKFactory
    {
        static abstract void BuildInto(ISDKReceiver receiver, Dictionary<string, object?> parameters);
    }

    public interface IModuleSDKFactory
    {
        static abstract void AppendModuleContext(IDictionary<string, object?> map, Dictionary<string, object?> parameters);
    }
}

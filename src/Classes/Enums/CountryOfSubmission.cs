/*
 * Defines three fixed country values. Each pairs an id with a two-letter name, and
 * SepaTS.setVersionUndLand sends only the id to the library.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes.Enums;

[SDKEnumClass]
public class CountryOfSubmission : EnumIntBase
{
    public static CountryOfSubmission de { get; } = new CountryOfSubmission(0, "DE");
    public static CountryOfSubmission at { get; } = new CountryOfSubmission(1, "AT");
    public static CountryOfSubmission ch { get; } = new CountryOfSubmission(2, "CH");

    [SDKIgnore]
    public CountryOfSubmission(int id, string name) : base(id, name) { }

    [SDKIgnore]
    internal static CountryOfSubmission GetFromInt(int id)
    {
        // Maps an id back to its shared instance, so 1 gives at, while any id outside 0 to 2
        // throws.
        return id switch
        {
            0 => de,
            1 => at,
            2 => ch,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }
}

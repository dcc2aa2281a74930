/*
 * Wraps the library's warning record as a read-only script object whose code and message are read
 * from the instance on each access. The implicit operator lets SepaTS.lastWarning return the
 * library value directly.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("SepaLastWarning")]
public class SepaLastWarningTS
{
    private readonly Calvalor.SEPA.Classes.SepaWarning instance;

    [SDKIgnore]
    internal SepaLastWarningTS(Calvalor.SEPA.Classes.SepaWarning instance)
    {
        this.instance = instance;
    }

    public static implicit operator SepaLastWarningTS(Calvalor.SEPA.Classes.SepaWarning instance) => new SepaLastWarningTS(instance);

    public Int64 warningCode => instance.WarningCode;

    public string warningMessage => instance.WarningMessage;
}

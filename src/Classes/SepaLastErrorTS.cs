/*
 * Wraps the library's error record as a read-only script object whose two properties read the
 * instance on each access. The implicit operator lets SepaTS.lastError return the library value
 * directly.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("SepaLastError")]
public class SepaLastErrorTS
{
    private readonly Calvalor.SEPA.Classes.SepaError instance;

    [SDKIgnore]
    internal SepaLastErrorTS(Calvalor.SEPA.Classes.SepaError instance)
    {
        this.instance = instance;
    }

    public static implicit operator SepaLastErrorTS(Calvalor.SEPA.Classes.SepaError instance) => new SepaLastErrorTS(instance);

    public Int64 errorCode => instance.ErrorCode;

    public string errorMessage => instance.ErrorMessage;
}

/*
 * Gives scripts a read-only BLZKonto object over a library account record. Each property reads
 * straight through to the wrapped instance. The implicit operator lets SepaTS.getBLZKonto return
 * the library value as this type.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("BLZKonto")]
public class BLZKontoTS
{
    private readonly Calvalor.SEPA.BLZKonto instance;

    [SDKIgnore]
    internal BLZKontoTS(Calvalor.SEPA.BLZKonto instance)
    {
        this.instance = instance;
    }

    public static implicit operator BLZKontoTS(Calvalor.SEPA.BLZKonto instance) => new BLZKontoTS(instance);

    public string land => instance.Land;

    public string blz => instance.BLZ;

    public string konto => instance.Konto;

    public string bic => instance.BIC;

    public string bankName => instance.BankName;

    public string ort => instance.Ort;

    public string kontoLang => instance.KontoLang;
}

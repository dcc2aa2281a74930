/*
 * Returned by SepaTS.convertBLZKonto, this exposes the converted account data read-only. Each of
 * the four string properties reads the wrapped library object on access.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLConvert")]
public class XMLConvertTS
{
    private readonly Calvalor.SEPA.XMLConvert instance;

    [SDKIgnore]
    internal XMLConvertTS(Calvalor.SEPA.XMLConvert instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLConvertTS(Calvalor.SEPA.XMLConvert instance) => new XMLConvertTS(instance);

    public string blz => instance.BLZ;

    public string konto => instance.Konto;

    public string bic => instance.BIC;

    public string iban => instance.IBAN;
}

/*
 * Returned by SepaTS.closeXML, this exposes the library's closing result read-only: a count, and a
 * total amount kept as a string rather than a number.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLClose")]
public class XMLCloseTS
{
    private readonly Calvalor.SEPA.XMLClose instance;

    [SDKIgnore]
    internal XMLCloseTS(Calvalor.SEPA.XMLClose instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLCloseTS(Calvalor.SEPA.XMLClose instance) => new XMLCloseTS(instance);

    public int anzahl => instance.Anzahl;

    public string summeBetrag => instance.SummeBetrag;
}

/*
 * Exposes the bank details that SepaTS.getBankInfo returns as read-only script properties. Each
 * one reads the wrapped library object on access, and art stays nullable, so a missing value
 * reaches scripts as null.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLBankInfo")]
public class XMLBankInfoTS
{
    private readonly Calvalor.SEPA.XMLBankInfo instance;

    [SDKIgnore]
    internal XMLBankInfoTS(Calvalor.SEPA.XMLBankInfo instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLBankInfoTS(Calvalor.SEPA.XMLBankInfo instance) => new XMLBankInfoTS(instance);

    public int? art => instance.Art;

    public string bic => instance.BIC;

    public string bankName => instance.BankName;

    public string landKurz => instance.LandKurz;

    public string land => instance.Land;

    public string strasse => instance.Strasse;

    public string ort => instance.Ort;
}

/*
 * Exposes the library's info record to scripts. Each of its three date strings is turned into a
 * JavaScript date by SepaDateTimeHelper, which expects the ddMMyyyy layout.
 */
using calvalor.SDK.SEPA.Helper;
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Microsoft.ClearScript.JavaScript;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLInfo")]
public class XMLInfoTS
{
    private readonly Calvalor.SEPA.XMLInfo instance;

    [SDKIgnore]
    internal XMLInfoTS(Calvalor.SEPA.XMLInfo instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLInfoTS(Calvalor.SEPA.XMLInfo instance) => new XMLInfoTS(instance);

    /// <summary>
    /// A string that does not match the layout yields null instead of throwing, so scripts must
    /// allow for a missing date.
    /// </summary>
    [SDKPropertyType(typeof(DateTime))]
    public object? ebaDatum => SepaDateTimeHelper.ConvertStringToJSDate(instance.EBADatum);

    [SDKPropertyType(typeof(DateTime))]
    public object? blzVon => SepaDateTimeHelper.ConvertStringToJSDate(instance.BLZVon);

    [SDKPropertyType(typeof(DateTime))]
    public object? blzBis => SepaDateTimeHelper.ConvertStringToJSDate(instance.BLZBis);
}

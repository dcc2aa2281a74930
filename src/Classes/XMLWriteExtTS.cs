/*
 * Describes one payment entry for the output file. Scripts build it with the public constructor,
 * fill the properties and pass it to SepaTS.writeXMLExt, which hands the wrapped library object to
 * the library. Every property reads and writes that object directly, so the wrapper keeps no state
 * of its own. The two date properties convert between JavaScript dates and DateTime through
 * DateTimeHelper.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using Calvalor.Scripting.SDKCore.Helper;
using Microsoft.ClearScript;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLWriteExt")]
public class XMLWriteExtTS
{
    /// <summary>
    /// Internal so that SepaTS.writeXMLExt can reach this library object and pass it to the library
    /// call.
    /// </summary>
    internal readonly Calvalor.SEPA.XMLWriteExt instance;

    /// <summary>
    /// This is the constructor scripts call, and it creates the library object that all properties
    /// read and write.
    /// </summary>
    public XMLWriteExtTS()
    {
        this.instance = new Calvalor.SEPA.XMLWriteExt();
    }

    [SDKIgnore]
    internal XMLWriteExtTS(Calvalor.SEPA.XMLWriteExt instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLWriteExtTS(Calvalor.SEPA.XMLWriteExt instance) => new XMLWriteExtTS(instance);

    public string pmInfoId
    {
        get => instance.PmInfoId;
        set => instance.PmInfoId = value;
    }
    [SDKPropertyType(typeof(DateTime))]
    public object? ausfDatum
    {
        get => DateTimeHelper.ToJsDate(instance.AusfDatum, null);
        // FromJsDate returns a nullable DateTime. When it cannot convert the script value, the
        // null-forgiving .Value throws InvalidOperationException, so a non-date is rejected rather
        // than stored.
        set => instance.AusfDatum = DateTimeHelper.FromJsDate(value)!.Value;
    }
    public string auftragName
    {
        get => instance.AuftragName;
        set => instance.AuftragName = value;
    }
    public string auftragBIC
    {
        get => instance.AuftragBIC;
        set => instance.AuftragBIC = value;
    }
    public string auftragIBAN
    {
        get => instance.AuftragIBAN;
        set => instance.AuftragIBAN = value;
    }
    public string auftragAbwName
    {
        get => instance.AuftragAbwName;
        set => instance.AuftragAbwName = value;
    }
    public string auftragCI
    {
        get => instance.AuftragCI;
        set => instance.AuftragCI = value;
    }
    public string auftragBLZ
    {
        get => instance.AuftragBLZ;
        set => instance.AuftragBLZ = value;
    }
    public string auftragkonto
    {
        get => instance.Auftragkonto;
        set => instance.Auftragkonto = value;
    }
    public string empfName
    {
        get => instance.EmpfName;
        set => instance.EmpfName = value;
    }
    public string empfBIC
    {
        get => instance.EmpfBIC;
        set => instance.EmpfBIC = value;
    }
    public string empfIBAN
    {
        get => instance.EmpfIBAN;
        set => instance.EmpfIBAN = value;
    }
    public string empfAbwName
    {
        get => instance.EmpfAbwName;
        set => instance.EmpfAbwName = value;
    }
    public string empfBLZ
    {
        get => instance.EmpfBLZ;
        set => instance.EmpfBLZ = value;
    }
    public string empfKonto
    {
        get => instance.EmpfKonto;
        set => instance.EmpfKonto = value;
    }
    public string purpose
    {
        get => instance.Purpose;
        set => instance.Purpose = value;
    }
    /// <summary>
    /// The amount is a double handed straight to the library, with no rounding or range check in
    /// this wrapper.
    /// </summary>
    public Double betrag
    {
        get => instance.Betrag;
        set => instance.Betrag = value;
    }
    public string endToEndId
    {
        get => instance.EndToEndId;
        set => instance.EndToEndId = value;
    }

    public string mandatId
    {
        get => instance.MandatId;
        set => instance.MandatId = value;
    }
    [SDKPropertyType(typeof(DateTime))]
    public object? mandatDatum
    {
        get => DateTimeHelper.ToJsDate(instance.MandatDatum, null);
        // Uses the same conversion as ausfDatum, so an unconvertible value throws instead of
        // storing a default date.
        set => instance.MandatDatum = DateTimeHelper.FromJsDate(value)!.Value;
    }
    public string sequenceType
    {
        get => instance.SequenceType;
        set => instance.SequenceType = value;
    }
    /// <summary>
    /// Like noBICIBANCheck and onlyCheck, this flag stays an int passed through unchanged, and the
    /// wrapper does not limit it to particular values.
    /// </summary>
    public int b2b
    {
        get => instance.B2B;
        set => instance.B2B = value;
    }
    public string zweck1
    {
        get => instance.Zweck1;
        set => instance.Zweck1 = value;
    }
    public string zweck2
    {
        get => instance.Zweck2;
        set => instance.Zweck2 = value;
    }
    public int noBICIBANCheck
    {
        get => instance.NoBICIBANCheck;
        set => instance.NoBICIBANCheck = value;
    }
    public int onlyCheck
    {
        get => instance.OnlyCheck;
        set => instance.OnlyCheck = value;
    }
}

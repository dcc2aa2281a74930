/*
 * Holds the settings for starting an output file. Scripts create it with the public constructor,
 * set the properties and pass it to SepaTS.createXMLExt, which hands over the wrapped library
 * object. Every getter and setter works on that object directly, so a value set here is what the
 * library later reads.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;

namespace calvalor.SDK.SEPA.Classes;

[SDKClass("XMLCreateExt")]
public class XMLCreateExtTS
{
    /// <summary>
    /// Internal rather than private so that SepaTS.createXMLExt can pass this library object to the
    /// library call.
    /// </summary>
    internal readonly Calvalor.SEPA.XMLCreateExt instance;

    /// <summary>
    /// This is the constructor scripts call, and it creates the library object that all properties
    /// then fill.
    /// </summary>
    public XMLCreateExtTS()
    {
        this.instance = new Calvalor.SEPA.XMLCreateExt();
    }

    [SDKIgnore]
    internal XMLCreateExtTS(Calvalor.SEPA.XMLCreateExt instance)
    {
        this.instance = instance;
    }

    public static implicit operator XMLCreateExtTS(Calvalor.SEPA.XMLCreateExt instance) => new XMLCreateExtTS(instance);

    public int lastschrift
    {
        get { return instance.Lastschrift; }
        set { instance.Lastschrift = value; }
    }

    public string einreicherName
    {
        get { return instance.EinreicherName; }
        set { instance.EinreicherName = value; }
    }

    public string xmlName
    {
        get { return instance.XMLName; }
        set { instance.XMLName = value; }
    }

    public string msgId
    {
        get { return instance.MsgId; }
        set { instance.MsgId = value; }
    }

    public int doWhgSort
    {
        get { return instance.DoWhgSort; }
        set { instance.DoWhgSort = value; }
    }

    public int pmtTypeInfoInTx
    {
        get { return instance.PmtTypeInfoInTx; }
        set { instance.PmtTypeInfoInTx = value; }
    }

    public string ctctDtls_Nm_CH
    {
        get { return instance.CtctDtls_Nm_CH; }
        set { instance.CtctDtls_Nm_CH = value; }
    }

    public string ctctDtls_Other_CH
    {
        get { return instance.CtctDtls_Other_CH; }
        set { instance.CtctDtls_Other_CH = value; }
    }

    public int shortMsgId
    {
        get { return instance.ShortMsgId; }
        set { instance.ShortMsgId = value; }
    }
}

/*
 * Checks the script module itself: the types exposed through import.meta, the enumeration objects,
 * and how init, info and dispose set and clear the error state of a SEPA object.
 */
namespace calvalor.SDK.SEPA.Tests;

public class ModuleTests
{
    [Fact]
    public void EveryTypeOfTheModuleContextIsUsable()
    {
        var r = Scripts.Run("""
            const types = Object.keys(import.meta).filter(k => k.endsWith("_Type"));
            const r = [types.length, typeof new SEPA().checkIBAN, typeof new XMLWriteExt().betrag,
                XMLFileStructure.version51.id, CountryOfSubmission.ch.name, LogFileAction.closeFile.id, LogFileFlush.flushAndReopen.id,
                LogFileContent.Flags([LogFileContent.information, LogFileContent.error]).id];
            """);
        // Fifteen import.meta names end in _Type, and combining the information and error flags
        // yields id 5.
        Assert.Equal("""[15,"function","number",51,"CH",4,2,5]""", r);
    }

    [Fact]
    public void InitAndInfoGiveTheDatabaseDatesAsDates()
    {
        var r = Scripts.Run("""
            const sepa = new SEPA();
            const ok = sepa.init(db, { tempPath: "/tmp" });
            const info = sepa.info();
            const r = [ok, sepa.hasError, info.ebaDatum instanceof Date, info.ebaDatum.toDateString(),
                info.blzVon.toDateString(), info.blzBis.toDateString()];
            sepa.dispose();
            """);
        // After an init with options, info returns its three database dates as script Date
        // objects.
        Assert.Equal("""[true,false,true,"Sun Nov 01 2026","Tue Dec 08 2026","Mon Mar 08 2027"]""", r);
    }

    [Fact]
    public void InitOnAMissingFileAndCallsWithoutInitSetTheError()
    {
        var r = Scripts.Run("""
            const sepa = new SEPA();
            const r = [sepa.init(db + ".fehlt"), sepa.hasError, sepa.lastError.errorCode, sepa.lastError.errorMessage.includes("fehlt")];
            r.push(sepa.info().ebaDatum, sepa.lastError.errorCode);
            sepa.init(db);
            r.push(sepa.hasError, sepa.lastError.errorCode, sepa.lastError.errorMessage, sepa.hasWarning);
            sepa.dispose();
            sepa.info();
            r.push(sepa.lastError.errorCode);
            """);
        // A missing file fails init with code 2, and the message names the path. info before a
        // successful init gives null with code 1. A good init clears the code, the message and the
        // warning, and after dispose info again reports code 1.
        Assert.Equal("""[false,true,2,true,null,1,false,0,"",false,1]""", r);
    }
}

/*
 * Tests the TARGET calendar helpers and the log file of a SEPA object, all driven from scripts;
 * the log test then reads the written file back in C#.
 */
namespace calvalor.SDK.SEPA.Tests;

public class TargetAndLogTests
{
    [Fact]
    public void TargetDaysLeaveOutWeekendsAndHolidays()
    {
        // 2026: Good Friday 3 April, Easter Monday 6 April; 2027: Good Friday 26 March.
        var r = Scripts.Run("""
            const sepa = new SEPA();
            const r = [new Date(2026, 3, 2), new Date(2026, 3, 3), new Date(2026, 3, 4), new Date(2026, 3, 6), new Date(2027, 2, 26),
                new Date(2026, 4, 1), new Date(2026, 11, 24), new Date(2026, 11, 26)].map(d => sepa.isTargetDatum(d));
            """);
        // Script months start at zero, so 2 April 2026 is a Thursday and gives true. 4 April is a
        // Saturday, 1 May and 26 December both fail, and 24 December counts as an ordinary day.
        Assert.Equal("[true,false,false,false,false,false,true,false]", r);
    }

    [Fact]
    public void TargetDatumCountsTargetOrCalendarDays()
    {
        var r = Scripts.Run("""
            const sepa = new SEPA();
            const days = [[new Date(2026, 11, 23), 2, 1], [new Date(2026, 11, 23), 2, 0], [new Date(2026, 11, 18), 1, 0],
                [new Date(2026, 11, 19), 0, 1]].map(([d, n, skip]) => sepa.getTargetDatum(d, n, skip));
            const r = [days[0] instanceof Date, ...days.map(d => d.toDateString()), sepa.hasError,
                sepa.getTargetDatum(new Date(2026, 0, 5), -1, 1).toDateString(), sepa.lastError.errorCode];
            """);
        // From Wednesday 23 December, two TARGET days step past the holiday and the weekend to
        // Monday 28. Two calendar days land on 25 December and move on to the same Monday. Friday
        // 18 plus one day and Saturday 19 plus zero both move to Monday 21. A negative count
        // returns the date unchanged with code 11.
        Assert.Equal("""[true,"Mon Dec 28 2026","Mon Dec 28 2026","Mon Dec 21 2026","Mon Dec 21 2026",false,"Mon Jan 05 2026",11]""", r);
    }

    [Fact]
    public void LogFileWritesTheKindsThatItsContentTakes()
    {
        var path = Path.GetTempFileName();
        // newFile must overwrite this old line, since the expected lines leave it out.
        File.WriteAllText(path, "alt\n");
        var r = Scripts.Run($$"""
            const log = {{System.Text.Json.JsonSerializer.Serialize(path)}};
            const sepa = new SEPA();
            const r = [sepa.setLogFile(log, { action: LogFileAction.newFile, content: LogFileContent.Flags([LogFileContent.error, LogFileContent.information]) })];
            sepa.init(db);
            sepa.checkIBAN("DE00");
            r.push(sepa.setLogFile(log, { action: LogFileAction.appendFile, content: LogFileContent.error, flush: LogFileFlush.flush }));
            sepa.init(db);
            sepa.checkIBAN("DE01");
            r.push(sepa.setLogFileInhalt(LogFileContent.information));
            sepa.checkIBAN("DE02");
            sepa.init(db);
            r.push(sepa.setLogFile(log, { action: new LogFileAction(5, "x") }), sepa.lastError.errorCode,
                sepa.setLogFile("/fehlt/sepa.log"), sepa.lastError.errorCode);
            sepa.dispose();
            """);
        Assert.Equal("[true,true,true,false,10,false,10]", r);
        // Keeps the third space-separated field plus the text from the first apostrophe, so the
        // leading fields of each line drop out of the comparison.
        var kinds = File.ReadAllLines(path).Select(line => line.Split(' ')[2] + line[line.IndexOf('\'')..]);
        // With the error flag alone, the second init is not logged. After switching to
        // information, DE02 is left out and the next init is written. The unknown action id 5 and
        // the unreachable directory each fail with code 10.
        Assert.Equal(["Information:'" + Scripts.Database + "' (8 Banken).", "Fehler:'DE00' ist ungültig.", "Fehler:'DE01' ist ungültig.",
            "Information:'" + Scripts.Database + "' (8 Banken)."], kinds);
    }
}

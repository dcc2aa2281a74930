/*
 * Writes SEPA credit-transfer and direct-debit XML files from scripts, then loads the files with
 * LINQ to XML to check their contents. createXMLExt opens a file from the header, and each
 * writeXMLExt adds one transaction under its pmInfoId. closeXML finishes the file and reports the
 * count and the total.
 */
using System.Xml.Linq;

namespace calvalor.SDK.SEPA.Tests;

public class XmlTests
{
    /// <summary>
    /// Opens a file of credit transfers (0) or direct debits (1) at path and gives the script tx(pmInfoId,
    /// betrag, fields) to write a transaction.
    /// </summary>
    private static string Run(string path, int lastschrift, string body)
    {
        // tx fills every field that either kind of file needs with defaults, and Object.assign
        // lets a test override only the fields it changes.
        return Scripts.Run($$"""
            const sepa = new SEPA();
            sepa.init(db, { tempPath: {{System.Text.Json.JsonSerializer.Serialize(Path.GetTempPath())}} });
            const head = new XMLCreateExt();
            head.lastschrift = {{lastschrift}}; head.xmlName = {{System.Text.Json.JsonSerializer.Serialize(path)}}; head.msgId = "MSG-1"; head.einreicherName = "Muster GmbH";
            const tx = (pmInfoId, betrag, fields = {}) => {
                const w = new XMLWriteExt();
                Object.assign(w, { pmInfoId, betrag, ausfDatum: new Date(2026, 11, 21), auftragName: "Muster GmbH", auftragIBAN: "DE89370400440532013000",
                    auftragCI: "DE98ZZZ09999999999", empfName: "Max Mustermann", empfIBAN: "DE76500700100000123456", mandatId: "M-1",
                    mandatDatum: new Date(2025, 0, 15), sequenceType: "FRST" }, fields);
                return sepa.writeXMLExt(w);
            };
            {{body}}
            """);
    }

    private static string[] Values(XDocument document, string name)
    {
        // Matches local names only, so the pain namespace never has to be spelled out.
        return document.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value).ToArray();
    }

    [Fact]
    public void CreditTransferFileHoldsItsBlocksAndTotals()
    {
        // GetTempFileName creates an empty file, which the writer then overwrites.
        var path = Path.GetTempFileName();
        var r = Run(path, 0, """
            const r = [sepa.createXMLExt(head), tx("P1", 10.5, { ausfDatum: new Date(2026, 11, 19) }), sepa.hasWarning, sepa.lastWarning.warningCode,
                tx("P1", 20.25, { empfIBAN: "", empfBLZ: "70150000", empfKonto: "1234", empfBIC: "" }), tx("P2", 0.1)];
            const c = sepa.closeXML();
            r.push(c.anzahl, c.summeBetrag);
            """);
        // Saturday 19 December gives warning code 1 and, as both ReqdExctnDt values show, moves to
        // Monday 21. The bank code and account build the IBAN, and the empty BIC is filled from
        // the database. P1 totals 10.5 + 20.25 = 30.75 and P2 0.10, so the file holds 30.85.
        Assert.Equal("""[true,true,true,1,true,true,3,"30.85"]""", r);
        var file = XDocument.Load(path);
        Assert.Equal("urn:iso:std:iso:20022:tech:xsd:pain.001.001.09", file.Root!.Name.NamespaceName);
        Assert.Equal(["3", "2", "1"], Values(file, "NbOfTxs"));
        Assert.Equal(["30.85", "30.75", "0.10"], Values(file, "CtrlSum"));
        Assert.Equal(["P1", "P2"], Values(file, "PmtInfId"));
        Assert.Equal(["2026-12-21", "2026-12-21"], Values(file, "ReqdExctnDt"));
        Assert.Contains("DE54701500000000001234", Values(file, "IBAN"));
        // Each block lists its debtor BIC before the creditor BICs of its transactions.
        Assert.Equal(["COBADEFFXXX", "DEUTDEFFXXX", "SSKMDEMMXXX", "COBADEFFXXX", "DEUTDEFFXXX"], Values(file, "BIC"));
    }

    [Fact]
    public void DirectDebitFileHoldsMandateCreditorIdAndInstrument()
    {
        // A fresh name that does not exist yet, unlike one from GetTempFileName, so the final
        // File.Exists check means something.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-ls.xml");
        var r = Run(path, 1, """
            sepa.setVersionUndLand(XMLFileStructure.version7, CountryOfSubmission.de);
            sepa.writeToTempFirst = true;
            const r = [sepa.createXMLExt(head), tx("L1", 30), tx("L2", 12.345, { b2b: 1, sequenceType: "RCUR", empfIBAN: "AT402011100000012345" })];
            const c = sepa.closeXML();
            r.push(c.anzahl, c.summeBetrag);
            """);
        // 12.345 is stored as 12.35, so 30 + 12.35 gives 42.35.
        Assert.Equal("""[true,true,true,2,"42.35"]""", r);
        var file = XDocument.Load(path);
        Assert.Equal("urn:iso:std:iso:20022:tech:xsd:pain.008.001.02", file.Root!.Name.NamespaceName);
        Assert.Equal(["M-1", "M-1"], Values(file, "MndtId"));
        Assert.Equal(["2025-01-15", "2025-01-15"], Values(file, "DtOfSgntr"));
        Assert.Equal(["SEPA", "CORE", "SEPA", "B2B"], Values(file, "Cd"));
        Assert.Equal(["FRST", "RCUR"], Values(file, "SeqTp"));
        // Value joins the text of all descendants, so the identifier and its scheme name SEPA run
        // together.
        Assert.Equal(["DE98ZZZ09999999999SEPA", "DE98ZZZ09999999999SEPA"], Values(file, "CdtrSchmeId"));
    }

    [Fact]
    public void FailedChecksAddNothingAndCloseNeedsAnOpenFile()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "-ls.xml");
        var r = Run(path, 1, """
            const r = [tx("L1", 1), sepa.lastError.errorCode, sepa.closeXML().anzahl, sepa.lastError.errorCode, sepa.createXMLExt(head), sepa.createXMLExt(head),
                sepa.lastError.errorCode, tx("L1", 5, { empfName: "" }), sepa.lastError.errorCode, tx("L1", 5, { empfIBAN: "DE88370400440532013000" }),
                sepa.lastError.errorCode, tx("L1", 5, { auftragCI: "DE99ZZZ09999999999" }), sepa.lastError.errorCode, tx("L1", 5, { sequenceType: "X" }),
                sepa.lastError.errorCode, tx("L1", 5, { onlyCheck: 1 }), sepa.closeXML().anzahl, sepa.lastError.errorCode];
            """);
        // Writing or closing before createXMLExt and opening a second time give code 12. An empty
        // name and a bad sequence type give 13, a bad IBAN 4 and a bad creditor id 7. onlyCheck
        // passes the checks but adds nothing, so closeXML counts 0 with code 14.
        Assert.Equal("[false,12,0,12,true,false,12,false,13,false,4,false,7,false,13,true,0,14]", r);
        // Closing with no transactions leaves no file behind.
        Assert.False(File.Exists(path));
    }
}

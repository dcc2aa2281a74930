const { SEPA_Type: SEPA, XMLFileStructure_Type: XMLFileStructure, CountryOfSubmission_Type: CountryOfSubmission,
    LogFileContent_Type: LogFileContent, XMLCreateExt_Type: XMLCreateExt, XMLWriteExt_Type: XMLWriteExt } = import.meta;

const sepa = new SEPA();
sepa.setLogFile("sample.log", { content: LogFileContent.Flags([LogFileContent.information, LogFileContent.error]) });
if (!sepa.init("stubs/bankdaten.txt")) {
    throw new Error("init: " + sepa.lastError.errorMessage);
}
const info = sepa.info();
Console.WriteLine(`Bankdaten: EBA ${info.ebaDatum.toDateString()}, gültig ${info.blzVon.toDateString()} bis ${info.blzBis.toDateString()}`);

for (const iban of ["DE89370400440532013000", "DE88370400440532013000", "AT611904300234573201"]) {
    const ok = sepa.checkIBAN(iban), strong = sepa.checkIBANStrong(iban);
    Console.WriteLine(`${iban}: IBAN ${ok}, mit Bank ${strong}${sepa.hasError ? " (" + sepa.lastError.errorMessage + ")" : ""}`);
}
const konto = sepa.getBLZKonto("DE89370400440532013000");
Console.WriteLine(`Konto ${konto.konto} bei ${konto.bankName}, ${konto.ort} (BLZ ${konto.blz}, BIC ${konto.bic})`);
const bank = sepa.getBankInfo("GIBAATWW");
Console.WriteLine(`${bank.bic}: ${bank.bankName}, ${bank.strasse}, ${bank.ort}, ${bank.land}; SEPA-Teilnahme ${sepa.checkSEPATeilnahme(bank.bic)}`);
Console.WriteLine(`BIC zu BLZ 50070010: ${sepa.getBIC("50070010")}; TR mit IBAN ${sepa.checkIBANLand("TR", false)}, in SEPA ${sepa.checkIBANLand("TR")}`);
Console.WriteLine(`Gläubiger-ID DE98ZZZ09999999999: ${sepa.checkCI("DE98ZZZ09999999999")}`);
for (const [land, blz, kto] of [[CountryOfSubmission.de, "50070010", "123456"], [CountryOfSubmission.at, "20111", "12345"]]) {
    sepa.setVersionUndLand(XMLFileStructure.version8, land);
    const iban = sepa.convertBLZKonto(blz, kto);
    Console.WriteLine(`${land.name} BLZ ${blz} Konto ${kto}: IBAN ${iban.iban}, BIC ${iban.bic}`);
}
for (const day of [new Date(2026, 3, 2), new Date(2026, 11, 24)]) {
    Console.WriteLine(`${day.toDateString()}: TARGET-Tag ${sepa.isTargetDatum(day)}, 2 TARGET-Tage später ${sepa.getTargetDatum(day, 2, 1).toDateString()}`);
}

sepa.setVersionUndLand(XMLFileStructure.version8, CountryOfSubmission.de);
for (const [lastschrift, xmlName] of [[0, "sample-ueberweisungen.xml"], [1, "sample-lastschriften.xml"]]) {
    const head = new XMLCreateExt();
    Object.assign(head, { lastschrift, xmlName, msgId: "SAMPLE-" + lastschrift, einreicherName: "Muster GmbH" });
    sepa.createXMLExt(head);
    for (const [pmInfoId, empfName, empfIBAN, betrag] of [["B1", "Max Mustermann", "DE76500700100000123456", 120.5],
        ["B1", "Erika Musterfrau", "AT402011100000012345", 80], ["B2", "Hans Beispiel", "DE54701500000000001234", 19.99]]) {
        const tx = new XMLWriteExt();
        Object.assign(tx, { pmInfoId, empfName, empfIBAN, betrag, ausfDatum: new Date(2026, 11, 24), auftragName: "Muster GmbH",
            auftragIBAN: "DE89370400440532013000", auftragCI: "DE98ZZZ09999999999", mandatId: "M-" + empfName, mandatDatum: new Date(2025, 0, 15),
            sequenceType: "RCUR", zweck1: "Rechnung 2026-" + pmInfoId });
        if (!sepa.writeXMLExt(tx)) Console.WriteLine("writeXMLExt: " + sepa.lastError.errorMessage);
    }
    const close = sepa.closeXML();
    Console.WriteLine(`${xmlName}: ${close.anzahl} Buchungen, Summe ${close.summeBetrag} EUR`);
}
sepa.dispose();
Console.WriteLine("Protokoll in sample.log");

const { SEPA_Type: SEPA, XMLFileStructure_Type: XMLFileStructure, CountryOfSubmission_Type: CountryOfSubmission,
    LogFileContent_Type: LogFileContent } = import.meta;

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
sepa.dispose();
Console.WriteLine("Protokoll in sample.log");

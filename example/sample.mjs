const { SEPA_Type: SEPA } = import.meta;

const sepa = new SEPA();
if (!sepa.init("stubs/bankdaten.txt")) {
    Console.WriteLine("init: " + sepa.lastError.errorMessage);
} else {
    const info = sepa.info();
    Console.WriteLine(`Bankdaten: EBA ${info.ebaDatum.toDateString()}, gültig ${info.blzVon.toDateString()} bis ${info.blzBis.toDateString()}`);
}
sepa.dispose();

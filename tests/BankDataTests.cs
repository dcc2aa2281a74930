/*
 * Checks the IBAN, country, bank, creditor-identifier and conversion calls of the script SEPA
 * object against the sample database. Each test prepends Init, collects results in r and compares
 * r's JSON text. Reading lastError.errorCode right after a failing call ties each code to that
 * call.
 */
namespace calvalor.SDK.SEPA.Tests;

public class BankDataTests
{
    /// <summary>
    /// Each script must init on the database before any look-up; db is the sample file path that
    /// Scripts.Run defines.
    /// </summary>
    private const string Init = "const sepa = new SEPA(); sepa.init(db);\n";

    [Fact]
    public void IbanChecksCatchCheckDigitLengthAndUnknownBank()
    {
        var r = Scripts.Run(Init + """
            const r = [sepa.checkIBAN("DE89 3704 0044 0532 0130 00"), sepa.checkIBAN("DE88370400440532013000"), sepa.lastError.errorCode,
                sepa.checkIBAN("DE8937040044053201300"), sepa.lastError.errorCode,
                sepa.checkIBANStrong("DE89370400440532013000"), sepa.checkIBANStrong("AT611904300234573201"), sepa.lastError.errorCode,
                sepa.checkIBAN("AT611904300234573201"), sepa.hasError];
            """);
        // Spaces are accepted. A wrong check digit gives code 4 and a short IBAN gives code 3. The
        // strong check also needs the bank in the database, so the Austrian IBAN fails it with 5.
        // The same IBAN passes the plain check, and the final false shows that this success clears
        // hasError.
        Assert.Equal("[true,false,4,false,3,true,false,5,true,false]", r);
    }

    [Fact]
    public void IbanCountriesAreCheckedForSepaOnlyWithTheFlag()
    {
        var r = Scripts.Run(Init + """
            const r = [sepa.checkIBANLand("at"), sepa.checkIBANLand("TR"), sepa.lastError.errorCode, sepa.checkIBANLand("TR", false),
                sepa.checkIBANLand("XX", false), sepa.lastError.errorCode];
            """);
        // Lower case passes. TR fails with code 6 as a non-SEPA country unless the flag is false,
        // while XX fails either way.
        Assert.Equal("[true,false,6,true,false,6]", r);
    }

    [Fact]
    public void AccountDataComesFromTheIbanAndTheDatabase()
    {
        var r = Scripts.Run(Init + """
            const k = sepa.getBLZKonto("DE89370400440532013000");
            const r = [k.land, k.blz, k.konto, k.kontoLang, k.bic, k.bankName, k.ort, sepa.getBLZKonto("CH9809000000000250000").kontoLang,
                sepa.getBLZKonto("AT611904300234573201").blz, sepa.lastError.errorCode];
            """);
        // konto drops the leading zero that the ten-digit kontoLang keeps, and the Swiss account
        // pads to twelve digits. An Austrian bank missing from the database leaves blz empty with
        // code 5.
        Assert.Equal("""["DE","37040044","532013000","0532013000","COBADEFFXXX","Commerzbank","Köln","000000250000","",5]""", r);
    }

    [Fact]
    public void BankLookUpsFindBicsAndParticipation()
    {
        var r = Scripts.Run(Init + """
            const b = sepa.getBankInfo("GIBAATWW");
            const r = [sepa.getBIC("50070010"), sepa.getBIC("20111"), sepa.lastError.errorCode, sepa.checkSEPATeilnahme("COBADEFF"),
                sepa.checkSEPATeilnahme("POFICHBEXXX"), sepa.checkSEPATeilnahme("NOTADEFFXXX"), sepa.lastError.errorCode,
                b.art, b.bic, b.landKurz, b.land, b.strasse, b.ort, sepa.getBankInfo("NOTADEFF").art, sepa.hasError];
            """);
        // Eight-character BICs come back with XXX appended. An unknown bank gives 0 participation,
        // code 5 and a null art, and that last failure leaves hasError true.
        Assert.Equal("""["DEUTDEFFXXX","",5,7,3,0,5,7,"GIBAATWWXXX","AT","Österreich","Am Belvedere 1","Wien",null,true]""", r);
    }

    [Fact]
    public void CreditorIdentifiersAreCheckedWithMod97()
    {
        var r = Scripts.Run(Init + """
            const r = [sepa.checkCI("DE98ZZZ09999999999"), sepa.checkCI("DE99ZZZ09999999999"), sepa.lastError.errorCode, sepa.checkCI("DE98")];
            """);
        Assert.Equal("[true,false,7,false]", r);
    }

    [Fact]
    public void ConversionFollowsTheCountryOfSubmission()
    {
        var r = Scripts.Run(Init + """
            const de = sepa.convertBLZKonto("50070010", "123456");
            const r = [de.iban, de.bic, sepa.setVersionUndLand(XMLFileStructure.version8, CountryOfSubmission.at)];
            const at = sepa.convertBLZKonto("20111", "12345");
            r.push(at.iban, at.bic, sepa.convertBLZKonto("20111", "123456789012").iban, sepa.lastError.errorCode,
                sepa.setVersionUndLand(new XMLFileStructure(9, "x"), CountryOfSubmission.de), sepa.lastError.errorCode, sepa.getBIC("12000"));
            """);
        // With Germany set, the account is zero-padded to ten digits. Austria switches to
        // five-digit bank codes and rejects a twelve-digit account with code 8. The failed
        // version-9 call gives code 9 but keeps Austria, so getBIC still resolves a five-digit
        // code.
        Assert.Equal("""["DE76500700100000123456","DEUTDEFFXXX",true,"AT402011100000012345","GIBAATWWXXX","",8,false,9,"BKAUATWWXXX"]""", r);
    }
}

// Stand-in for Calvalor.SEPA, the SEPA library that calvalor.SDK.SEPA wraps, which no registry serves.
// It holds only the members that calvalor.SDK.SEPA calls, and reads its banks from a plain text file
// (stubs/bankdaten.txt: first line EBA date;valid from;valid to as ddMMyyyy, then one bank a line as
// Land;BLZ;BIC;BankName;Ort;Strasse;Art, Art being bit flags 1 credit transfer, 2 core, 4 B2B direct debit).
//
// Error codes (LastError.ErrorCode), the stand-in's own:
//   1 not initialised (Init missing, or after Free)   2 bank database can't be read
using System.Globalization;
using Calvalor.SEPA.Classes;

namespace Calvalor.SEPA.Classes
{
    public class SepaError(long errorCode, string errorMessage)
    {
        public long ErrorCode { get; } = errorCode;
        public string ErrorMessage { get; } = errorMessage;
    }

    public class SepaWarning(long warningCode, string warningMessage)
    {
        public long WarningCode { get; } = warningCode;
        public string WarningMessage { get; } = warningMessage;
    }
}

namespace Calvalor.SEPA
{
    public class XMLInfo
    {
        public string EBADatum { get; set; } = "";
        public string BLZVon { get; set; } = "";
        public string BLZBis { get; set; } = "";
    }

    public class BLZKonto
    {
        public string Land { get; set; } = "";
        public string BLZ { get; set; } = "";
        public string Konto { get; set; } = "";
        public string KontoLang { get; set; } = "";
        public string BIC { get; set; } = "";
        public string BankName { get; set; } = "";
        public string Ort { get; set; } = "";
    }

    public class XMLBankInfo
    {
        public int? Art { get; set; }
        public string BIC { get; set; } = "";
        public string BankName { get; set; } = "";
        public string LandKurz { get; set; } = "";
        public string Land { get; set; } = "";
        public string Strasse { get; set; } = "";
        public string Ort { get; set; } = "";
    }

    public class XMLConvert
    {
        public string BLZ { get; set; } = "";
        public string Konto { get; set; } = "";
        public string BIC { get; set; } = "";
        public string IBAN { get; set; } = "";
    }

    public class XMLClose
    {
        public int Anzahl { get; set; }
        public string SummeBetrag { get; set; } = "";
    }

    public class XMLCreateExt
    {
        public int Lastschrift { get; set; }
        public string EinreicherName { get; set; } = "";
        public string XMLName { get; set; } = "";
        public string MsgId { get; set; } = "";
        public int DoWhgSort { get; set; }
        public int PmtTypeInfoInTx { get; set; }
        public string CtctDtls_Nm_CH { get; set; } = "";
        public string CtctDtls_Other_CH { get; set; } = "";
        public int ShortMsgId { get; set; }
    }

    public class XMLWriteExt
    {
        public string PmInfoId { get; set; } = "";
        public DateTime AusfDatum { get; set; }
        public string AuftragName { get; set; } = "";
        public string AuftragBIC { get; set; } = "";
        public string AuftragIBAN { get; set; } = "";
        public string AuftragAbwName { get; set; } = "";
        public string AuftragCI { get; set; } = "";
        public string AuftragBLZ { get; set; } = "";
        public string Auftragkonto { get; set; } = "";
        public string EmpfName { get; set; } = "";
        public string EmpfBIC { get; set; } = "";
        public string EmpfIBAN { get; set; } = "";
        public string EmpfAbwName { get; set; } = "";
        public string EmpfBLZ { get; set; } = "";
        public string EmpfKonto { get; set; } = "";
        public string Purpose { get; set; } = "";
        public double Betrag { get; set; }
        public string EndToEndId { get; set; } = "";
        public string MandatId { get; set; } = "";
        public DateTime MandatDatum { get; set; }
        public string SequenceType { get; set; } = "";
        public int B2B { get; set; }
        public string Zweck1 { get; set; } = "";
        public string Zweck2 { get; set; } = "";
        public int NoBICIBANCheck { get; set; }
        public int OnlyCheck { get; set; }
    }

    public class Sepa
    {
        private const long ErrNichtInitialisiert = 1, ErrDatenbank = 2;

        private record Bank(string Land, string BLZ, string BIC, string BankName, string Ort, string Strasse, int Art);

        private List<Bank>? banks;
        private XMLInfo info = new();
        private string? tempPath;

        public SepaError LastError { get; private set; } = new(0, "");
        public SepaWarning LastWarning { get; private set; } = new(0, "");
        public bool HasError => LastError.ErrorCode != 0;
        public bool HasWarning => LastWarning.WarningCode != 0;
        public bool WriteToTempFirst { get; set; }

        /// <summary>
        /// Loads the bank database. configPath and userPath are not needed by the stand-in.
        /// </summary>
        public bool Init(string databasePath, string? configPath, string? tempPath, string? userPath)
        {
            Reset();
            try
            {
                var lines = File.ReadAllLines(databasePath).Where(line => line.Trim() != "").ToArray();
                var dates = lines[0].Split(';');
                if (dates.Length != 3 || dates.Any(date => !DateTime.TryParseExact(date, "ddMMyyyy", null, DateTimeStyles.None, out _)))
                {
                    throw new FormatException("Die erste Zeile muss drei Daten (TTMMJJJJ) enthalten.");
                }

                banks = lines.Skip(1).Select(line => line.Split(';'))
                    .Select(f => new Bank(f[0], f[1], f[2], f[3], f[4], f[5], int.Parse(f[6]))).ToList();
                info = new XMLInfo { EBADatum = dates[0], BLZVon = dates[1], BLZBis = dates[2] };
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or FormatException or IndexOutOfRangeException)
            {
                banks = null;
                return Fail(ErrDatenbank, $"Die Bankdatenbank '{databasePath}' konnte nicht gelesen werden: {ex.Message}");
            }

            this.tempPath = tempPath;
            return true;
        }

        public XMLInfo Info()
        {
            Reset();
            return Initialised() ? info : new XMLInfo();
        }

        public void Free()
        {
            Reset();
            banks = null;
        }

        public bool SetLogFile(string path, int action, int content, int flush) => throw new NotImplementedException();
        public bool SetLogFileInhalt(int content) => throw new NotImplementedException();
        public bool CheckIBAN(string iban) => throw new NotImplementedException();
        public bool CheckIBAN_Strong(string iban) => throw new NotImplementedException();
        public bool CheckIBANLand(string land, int sepaOnly) => throw new NotImplementedException();
        public BLZKonto GetBLZKonto(string iban) => throw new NotImplementedException();
        public string GetBIC(string blz) => throw new NotImplementedException();
        public int CheckSEPATeilnahme(string bic) => throw new NotImplementedException();
        public XMLBankInfo GetBankInfo(string bic) => throw new NotImplementedException();
        public bool CheckCI(string ci) => throw new NotImplementedException();
        public XMLConvert ConvertBLZKonto(string blz, string konto) => throw new NotImplementedException();
        public bool SetVersionUndLand(int version, int land) => throw new NotImplementedException();
        public bool CreateXMLExt(XMLCreateExt header) => throw new NotImplementedException();
        public bool WriteXMLExt(XMLWriteExt tx) => throw new NotImplementedException();
        public XMLClose CloseXML() => throw new NotImplementedException();
        public bool IsTargetDatum(DateTime date) => throw new NotImplementedException();
        public DateTime GetTargetDatum(DateTime date, int days, int skip) => throw new NotImplementedException();

        private void Reset()
        {
            LastError = new SepaError(0, "");
            LastWarning = new SepaWarning(0, "");
        }

        private bool Fail(long code, string message)
        {
            LastError = new SepaError(code, message);
            return false;
        }

        private bool Initialised()
        {
            return banks != null || Fail(ErrNichtInitialisiert, "Die Bibliothek ist nicht initialisiert (Init fehlt).");
        }
    }
}

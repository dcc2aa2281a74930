// Stand-in for Calvalor.SEPA, the SEPA library that calvalor.SDK.SEPA wraps, which no registry serves.
// It holds only the members that calvalor.SDK.SEPA calls, and reads its banks from a plain text file
// (stubs/bankdaten.txt: first line EBA date;valid from;valid to as ddMMyyyy, then one bank a line as
// Land;BLZ;BIC;BankName;Ort;Strasse;Art, Art being bit flags 1 credit transfer, 2 core, 4 B2B direct debit).
//
// Error codes (LastError.ErrorCode), the stand-in's own:
//   1 not initialised (Init missing, or after Free)   2 bank database can't be read
//   3 invalid IBAN                                      4 wrong IBAN check digits
//   5 bank (BLZ or BIC) not in the database             6 country without IBAN, or not in SEPA
//   7 invalid creditor identifier                       8 BLZ and account give no IBAN
//   9 unknown version or country of submission        10 unknown log file setting, or the file can't be opened
//  11 negative day count for GetTargetDatum            12 to 15 belong to the XML file (SepaXml.cs)
// The log file's content flag 8 (message box) is ignored: the stand-in has no UI.
using System.Globalization;
using Calvalor.SEPA.Classes;
using IbanNet;
using IbanNet.Builders;
using IbanNet.Registry;
using IbanNet.Validation.Results;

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

    public record XMLCreateExt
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

    public record XMLWriteExt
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

    public partial class Sepa
    {
        private const long ErrNichtInitialisiert = 1, ErrDatenbank = 2, ErrIban = 3, ErrPruefziffer = 4, ErrBank = 5,
            ErrLand = 6, ErrCI = 7, ErrKonto = 8, ErrVersion = 9, ErrLog = 10, ErrTage = 11;
        private static readonly string[] Laender = ["DE", "AT", "CH"];
        private static readonly IbanParser Parser = new(IbanRegistry.Default);
        private static readonly IbanValidator Validator = new();

        private record Bank(string Land, string BLZ, string BIC, string BankName, string Ort, string Strasse, int Art);

        private List<Bank>? banks;
        private XMLInfo info = new();
        private string? tempPath;
        private int version = 8, land;
        private string? logPath;
        private StreamWriter? logWriter;
        private int logContent, logFlush;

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
            Log(1, $"Init mit der Bankdatenbank '{databasePath}' ({banks.Count} Banken).");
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
            (banks, header) = (null, null);
            logWriter?.Dispose();
            (logWriter, logPath) = (null, null);
        }

        /// <summary>
        /// action 1 new file, 2 append, 3 close for now (the next line opens it again), 4 close; content
        /// bit flags 1 information, 2 hints, 4 errors, 8 message box; flush 0 buffered until closed,
        /// 1 after each line, 2 flushed and closed after each line.
        /// </summary>
        public bool SetLogFile(string path, int action, int content, int flush)
        {
            Reset();
            if (action is < 1 or > 4 || content is < 0 or > 15 || flush is < 0 or > 2)
            {
                return Fail(ErrLog, $"Unbekannte Einstellung für die Logdatei (Aktion {action}, Inhalt {content}, Flush {flush}).");
            }

            logWriter?.Dispose();
            logWriter = null;
            if (action >= 3)
            {
                logPath = action == 3 ? logPath : null;
                return true;
            }

            try
            {
                logWriter = new StreamWriter(path, action == 2);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or ArgumentException)
            {
                logPath = null;
                return Fail(ErrLog, $"Die Logdatei '{path}' konnte nicht geöffnet werden: {ex.Message}");
            }

            (logPath, logContent, logFlush) = (path, content, flush);
            return true;
        }

        public bool SetLogFileInhalt(int content)
        {
            Reset();
            if (content is < 0 or > 15)
            {
                return Fail(ErrLog, $"Unbekannter Inhalt {content} für die Logdatei.");
            }

            logContent = content;
            return true;
        }
        public bool CheckIBAN(string iban)
        {
            Reset();
            return ParseIban(iban) is not null;
        }

        /// <summary>
        /// CheckIBAN, and the IBAN's bank code is a bank of the database.
        /// </summary>
        public bool CheckIBAN_Strong(string iban)
        {
            Reset();
            return Initialised() && ParseIban(iban) is { } parsed && FindBank(parsed) != null;
        }

        /// <summary>
        /// True when land has IBANs and, with sepaOnly 1, is a SEPA member.
        /// </summary>
        public bool CheckIBANLand(string land, int sepaOnly)
        {
            Reset();
            if (!IbanRegistry.Default.TryGetValue(land.ToUpperInvariant(), out var country))
            {
                return Fail(ErrLand, $"Das Land '{land}' kennt keine IBAN.");
            }

            return sepaOnly != 1 || country.Sepa?.IsMember == true
                || Fail(ErrLand, $"Das Land '{land}' nimmt nicht an SEPA teil.");
        }

        public BLZKonto GetBLZKonto(string iban)
        {
            Reset();
            if (!Initialised() || ParseIban(iban) is not { } parsed || FindBank(parsed) is not { } bank)
            {
                return new BLZKonto();
            }

            var kontoLang = parsed.Bban[AccountStart(parsed.Country)..];
            return new BLZKonto
            {
                Land = bank.Land, BLZ = bank.BLZ, KontoLang = kontoLang, Konto = kontoLang.TrimStart('0'),
                BIC = bank.BIC, BankName = bank.BankName, Ort = bank.Ort,
            };
        }

        /// <summary>
        /// The BIC of the bank with that code in the country of submission.
        /// </summary>
        public string GetBIC(string blz)
        {
            Reset();
            return Initialised() && FindBank(Laender[land], blz) is { } bank ? bank.BIC : "";
        }

        public int CheckSEPATeilnahme(string bic)
        {
            Reset();
            return Initialised() && FindBank(bic) is { } bank ? bank.Art : 0;
        }

        public XMLBankInfo GetBankInfo(string bic)
        {
            Reset();
            if (!Initialised() || FindBank(bic) is not { } bank)
            {
                return new XMLBankInfo();
            }

            return new XMLBankInfo
            {
                Art = bank.Art, BIC = bank.BIC, BankName = bank.BankName, LandKurz = bank.Land,
                Land = IbanRegistry.Default[bank.Land].NativeName, Strasse = bank.Strasse, Ort = bank.Ort,
            };
        }

        public bool CheckCI(string ci)
        {
            Reset();
            return ValidCI(ci);
        }

        /// <summary>
        /// The IBAN of bank code and account in the country of submission, and the bank's BIC.
        /// </summary>
        public XMLConvert ConvertBLZKonto(string blz, string konto)
        {
            Reset();
            if (!Initialised() || FindBank(Laender[land], blz) is not { } bank || BuildIban(blz, konto) is not { } iban)
            {
                return new XMLConvert();
            }

            return new XMLConvert { BLZ = blz, Konto = konto, BIC = bank.BIC, IBAN = iban };
        }

        /// <summary>
        /// Keeps the XML version (XMLFileStructure) and the country of submission (CountryOfSubmission).
        /// </summary>
        public bool SetVersionUndLand(int version, int land)
        {
            Reset();
            if (!(version is >= 1 and <= 8 or 50 or 51) || land < 0 || land >= Laender.Length)
            {
                return Fail(ErrVersion, $"Version {version} oder Land {land} ist unbekannt.");
            }

            this.version = version;
            this.land = land;
            return true;
        }
        public bool IsTargetDatum(DateTime date)
        {
            Reset();
            return IsTarget(date);
        }

        /// <summary>
        /// Counts days on from date: with skip other than 0 TARGET days only, else calendar days and
        /// a result that is no TARGET day moves on to the next one.
        /// </summary>
        public DateTime GetTargetDatum(DateTime date, int days, int skip)
        {
            Reset();
            if (days < 0)
            {
                Fail(ErrTage, $"Die Anzahl der Tage ({days}) darf nicht negativ sein.");
                return date;
            }

            for (int counted = 0; counted < days;)
            {
                date = date.AddDays(1);
                counted += skip == 0 || IsTarget(date) ? 1 : 0;
            }

            return NextTarget(date);
        }

        private Iban? ParseIban(string iban)
        {
            if (Parser.TryParse(iban, out var parsed))
            {
                return parsed!;
            }

            if (Validator.Validate(iban).Error is InvalidCheckDigitsResult)
            {
                Fail(ErrPruefziffer, $"Die Prüfziffer der IBAN '{iban}' ist falsch.");
            }
            else
            {
                Fail(ErrIban, $"Die IBAN '{iban}' ist ungültig.");
            }

            return null;
        }

        /// <summary>
        /// The IBAN of bank code and account in the country of submission, the account padded as its
        /// layout needs; null with the error set when they don't fit it.
        /// </summary>
        private string? BuildIban(string blz, string konto)
        {
            var country = IbanRegistry.Default[Laender[land]];
            try
            {
                // The builder lays the account into the BBAN's end and the bank code over its start.
                if (konto.Length > country.Bban.Length - AccountStart(country))
                {
                    throw new BankAccountBuilderException("Die Kontonummer ist zu lang.");
                }

                var iban = new IbanBuilder().WithCountry(country).WithBankIdentifier(blz, false).WithBankAccountNumber(konto, true).Build();
                return ParseIban(iban) is null ? null : iban;
            }
            catch (BankAccountBuilderException ex)
            {
                Fail(ErrKonto, $"Aus BLZ '{blz}' und Konto '{konto}' lässt sich keine IBAN bilden: {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Where the account part starts in the country's BBAN: after the bank and branch codes.
        /// </summary>
        private static int AccountStart(IbanCountry country)
        {
            return Math.Max(country.Bank.Position + country.Bank.Length, country.Branch.Position + country.Branch.Length)
                - country.Bban.Position;
        }

        private Bank? FindBank(Iban iban)
        {
            return FindBank(iban.Country.TwoLetterISORegionName, iban.BankIdentifier ?? "");
        }

        /// <summary>
        /// The bank of that country and code, or null; FindBank also sets the error.
        /// </summary>
        private Bank? BankOf(string land, string blz)
        {
            return banks!.FirstOrDefault(b => b.Land == land && b.BLZ == blz);
        }

        private Bank? FindBank(string land, string blz)
        {
            var bank = BankOf(land, blz);
            if (bank == null)
            {
                Fail(ErrBank, $"Die Bank mit der BLZ '{blz}' ({land}) ist nicht bekannt.");
            }

            return bank;
        }

        /// <summary>
        /// An 8-character BIC matches the same BIC with XXX.
        /// </summary>
        private Bank? FindBank(string bic)
        {
            var full = bic.Trim().ToUpperInvariant();
            full = full.Length == 8 ? full + "XXX" : full;
            var bank = banks!.FirstOrDefault(b => b.BIC == full);
            if (bank == null)
            {
                Fail(ErrBank, $"Die Bank mit dem BIC '{bic}' ist nicht bekannt.");
            }

            return bank;
        }

        /// <summary>
        /// Creditor identifier: country code, two check digits, a business code that the check leaves
        /// out, the national id; mod 97 as for an IBAN.
        /// </summary>
        private bool ValidCI(string ci)
        {
            var value = ci.Replace(" ", "").ToUpperInvariant();
            if (value.Length < 8 || value.Length > 35 || !value.All(char.IsAsciiLetterOrDigit)
                || !char.IsAsciiLetter(value[0]) || !char.IsAsciiLetter(value[1]) || !char.IsAsciiDigit(value[2]) || !char.IsAsciiDigit(value[3]))
            {
                return Fail(ErrCI, $"Die Gläubiger-ID '{ci}' ist ungültig.");
            }

            int rest = 0;
            foreach (var c in value[7..] + value[..4])
            {
                var digits = char.IsAsciiDigit(c) ? c - '0' : c - 'A' + 10;
                rest = (rest * (digits < 10 ? 10 : 100) + digits) % 97;
            }

            return rest == 1 || Fail(ErrCI, $"Die Prüfziffer der Gläubiger-ID '{ci}' ist falsch.");
        }

        private static DateTime NextTarget(DateTime date)
        {
            while (!IsTarget(date))
            {
                date = date.AddDays(1);
            }

            return date;
        }

        /// <summary>
        /// TARGET2 is closed on weekends, 1 January, Good Friday, Easter Monday, 1 May, 25 and 26 December.
        /// </summary>
        private static bool IsTarget(DateTime date)
        {
            var day = date.Date;
            var easter = EasterSunday(day.Year);
            return day.DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday)
                && (day.Month, day.Day) is not ((1, 1) or (5, 1) or (12, 25) or (12, 26))
                && day != easter.AddDays(-2) && day != easter.AddDays(1);
        }

        /// <summary>
        /// Easter Sunday of the Gregorian calendar (the anonymous Gregorian algorithm).
        /// </summary>
        private static DateTime EasterSunday(int year)
        {
            int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30, i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451, n = h + l - 7 * m + 114;
            return new DateTime(year, n / 31, n % 31 + 1);
        }

        /// <summary>
        /// Writes a line of that kind (1 information, 2 hint, 4 error) when the log is set and takes it.
        /// </summary>
        private void Log(int kind, string text)
        {
            if (logPath == null || (logContent & kind) == 0)
            {
                return;
            }

            logWriter ??= new StreamWriter(logPath, true);
            logWriter.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {(kind == 1 ? "Information" : kind == 2 ? "Hinweis" : "Fehler")}: {text}");
            if (logFlush > 0)
            {
                logWriter.Flush();
            }

            if (logFlush == 2)
            {
                logWriter.Dispose();
                logWriter = null;
            }
        }

        private void Reset()
        {
            LastError = new SepaError(0, "");
            LastWarning = new SepaWarning(0, "");
        }

        private bool Fail(long code, string message)
        {
            LastError = new SepaError(code, message);
            Log(4, message);
            return false;
        }

        private bool Initialised()
        {
            return banks != null || Fail(ErrNichtInitialisiert, "Die Bibliothek ist nicht initialisiert (Init fehlt).");
        }
    }
}

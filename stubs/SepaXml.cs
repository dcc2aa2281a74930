// Stand-in for Calvalor.SEPA, continued: SEPA XML files (ISO 20022 pain.001 credit transfers, pain.008
// direct debits) written with System.Xml. One element layout serves every version, in one currency (EUR):
// DoWhgSort and ShortMsgId are kept and change nothing.
//
// Error codes, beside those in Sepa.cs: 12 no file open, a file open already, or XMLName or MsgId missing;
// 13 a transaction fails its check; 14 no transaction to write; 15 the file can't be written.
// Warning code 1: the execution date is no TARGET day and moves on to the next one.
using System.Globalization;
using System.Xml.Linq;

namespace Calvalor.SEPA
{
    public partial class Sepa
    {
        private const long ErrXmlDatei = 12, ErrBuchung = 13, ErrLeer = 14, ErrSchreiben = 15, WarnDatum = 1;

        private XMLCreateExt? header;
        private List<XMLWriteExt> buchungen = [];

        /// <summary>
        /// Opens a file: Lastschrift 0 credit transfers, 1 direct debits.
        /// </summary>
        public bool CreateXMLExt(XMLCreateExt header)
        {
            Reset();
            if (!Initialised())
            {
                return false;
            }

            if (this.header != null || header.XMLName == "" || header.MsgId == "")
            {
                return Fail(ErrXmlDatei, this.header != null ? $"Die XML-Datei '{this.header.XMLName}' ist noch offen." : "XMLName und MsgId müssen gesetzt sein.");
            }

            (this.header, buchungen) = (header with { }, []);
            Log(1, $"XML-Datei '{header.XMLName}' angelegt ({(header.Lastschrift == 1 ? "Lastschriften" : "Überweisungen")}).");
            return true;
        }

        /// <summary>
        /// Checks a transaction and, unless OnlyCheck is 1, adds it to the open file.
        /// </summary>
        public bool WriteXMLExt(XMLWriteExt tx)
        {
            Reset();
            if (header == null)
            {
                return Fail(ErrXmlDatei, "Es ist keine XML-Datei offen.");
            }

            var t = tx with { };
            if (t.AuftragName == "" || t.EmpfName == "" || !(t.Betrag > 0))
            {
                return Fail(ErrBuchung, $"Name des Auftraggebers, des Empfängers oder Betrag ({t.Betrag}) fehlt oder ist ungültig.");
            }

            t.AuftragIBAN = t.AuftragIBAN == "" && t.AuftragBLZ != "" && t.Auftragkonto != "" ? BuildIban(t.AuftragBLZ, t.Auftragkonto) ?? "" : t.AuftragIBAN;
            t.EmpfIBAN = t.EmpfIBAN == "" && t.EmpfBLZ != "" && t.EmpfKonto != "" ? BuildIban(t.EmpfBLZ, t.EmpfKonto) ?? "" : t.EmpfIBAN;
            if (!HasError && t.NoBICIBANCheck != 1 && ParseIban(t.AuftragIBAN) is not null)
            {
                ParseIban(t.EmpfIBAN);
            }

            if (!HasError && header.Lastschrift == 1 && ValidCI(t.AuftragCI)
                && (t.MandatId == "" || t.MandatDatum == default || t.SequenceType is not ("FRST" or "RCUR" or "OOFF" or "FNAL")))
            {
                Fail(ErrBuchung, $"Mandat (MandatId, MandatDatum) oder SequenceType '{t.SequenceType}' fehlt oder ist ungültig.");
            }

            if (HasError)
            {
                return false;
            }

            t.AuftragBIC = t.AuftragBIC != "" ? t.AuftragBIC : BicOf(t.AuftragIBAN);
            t.EmpfBIC = t.EmpfBIC != "" ? t.EmpfBIC : BicOf(t.EmpfIBAN);
            if (!IsTarget(t.AusfDatum))
            {
                var next = NextTarget(t.AusfDatum);
                LastWarning = new(WarnDatum, $"Das Ausführungsdatum {t.AusfDatum:dd.MM.yyyy} ist kein TARGET-Tag und wird auf den {next:dd.MM.yyyy} verschoben.");
                Log(2, LastWarning.WarningMessage);
                t.AusfDatum = next;
            }

            if (t.OnlyCheck != 1)
            {
                buchungen.Add(t);
            }

            return true;
        }

        /// <summary>
        /// Writes the open file, with WriteToTempFirst into the temp folder first, and closes it.
        /// </summary>
        public XMLClose CloseXML()
        {
            Reset();
            var (kopf, liste) = (header, buchungen);
            header = null;
            if (kopf == null || liste.Count == 0)
            {
                Fail(kopf == null ? ErrXmlDatei : ErrLeer, kopf == null ? "Es ist keine XML-Datei offen." : "Die XML-Datei enthält keine Buchung und wird nicht geschrieben.");
                return new XMLClose();
            }

            try
            {
                var ziel = WriteToTempFirst ? Path.Combine(string.IsNullOrEmpty(tempPath) ? Path.GetTempPath() : tempPath, Path.GetFileName(kopf.XMLName)) : kopf.XMLName;
                var document = Document(kopf, liste);
                File.WriteAllText(ziel, $"{document.Declaration}\n{document}");
                if (ziel != kopf.XMLName)
                {
                    File.Move(ziel, kopf.XMLName, true);
                }
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                Fail(ErrSchreiben, $"Die XML-Datei '{kopf.XMLName}' konnte nicht geschrieben werden: {ex.Message}");
                return new XMLClose();
            }

            var close = new XMLClose { Anzahl = liste.Count, SummeBetrag = Summe(liste) };
            Log(1, $"XML-Datei '{kopf.XMLName}' geschrieben: {close.Anzahl} Buchungen, Summe {close.SummeBetrag}.");
            return close;
        }

        private string BicOf(string iban)
        {
            return Parser.TryParse(iban, out var parsed)
                ? BankOf(parsed!.Country.TwoLetterISORegionName, parsed.BankIdentifier ?? "")?.BIC ?? ""
                : "";
        }

        private static string Summe(IEnumerable<XMLWriteExt> liste)
        {
            return liste.Sum(t => Math.Round((decimal)t.Betrag, 2, MidpointRounding.AwayFromZero)).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The document: group header, then one payment block for each PmInfoId, whose first transaction
        /// gives the block's date and ordering party.
        /// </summary>
        private XDocument Document(XMLCreateExt kopf, List<XMLWriteExt> liste)
        {
            bool dd = kopf.Lastschrift == 1;
            XNamespace ns = "urn:iso:std:iso:20022:tech:xsd:" + (version <= 7 ? (dd ? "pain.008.001.02" : "pain.001.001.03") : (dd ? "pain.008.001.08" : "pain.001.001.09"));
            XElement E(string name, params object?[] content) => new(ns + name, content);
            XElement? Nm(string name, string value) => value == "" ? null : E(name, E("Nm", value));
            XElement Acct(string name, string iban) => E(name, E("Id", E("IBAN", iban)));
            XElement Agt(string name, string bic) => E(name, E("FinInstnId", bic != "" ? E("BIC", bic) : E("Othr", E("Id", "NOTPROVIDED"))));
            XElement PmtTpInf(XMLWriteExt t) => E("PmtTpInf", E("SvcLvl", E("Cd", "SEPA")),
                dd ? new[] { E("LclInstrm", E("Cd", t.B2B == 1 ? "B2B" : "CORE")), E("SeqTp", t.SequenceType) } : null);
            var kontakt = land == 2 && kopf.CtctDtls_Nm_CH + kopf.CtctDtls_Other_CH != ""
                ? E("CtctDtls", kopf.CtctDtls_Nm_CH == "" ? null : E("Nm", kopf.CtctDtls_Nm_CH), kopf.CtctDtls_Other_CH == "" ? null : E("Othr", kopf.CtctDtls_Other_CH))
                : null;

            var bloecke = liste.GroupBy(t => t.PmInfoId).Select(block =>
            {
                var f = block.First();
                return E("PmtInf", E("PmtInfId", block.Key), E("PmtMtd", dd ? "DD" : "TRF"), E("NbOfTxs", block.Count()), E("CtrlSum", Summe(block)),
                    kopf.PmtTypeInfoInTx == 1 ? null : PmtTpInf(f), E(dd ? "ReqdColltnDt" : "ReqdExctnDt", f.AusfDatum.ToString("yyyy-MM-dd")),
                    Nm(dd ? "Cdtr" : "Dbtr", f.AuftragName), Acct(dd ? "CdtrAcct" : "DbtrAcct", f.AuftragIBAN), Agt(dd ? "CdtrAgt" : "DbtrAgt", f.AuftragBIC),
                    E("ChrgBr", "SLEV"), dd ? E("CdtrSchmeId", E("Id", E("PrvtId", E("Othr", E("Id", f.AuftragCI), E("SchmeNm", E("Prtry", "SEPA")))))) : null,
                    block.Select(t =>
                    {
                        var betrag = E("InstdAmt", new XAttribute("Ccy", "EUR"), Summe([t]));
                        var zweck = string.Join(" ", new[] { t.Zweck1, t.Zweck2 }.Where(z => z != ""));
                        return E(dd ? "DrctDbtTxInf" : "CdtTrfTxInf", E("PmtId", E("EndToEndId", t.EndToEndId == "" ? "NOTPROVIDED" : t.EndToEndId)),
                            kopf.PmtTypeInfoInTx == 1 ? PmtTpInf(t) : null, dd ? betrag : E("Amt", betrag),
                            dd ? E("DrctDbtTx", E("MndtRltdInf", E("MndtId", t.MandatId), E("DtOfSgntr", t.MandatDatum.ToString("yyyy-MM-dd")))) : null,
                            Nm(dd ? "UltmtCdtr" : "UltmtDbtr", t.AuftragAbwName), Agt(dd ? "DbtrAgt" : "CdtrAgt", t.EmpfBIC),
                            Nm(dd ? "Dbtr" : "Cdtr", t.EmpfName), Acct(dd ? "DbtrAcct" : "CdtrAcct", t.EmpfIBAN), Nm(dd ? "UltmtDbtr" : "UltmtCdtr", t.EmpfAbwName),
                            t.Purpose == "" ? null : E("Purp", E("Cd", t.Purpose)), zweck == "" ? null : E("RmtInf", E("Ustrd", zweck)));
                    }));
            });

            return new XDocument(new XDeclaration("1.0", "UTF-8", null), E("Document", E(dd ? "CstmrDrctDbtInitn" : "CstmrCdtTrfInitn",
                E("GrpHdr", E("MsgId", kopf.MsgId), E("CreDtTm", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")), E("NbOfTxs", liste.Count),
                    E("CtrlSum", Summe(liste)), E("InitgPty", E("Nm", kopf.EinreicherName), kontakt)),
                bloecke)));
        }
    }
}

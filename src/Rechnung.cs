using System;
using System.Xml.Schema;

namespace DorlaNo
{
    /// <summary>
    /// Enum order matters, because the first member is the default value of an uninitialised field.
    /// </summary>
    public enum EVTAVIK_XML_Schema_Version
    {
        Version_2011_06_27,
        Version_2012_03_09
    }
/// <summary>
/// Beinhaltet eine Laborrechnung nach der Definition der EVTAVIK-Schnittstelle; 
/// wird verwendet, um rechnerisch die Konsistenz im XML-Dokument prüfen zu können
/// </summary>
    class Rechnung
    {
        #region Variablen
        string laborname;
        string laborID;
        string herstellungsort;
        string abrechnungsbereich;
        int nEM_Einzelpreis;
        int nEM_Abrechnungseinheiten;
        DateTime laborliefertermin;
        string laborrechnungsnummer;
        string auftragsnummer;

        // Rechnungsbeträge zur rechnerischen Kontrolle
        int gesamtbetrag_netto;
        int mehrwertsteuer_gesamt;
        int gesamtbetrag_brutto;

        EVTAVIK_XML_Schema_Version schemaVersion;

        // Gruppen aus Positionen, die mit demselben Mehrwertsteuersatz verrechnet werden
        System.Collections.Generic.List<MwStGruppe> mwStGruppen;
        #endregion

        public System.Collections.Generic.List<MwStGruppe> MwStGruppen
        {
            get { return mwStGruppen; }
        }

        /// <summary>
        /// Konstruktor mit allen Rechnungsdaten
        /// </summary>
        public Rechnung(EVTAVIK_XML_Schema_Version SchemaVersion, string Laborname, string LaborID, string Herstellungsort, string Abrechnungsbereich,
                        int NEM_Einzelpreis, int NEM_Abrechnungseinheiten,
                        DateTime LaborLiefertermin, string Laborrechnungsnummer, string Auftragsnummer,
                        int Gesamtbetrag_netto, int Mehrwerststeuer_gesamt, int Gesamtbetrag_brutto)
        {
            // After the parameterless constructor every field keeps its default: schemaVersion is
            // Version_2011_06_27, the amounts are 0 and the strings are null.
            schemaVersion = SchemaVersion;

            laborname = Laborname;
            laborID = LaborID;
            herstellungsort = Herstellungsort;
            abrechnungsbereich = Abrechnungsbereich;
            nEM_Einzelpreis = NEM_Einzelpreis;
            nEM_Abrechnungseinheiten = NEM_Abrechnungseinheiten;
            laborliefertermin = LaborLiefertermin;
            laborrechnungsnummer = Laborrechnungsnummer;
            auftragsnummer = Auftragsnummer;
            gesamtbetrag_netto = Gesamtbetrag_netto;
            mehrwertsteuer_gesamt = Mehrwerststeuer_gesamt;
            gesamtbetrag_brutto = Gesamtbetrag_brutto;
        }

        /// <summary>
        /// Parameterloser Konstruktor
        /// </summary>
        public Rechnung() { }


        /// <summary>
        /// Fügt eine Mehrwertsteuergruppe hinzu
        /// </summary>
        public void AddMwStGruppe(int Zwischensumme_netto, int Mehrwertsteuersatz, int Mehrwertsteuerbetrag)
        {
            MwStGruppe newGruppe = new MwStGruppe(Zwischensumme_netto, Mehrwertsteuersatz, Mehrwertsteuerbetrag);
            if (mwStGruppen == null)
                mwStGruppen = new System.Collections.Generic.List<MwStGruppe>();
            // Groups keep the order in which they are added; the list stays null until the first
            // call, so MwStGruppen returns null for an invoice without VAT groups.
            mwStGruppen.Add(newGruppe);
        }


        /// <summary>
        /// Die Klassenvariablen haben nur get-Zugriff
        /// </summary>
        public int Gesamtbetrag_netto
        {
            get { return gesamtbetrag_netto; }
        }
        public int Mehrwertsteuer_gesamt
        {
            get { return mehrwertsteuer_gesamt; }
        }
        public int Gesamtbetrag_brutto
        {
            get { return gesamtbetrag_brutto; }
        }
        public int NEM_Einzelpreis
        {
            get { return nEM_Einzelpreis; }
        }
        public int NEM_Abrechnungseinheiten
        {
            get { return nEM_Abrechnungseinheiten; }
        }
        public string Abrechnungsbereich
        {
            get { return abrechnungsbereich; }
        }
        public EVTAVIK_XML_Schema_Version SchemaVersion
        {
            get { return schemaVersion; }
        }
        
    }

    /// <summary>
    /// Klasse, die MwSt-Gruppen beschreibt
    /// </summary>
    internal class MwStGruppe
    {
        /// <summary>
        /// Amounts are kept as int, not decimal, so no fractional values are held in these fields.
        /// </summary>
        int zwischensumme_netto;
        int mehrwertsteuersatz;
        int mehrwertsteuerbetrag;
        System.Collections.Generic.List<Position> positionen;


        public MwStGruppe(int Zwischensumme_netto, int Mehrwertsteuersatz, int Mehrwertsteuerbetrag)
        {
            zwischensumme_netto = Zwischensumme_netto;
            mehrwertsteuersatz = Mehrwertsteuersatz;
            mehrwertsteuerbetrag = Mehrwertsteuerbetrag;
        }

        /// <summary>
        /// Fügt eine Position zur Positionsliste der MwStGruppe hinzu
        /// </summary>
        public void AddPosition(EVTAVIK_XML_Schema_Version schemaVersion, string Art, string Nummer, string Beschreibung, int Einzelpreis, int Menge)
        {
            // Each position is given the schema version, so the same input values can be handled
            // differently per version inside Position.
            Position newPosition = new Position(schemaVersion, Art, Nummer, Beschreibung, Einzelpreis, Menge);
            if (positionen == null)
                positionen = new System.Collections.Generic.List<Position>();
            // Positions keep document order, and duplicates are not rejected, so a position added
            // twice counts twice in NettosummePositionen.
            positionen.Add(newPosition);
        }

        public System.Collections.Generic.List<Position> Positionen
        {
            get { return positionen; }
        }

        /// <summary>
        /// Aufsummieren der Gesamtpreise der Positionen in dieser Mehrwertsteuergruppe
        /// </summary>
        public int NettosummePositionen
        {
            get 
            {
                int preisSumme = 0;
                // The list is only created by the first AddPosition call; a group without positions sums to 0.
                if (positionen == null)
                    return preisSumme;
                foreach (Position position in positionen)
                {
                    // Sums in a checked context, so a total beyond int.MaxValue throws an OverflowException.
                    preisSumme = checked(preisSumme + position.Gesamtpreis);
                }
                return preisSumme;
            }
        }


        public int Zwischensumme_netto
        {
            get { return zwischensumme_netto; }
        }
        public int Mehrwertsteuersatz
        {
            get { return mehrwertsteuersatz; }
        }
        public int Mehrwertsteuerbetrag
        {
            get { return mehrwertsteuerbetrag; }
        }

    }

    /// <summary>
    /// Klasse, die eine Position einer MwSt-Gruppe beschreibt
    /// </summary>
    internal class Position
    {
        EVTAVIK_XML_Schema_Version schemaVersion;
        string art;
        string nummer;
        string beschreibung;
        int einzelpreis;
        int menge;

        public Position(EVTAVIK_XML_Schema_Version SchemaVersion, string Art, string Nummer, string Beschreibung, int Einzelpreis, int Menge)
        {
            schemaVersion = SchemaVersion;
            art = Art;
            nummer = Nummer;
            beschreibung = Beschreibung;
            einzelpreis = Einzelpreis;
            menge = Menge;
        }

        /// <summary>
        /// Gesamtpreis in Cent; ab Version_2012_03_09 ist die Menge in Hundertstel angegeben
        /// und der Preis wird kaufmännisch auf ganze Cent gerundet
        /// </summary>
        public int Gesamtpreis
        {
            get
            {
                if (schemaVersion == EVTAVIK_XML_Schema_Version.Version_2011_06_27)
                    return checked(einzelpreis * menge);
                return (int)Math.Round((decimal)einzelpreis * menge / 100, MidpointRounding.AwayFromZero);
            }
        }
    }

}

/*
 * Checks that an invoice keeps its constructor values and keeps its VAT groups in insertion order,
 * and that a position's total price follows its schema version: the plain product in the older
 * version, and the quantity in hundredths with halves rounded away from zero in the newer one,
 * with overflow raising OverflowException.
 */
using System;
using Xunit;

namespace DorlaNo.Tests
{
    public class RechnungTests
    {
        const EVTAVIK_XML_Schema_Version Alt = EVTAVIK_XML_Schema_Version.Version_2011_06_27;
        const EVTAVIK_XML_Schema_Version Neu = EVTAVIK_XML_Schema_Version.Version_2012_03_09;

        /// <summary>
        /// Wraps a single position in a fresh group, so the group's position sum equals that one
        /// position's total price.
        /// </summary>
        static int Gesamtpreis(EVTAVIK_XML_Schema_Version version, int einzelpreis, int menge)
        {
            MwStGruppe gruppe = new MwStGruppe(0, 19, 0);
            gruppe.AddPosition(version, "BEL", "0010", "Modell", einzelpreis, menge);
            return gruppe.NettosummePositionen;
        }

        [Fact]
        public void Rechnung_traegtIhreDatenUndMwStGruppenInReihenfolge()
        {
            Rechnung rechnung = new Rechnung(Neu, "Labor", "L1", "Berlin", "1", 245, 350,
                new DateTime(2026, 12, 10), "R-1", "A-1", 16032, 1585, 17617);
            rechnung.AddMwStGruppe(12175, 7, 852);
            rechnung.AddMwStGruppe(3857, 19, 733);

            Assert.Equal(Neu, rechnung.SchemaVersion);
            Assert.Equal("1", rechnung.Abrechnungsbereich);
            Assert.Equal(new[] { 245, 350, 16032, 1585, 17617 }, new[] { rechnung.NEM_Einzelpreis,
                rechnung.NEM_Abrechnungseinheiten, rechnung.Gesamtbetrag_netto, rechnung.Mehrwertsteuer_gesamt, rechnung.Gesamtbetrag_brutto });
            Assert.Equal(new[] { 7, 19 }, rechnung.MwStGruppen.ConvertAll(g => g.Mehrwertsteuersatz));

            // The parameterless constructor is expected to default to the older schema version and
            // a zero gross total.
            Rechnung leer = new Rechnung();
            Assert.Equal(Alt, leer.SchemaVersion);
            Assert.Equal(0, leer.Gesamtbetrag_brutto);
        }

        [Fact]
        public void NettosummePositionen_summiertAllePositionenNachIhrerVersion()
        {
            MwStGruppe gruppe = new MwStGruppe(16856, 19, 3203);
            gruppe.AddPosition(Neu, "Material", "NEM", "Legierung", 245, 350);
            // One group may mix versions, and each position is priced by its own version: 1000 × 2
            // gives 2000, while 245 × 350 / 100 = 857.5 gives 858.
            gruppe.AddPosition(Alt, "BEL", "0010", "Modell", 1000, 2);
            gruppe.AddPosition(Neu, "BEL", "1022", "Krone", 6999, 100);
            // Duplicate positions both count: 858 + 2000 + 6999 + 6999 = 16856, the group's stated
            // net subtotal.
            gruppe.AddPosition(Neu, "BEL", "1022", "Krone", 6999, 100);

            Assert.Equal(new[] { 858, 2000, 6999, 6999 }, gruppe.Positionen.ConvertAll(p => p.Gesamtpreis));
            Assert.Equal(gruppe.Zwischensumme_netto, gruppe.NettosummePositionen);
        }

        [Fact]
        public void Gesamtpreis_folgtDerRegelDerSchemaVersion()
        {
            Assert.Equal(5997, Gesamtpreis(Alt, 1999, 3));
            Assert.Equal(2999, Gesamtpreis(Neu, 1999, 150));
            Assert.Equal(167, Gesamtpreis(Neu, 333, 50));
            Assert.Equal(-2999, Gesamtpreis(Neu, -1999, 150));
            // Both products exceed int.MaxValue, and the test expects an exception rather than a
            // wrapped value.
            Assert.Throws<OverflowException>(() => Gesamtpreis(Alt, int.MaxValue, 2));
            Assert.Throws<OverflowException>(() => Gesamtpreis(Neu, int.MaxValue, 200));
        }

        [Fact]
        public void NettosummePositionen_leereGruppeIstNullUndUeberlaufWirft()
        {
            Assert.Equal(0, new MwStGruppe(0, 7, 0).NettosummePositionen);

            MwStGruppe gruppe = new MwStGruppe(0, 7, 0);
            // Each position fits in an int on its own, but their sum of 4000000000 exceeds
            // int.MaxValue, so reading the sum is expected to throw.
            gruppe.AddPosition(Alt, "BEL", "0010", "Modell", 2000000000, 1);
            gruppe.AddPosition(Alt, "BEL", "0010", "Modell", 2000000000, 1);
            Assert.Throws<OverflowException>(() => gruppe.NettosummePositionen);
        }
    }
}

/*
 * Builds a sample invoice with a 7 % and a 19 % VAT group, adds priced positions to each, and
 * prints whether each group's stated net subtotal equals the sum of its positions.
 */
using System;

namespace DorlaNo.Example
{
    /// <summary>
    /// Beispiel: prüft die Nettosummen der MwSt-Gruppen einer Laborrechnung gegen ihre Positionen
    /// </summary>
    class Program
    {
        static void Main()
        {
            EVTAVIK_XML_Schema_Version version = EVTAVIK_XML_Schema_Version.Version_2012_03_09;
            // The totals agree with each other: 12175 + 3857 = 16032 net, 852 + 733 = 1585 VAT,
            // and 16032 + 1585 = 17617 gross.
            Rechnung rechnung = new Rechnung(version, "Dentallabor Muster", "L-4711", "Berlin", "1", 245, 350,
                                             new DateTime(2026, 12, 10), "R-2026-001", "A-815", 16032, 1585, 17617);
            rechnung.AddMwStGruppe(12175, 7, 852);
            rechnung.AddMwStGruppe(3857, 19, 733);

            // Index 0 is the 7 % group because groups keep the order they were added in; 1150 ×
            // 200 / 100 = 2300, plus 9875, gives its 12175.
            rechnung.MwStGruppen[0].AddPosition(version, "BEL", "0010", "Modell", 1150, 200);
            rechnung.MwStGruppen[0].AddPosition(version, "BEL", "1022", "Vollkrone", 9875, 100);
            // Menge in Hundertstel: 3,5 g zu 2,45 EUR ergibt 8,575 EUR, gerundet 8,58 EUR
            rechnung.MwStGruppen[1].AddPosition(version, "Material", "NEM", "Legierung", 245, 350);
            // 1999 × 150 / 100 = 2998.5 rounds to 2999, and 858 + 2999 = 3857 matches the second
            // group.
            rechnung.MwStGruppen[1].AddPosition(version, "Material", "KER", "Keramikmasse", 1999, 150);

            foreach (MwStGruppe gruppe in rechnung.MwStGruppen)
                Console.WriteLine("MwSt {0} %: Zwischensumme_netto {1}, NettosummePositionen {2}, stimmen überein: {3}",
                                  gruppe.Mehrwertsteuersatz, gruppe.Zwischensumme_netto, gruppe.NettosummePositionen,
                                  gruppe.Zwischensumme_netto == gruppe.NettosummePositionen);
        }
    }
}

/*
 * Tests the main window's menu entries for KML export, text export, time sync and info, by
 * checking the message texts shown and the files written. The constructor saves options that point
 * both export paths into the folder from Hilfe.Ordner, so a test sees only its own export files.
 * Dispose closes the window and removes the options file. Klicken clicks one menu entry, waits for
 * a new message and returns all texts collected. Two tests start without a valid position and
 * check that the exports, the map and the sync refuse and write nothing.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GPSPosition;
using Xunit;

namespace Tests
{
    //KML-Export, Textdatei-Export, Sync. auf GPS-Zeit und Info
    public class MenueTests : IDisposable
    {
        private Hauptfenster h;
        /// <summary>
        /// xUnit builds a new instance for each test, so this folder is taken once per test.
        /// </summary>
        private string ordner = Hilfe.Ordner();

        public MenueTests()
        {
            Hilfe.Optionen(k =>
            {
                k.KML_Speicherort = Path.Combine(ordner, "pos.kml");
                k.TXT_Speicherort = Path.Combine(ordner, "pos.txt");
            });
        }

        public void Dispose()
        {
            Hilfe.Schliessen(h);
            File.Delete(Hilfe.Optionsdatei);
        }

        private string Klicken(string eintrag)
        {
            using (Meldungen m = new Meldungen(DialogResult.OK))
            {
                // The count is taken before the click, so the wait ends only on a message added
                // after it.
                int vorher = m.Texte.Count;
                Hilfe.Klicken(h, "Menü", eintrag);
                Hilfe.Warten(() => m.Texte.Count > vorher);
                // All texts are read inside the using block, before the Meldungen object is
                // disposed.
                return m.Alle;
            }
        }

        [Fact]
        public void KmlExportSchreibtDiePositionOhneZuUeberschreiben()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            Assert.Equal("KML erstellt: KML-Datei wurde erfolgreich erstellt", Klicken("KML-Export"));
            // The second export has the same target path, and the assertion below expects it to go
            // to pos2.kml, leaving the first file as it was.
            Klicken("KML-Export");
            // KML lists longitude, latitude and altitude in that order, with a decimal point:
            // 7.43958 is the longitude and 46.9524 the latitude.
            Assert.Contains("<coordinates>7.43958, 46.9524, 540.25</coordinates>", File.ReadAllText(Path.Combine(ordner, "pos.kml")));
            Assert.True(File.Exists(Path.Combine(ordner, "pos2.kml")));
        }

        [Fact]
        public void TextdateiExportHaengtEineZeileJeKlickAn()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            Hilfe.Klicken(h, "Menü", "Textdatei-Export");
            Hilfe.Klicken(h, "Menü", "Textdatei-Export");
            // Encoding.Unicode reads the file as UTF-16. Two clicks give one header line and two
            // data lines, with latitude first, a decimal comma and a degree sign.
            string[] zeilen = File.ReadAllLines(Path.Combine(ordner, "pos.txt"), Encoding.Unicode);
            Assert.Equal(new string[] {
                "Datum/Uhrzeit (GMT); Breitengrad; Laengengrad; Hoehe",
                "14.12.2026 10:00:00; 46,9524°; 7,43958°; 540,25",
                "14.12.2026 10:00:00; 46,9524°; 7,43958°; 540,25" }, zeilen);
        }

        [Fact]
        public void SyncAufGpsZeitZeigtDieZeitMitOrtsversatz()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            // The expected text is the fix time read as GMT plus the machine's UTC offset. That
            // offset is taken for DateTime.Now, not for the fix date.
            DateTime ortszeit = new DateTime(2026, 12, 14, 10, 0, 0).Add(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
            Assert.Equal("Aktualisierung erfolgreich: Systemzeit wurde erfolgreich aktualisiert!\n" + ortszeit.ToString("dd.MM.yyyy HH:mm:ss"), Klicken("Sync. auf GPS-Zeit"));
        }

        [Fact]
        public void InfoZeigtDieVersion()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            // The version comes from the application's assembly, so the expected text follows any
            // version change.
            Assert.Equal("Info: GPS-Position\nVersion:" + typeof(Hauptfenster).Assembly.GetName().Version + "\n\nCopyright © 2010 T.Keller", Klicken("Info"));
        }

        [Fact]
        public void OhneGueltigePositionMeldenDieExporteDas()
        {
            // This fix carries a time but empty position fields.
            h = Hilfe.Zeigen(";;;14.12.2026 10:00:00;;;0;3");
            string meldung = "Koordinaten nicht valide: Die Koordinaten sind nicht valide, bitte probieren Sie es erneut!";
            Assert.Equal(meldung, Klicken("KML-Export"));
            Assert.Equal(meldung, Klicken("Textdatei-Export"));
            Assert.Equal(meldung, Klicken("Karte"));
            // A refused export must not leave even an empty file behind.
            Assert.Empty(Directory.GetFiles(ordner));
        }

        [Fact]
        public void VorDemErstenFixMeldenDieMenueeintraegeDas()
        {
            // Here no fix has arrived at all.
            h = Hilfe.ZeigenOhneFix();
            string meldung = "Koordinaten nicht valide: Die Koordinaten sind nicht valide, bitte probieren Sie es erneut!";
            Assert.Equal(meldung, Klicken("Karte"));
            Assert.Equal(meldung, Klicken("KML-Export"));
            Assert.Equal(meldung, Klicken("Textdatei-Export"));
            // Before the first fix, the sync also refuses, with its own GPS-time message.
            Assert.Equal("GPS-Zeit: GPS-Zeit ist nicht valide, bitte probieren Sie es später nochmal!", Klicken("Sync. auf GPS-Zeit"));
            Assert.Empty(Directory.GetFiles(ordner));
        }
    }
}

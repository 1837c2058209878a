/*
 * Opens the main window on fixes replayed from the GPS_FIXES file and reads the label texts it
 * shows. The first test uses default options, and the others first save a coordinate format or
 * speed unit, which the window loads when it is created. Each test starts and ends with no options
 * file, and Dispose closes the window and its receiver.
 */
using System;
using System.IO;
using GPSPosition;
using Xunit;

namespace Tests
{
    public class HauptfensterTests : IDisposable
    {
        private Hauptfenster h;

        public HauptfensterTests()
        {
            // xUnit builds a new instance for each test, so every test starts from default
            // options.
            File.Delete(Hilfe.Optionsdatei);
        }

        public void Dispose()
        {
            // Schliessen accepts a null h, which is the case when a test fails before it assigns
            // the window.
            Hilfe.Schliessen(h);
            File.Delete(Hilfe.Optionsdatei);
        }

        [Fact]
        public void ZeigtDenFixMitStandardoptionen()
        {
            // The first fix carries only a time and satellite counts. Zeigen waits for the last
            // fix's time, 14.12.2026 10:00:00, so the labels checked come from the Bern fix.
            h = Hilfe.Zeigen(";;;13.12.2026 23:59:59;;;0;4", Hilfe.Bern);
            Assert.Equal("46,9524°", Hilfe.Label(h, "l_breitengrad"));
            Assert.Equal("7,43958°", Hilfe.Label(h, "l_laengengrad"));
            Assert.Equal("540,25m", Hilfe.Label(h, "l_hoehenn"));
            Assert.Equal("5/9 (9)", Hilfe.Label(h, "l_satelitten"));
            // 10 knots × 1.852 = 18.52 km/h, and the satellite label combines 5 in solution with 9
            // in view.
            Assert.Equal("18,52km/h", Hilfe.Label(h, "l_kmh"));
            Assert.Equal("45,5°", Hilfe.Label(h, "l_richtung"));
            Assert.Equal("14.12.2026 10:00:00", Hilfe.Label(h, "l_datum"));
            Assert.Equal("", Hilfe.Label(h, "l_akt_gpsstatus"));
        }

        /// <summary>
        /// In the decimal-second row, 0.9524° × 60 = 57.144', and 0.144 × 60 = 8.64". For the
        /// longitude, 0.43958 × 60 = 26.3748', and 0.3748 × 60 = 22.488".
        /// </summary>
        [Theory]
        [InlineData("Dezimalgrad", "-33.45;-70.66", "33,45° S", "70,66° W")]
        [InlineData("Grad, Dezimalminute", "46.5;-7.25", "46° 30' N", "-7° 15' W")]
        [InlineData("Grad, Minute, Sekunde", "46.95240;7.43958", "46° 57' 9\" N", "7° 26' 22\" E")]
        [InlineData("Grad, Minute, Dezimalsekunde", "-46.95240;-7.43958", "46° 57' 8,64\" S", "7° 26' 22,488\" W")]
        [InlineData("Schweizer Landeskoordinaten", "46.95240;7.43958", "200'146", "600'072")]
        public void ZeigtDieKoordinatenImGewaehltenFormat(string format, string position, string breite, string laenge)
        {
            // The options must be saved before Zeigen creates the window, since the window reads
            // them only at start.
            Hilfe.Optionen(k => k.Format = format);
            h = Hilfe.Zeigen(position + ";540;14.12.2026 10:00:00;10;45;5;9");
            Assert.Equal(breite, Hilfe.Label(h, "l_breitengrad"));
            Assert.Equal(laenge, Hilfe.Label(h, "l_laengengrad"));
        }

        /// <summary>
        /// Each row is 10 knots converted. 10 × 1.15078 ≈ 11.51 mph, 10 × 0.51444 ≈ 5.14 m/s and 10
        /// × 1.68781 ≈ 16.88 ft/s. 5.1444 / 340 ≈ 0.01513 Mach. Knots are shown with no unit.
        /// </summary>
        [Theory]
        [InlineData("Seemeilen pro Stunde (kts)", "10")]
        [InlineData("Meilen pro Stunde (mph)", "11,51mph")]
        [InlineData("Mach (Schallgeschwindigkeit)", "Mach 0,01513")]
        [InlineData("Meter pro Sekunde (ms)", "5,14ms")]
        [InlineData("Fuss pro Sekunde (fpsec)", "16,88fpsec")]
        public void ZeigtDieGeschwindigkeitInDerGewaehltenEinheit(string einheit, string erwartet)
        {
            Hilfe.Optionen(k => k.Geschwindigkeits_format = einheit);
            h = Hilfe.Zeigen(Hilfe.Bern);
            Assert.Equal(erwartet, Hilfe.Label(h, "l_kmh"));
        }
    }
}

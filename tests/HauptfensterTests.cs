using System;
using System.IO;
using GPSPosition;
using Xunit;

namespace Tests
{
    public class HauptfensterTests
    {
        public HauptfensterTests()
        {
            File.Delete(Hilfe.Optionsdatei);
        }

        [Fact]
        public void ZeigtDenFixMitStandardoptionen()
        {
            Hauptfenster h = Hilfe.Zeigen(";;;13.12.2026 23:59:59;;;0;4", Hilfe.Bern);
            Assert.Equal("46,9524°", Hilfe.Label(h, "l_breitengrad"));
            Assert.Equal("7,43958°", Hilfe.Label(h, "l_laengengrad"));
            Assert.Equal("540,25m", Hilfe.Label(h, "l_hoehenn"));
            Assert.Equal("5/9 (9)", Hilfe.Label(h, "l_satelitten"));
            Assert.Equal("18,52km/h", Hilfe.Label(h, "l_kmh"));
            Assert.Equal("45,5°", Hilfe.Label(h, "l_richtung"));
            Assert.Equal("14.12.2026 10:00:00", Hilfe.Label(h, "l_datum"));
            h.Close();
        }
    }
}

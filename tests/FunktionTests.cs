/*
 * Checks GPS_Funktion and GPSKoordinate against fixed inputs with known results: a Swiss grid
 * conversion, degree-and-minute text, placeholder substitution, a serialisation round trip, and
 * distance and bearing. Some results depend on the thread culture, so tests that need a decimal
 * comma set de-DE first.
 */
using System;
using System.Globalization;
using System.Threading;
using GPSPosition;
using Xunit;

namespace Tests
{
    public class FunktionTests
    {
        private GPS_Funktion gpsf = new GPS_Funktion();

        [Fact]
        public void SchweizerLandeskoordinatenEinesBekanntenPunkts()
        {
            // 46° 2' 38.87" N, 8° 43' 49.79" E liegt bei 700'000 / 100'000
            double[] ergebnis = gpsf.Grad_zu_SchweizerLandeskoordinaten(46, 2, 38.87, 8, 43, 49.79);
            // The doubles are compared exactly, so the conversion must land on whole values. The
            // first element is the 100'000 value and the second is the 700'000 value.
            Assert.Equal(new double[] { 100000, 700000 }, ergebnis);
        }

        [Fact]
        public void GradDezimalMinuteTrenntAmDezimalkomma()
        {
            // The expected results show the output depends on the culture. With the invariant
            // culture 7.5 gives an empty string. Under de-DE it gives 7° 30', because 0.5 × 60 =
            // 30 minutes, and a whole 7 gives an empty string.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("", gpsf.Grad_zu_GradDezimalMinute(7.5));
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal("7° 30'", gpsf.Grad_zu_GradDezimalMinute(7.5));
            Assert.Equal("-7° 30'", gpsf.Grad_zu_GradDezimalMinute(-7.5));
            Assert.Equal("", gpsf.Grad_zu_GradDezimalMinute(7));
        }

        [Fact]
        public void TextvariablenWerdenUeberallErsetzt()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // Every occurrence of each placeholder is replaced, not only the first. The numbers
            // are written in de-DE form, so -7.5 becomes -7,5.
            string text = gpsf.texvariablen_ersetzen("<breite>/<laenge>, nochmals <breite> <laenge>", 46.9524, -7.5);
            Assert.Equal("46,9524/-7,5, nochmals 46,9524 -7,5", text);
        }

        [Fact]
        public void GPSKoordinateRundreiseEntfernungUndRichtung()
        {
            // The second argument is the latitude: after the round trip Breitengrad is 46.9524,
            // not the first argument 7.43958.
            GPSKoordinate k = new GPSKoordinate(7.43958, 46.9524, 540.5, 10.25, 45.5, new DateTime(2026, 12, 14, 10, 0, 0));
            GPSKoordinate kopie = new GPSKoordinate();
            kopie.deserialisierung(k.serialisierung());
            Assert.Equal(k.serialisierung(), kopie.serialisierung());
            Assert.Equal(46.9524, kopie.Breitengrad);
            Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 0), kopie.Datum);

            // One degree along a meridian comes to 111.19 km, which matches 6371 km × π / 180,
            // checked to two decimals. The argument order is latitude, longitude, latitude,
            // longitude.
            Assert.Equal(111.19, k.entfernung(46, 7, 47, 7), 2);
            Assert.Equal(0, k.entfernung(40.011, 7, 40.011, 7));
            Assert.Equal(0, k.richtungswinkel(46, 7, 47, 7), 6);
            // Going from longitude 7 to 6 on the equator is due west, and west is expected as -90
            // rather than 270.
            Assert.Equal(-90, k.richtungswinkel(0, 7, 0, 6), 6);
        }
    }
}

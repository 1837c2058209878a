// Stand-in für den GPS-Empfänger des Telefons (Microsoft.WindowsMobile.Samples.Location).
// Spielt die Fixes aus der Datei in der Umgebungsvariablen GPS_FIXES ab, eine Zeile pro Sekunde:
// Breite;Länge;Höhe über Meer (m);UTC-Zeit (dd.MM.yyyy HH:mm:ss);Geschwindigkeit (Knoten);Kurs (Grad);
// Satelliten in Lösung;Satelliten in Sicht. Ein leeres Feld ist ein Wert, den der Empfänger nicht hat.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Microsoft.WindowsMobile.Samples.Location
{
    public delegate void LocationChangedEventHandler(object sender, LocationChangedEventArgs args);
    public delegate void DeviceStateChangedEventHandler(object sender, DeviceStateChangedEventArgs args);

    public enum GpsServiceState
    {
        Off,
        On
    }

    public class GpsDeviceState
    {
        public string FriendlyName = "GPS-Empfänger (Stand-in)";
        public GpsServiceState ServiceState = GpsServiceState.On;
        public GpsServiceState DeviceState = GpsServiceState.On;
    }

    public class DeviceStateChangedEventArgs : EventArgs
    {
        public GpsDeviceState DeviceState;
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public GpsPosition Position;
    }

    public class Satellite
    {
    }

    //Grad, Minuten und Sekunden des Betrags eines Winkels in Dezimalgrad
    public class DegreesMinutesSeconds
    {
        public uint Degrees;
        public uint Minutes;
        public double Seconds;

        public DegreesMinutesSeconds(double grad)
        {
            double betrag = Math.Abs(grad);
            Degrees = (uint)Math.Floor(betrag);
            double minuten = (betrag - Degrees) * 60;
            Minutes = (uint)Math.Floor(minuten);
            Seconds = (minuten - Minutes) * 60;
        }
    }

    public class GpsPosition
    {
        public double Latitude, Longitude, SeaLevelAltitude, Speed, Heading;
        public DateTime Time;
        public int SatelliteCount;
        private int satelliten_loesung;
        public bool LatitudeValid, LongitudeValid, SeaLevelAltitudeValid, TimeValid, SpeedValid, HeadingValid;
        public bool SatellitesInSolutionValid, SatellitesInViewValid, SatelliteCountValid;

        //Eine Zeile der Fixdatei lesen
        public GpsPosition(string zeile)
        {
            string[] f = (zeile + ";;;;;;;").Split(';');
            LatitudeValid = zahl(f[0], ref Latitude);
            LongitudeValid = zahl(f[1], ref Longitude);
            SeaLevelAltitudeValid = zahl(f[2], ref SeaLevelAltitude);
            TimeValid = DateTime.TryParseExact(f[3], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out Time);
            SpeedValid = zahl(f[4], ref Speed);
            HeadingValid = zahl(f[5], ref Heading);
            SatellitesInSolutionValid = int.TryParse(f[6], out satelliten_loesung);
            SatellitesInViewValid = SatelliteCountValid = int.TryParse(f[7], out SatelliteCount);
        }

        private static bool zahl(string feld, ref double wert)
        {
            return double.TryParse(feld, NumberStyles.Float, CultureInfo.InvariantCulture, out wert);
        }

        public DegreesMinutesSeconds LatitudeInDegreesMinutesSeconds
        {
            get { return new DegreesMinutesSeconds(Latitude); }
        }

        public DegreesMinutesSeconds LongitudeInDegreesMinutesSeconds
        {
            get { return new DegreesMinutesSeconds(Longitude); }
        }

        public Satellite[] GetSatellitesInSolution()
        {
            // Only the length of these arrays carries information, because every entry is null.
            // The sample library fills GetSatellitesInSolution and GetSatellitesInView with
            // Satellite objects.
            return new Satellite[satelliten_loesung];
        }

        public Satellite[] GetSatellitesInView()
        {
            return new Satellite[SatelliteCount];
        }
    }

    public class Gps
    {
        private volatile bool geoeffnet;

        public event DeviceStateChangedEventHandler DeviceStateChanged;
        public event LocationChangedEventHandler LocationChanged;

        public bool Opened
        {
            get { return geoeffnet; }
        }

        public void Open()
        {
            geoeffnet = true;
            Thread t = new Thread(abspielen);
            t.IsBackground = true;
            t.Start();
        }

        public void Close()
        {
            geoeffnet = false;
        }

        //Nach einer Sekunde den Gerätestatus melden, dann jede Sekunde einen Fix;
        //nach dem Ende der Datei meldet der Empfänger weiter den letzten
        private void abspielen()
        {
            Thread.Sleep(1000);
            DeviceStateChangedEventHandler geraet = DeviceStateChanged;
            if (geoeffnet && geraet != null)
            {
                DeviceStateChangedEventArgs args = new DeviceStateChangedEventArgs();
                // The name is fixed and both states are always On. The sample library reads the
                // device state from the GPS intermediate driver.
                args.DeviceState = new GpsDeviceState();
                geraet(this, args);
            }
            string datei = Environment.GetEnvironmentVariable("GPS_FIXES");
            if (datei == null || !File.Exists(datei))
            {
                return;
            }
            string[] zeilen = File.ReadAllLines(datei);
            for (int i = 0; geoeffnet && zeilen.Length > 0; i = Math.Min(i + 1, zeilen.Length - 1))
            {
                LocationChangedEventHandler ort = LocationChanged;
                if (ort != null)
                {
                    LocationChangedEventArgs args = new LocationChangedEventArgs();
                    args.Position = new GpsPosition(zeilen[i]);
                    ort(this, args);
                }
                Thread.Sleep(1000);
            }
        }
    }
}

/*
 * Holds one GPS fix: longitude, latitude, height, a timestamp, speed and course. It offers
 * spherical distance and bearing helpers and a semicolon-separated text form. serialisierung
 * writes the six fields in a fixed order. deserialisierung reads them back by counting separators,
 * so both methods must keep the same field order, date pattern and trailing semicolon. The two
 * calculation methods use only their arguments, not the stored fields.
 */
using System;
using System.Globalization;

namespace GPSPosition {
    public class GPSKoordinate {
        private double laengengrad;
        private double breitengrad;
        private double hoehe;
        private DateTime datum;
        private double geschwindigkeit;
        private double kurs;

        /// <summary>
        /// Every field gets a fixed default. Longitude and latitude get 500, which lies outside the
        /// ±180 and ±90 degree ranges. The next two constructors repeat the same defaults for the
        /// fields they are not given, so a changed default has to be changed in all three places.
        /// </summary>
        public GPSKoordinate() {
            this.laengengrad = 500;
            this.breitengrad = 500;
            this.hoehe = 500000;
            this.datum = new DateTime(5, 5, 5);
            this.geschwindigkeit = -500;
            this.kurs = 500;
        }
        /// <summary>
        /// The order here is longitude first, then latitude. entfernung and richtungswinkel take
        /// latitude first for each point, so callers must swap the order when passing an object's
        /// values.
        /// </summary>
        public GPSKoordinate(double laengengrad, double breitengrad) {
            this.laengengrad = laengengrad;
            this.breitengrad = breitengrad;
            this.hoehe = 500000;
            this.datum = new DateTime(5, 5, 5);
            this.geschwindigkeit = -500;
            this.kurs = 500;
        }

        public GPSKoordinate(double laengengrad, double breitengrad, double hoehe) {
            this.laengengrad = laengengrad;
            this.breitengrad = breitengrad;
            this.hoehe = hoehe;
            this.datum = new DateTime(5, 5, 5);
            this.geschwindigkeit = -500;
            this.kurs = 500;
        }

        /// <summary>
        /// This is the only constructor that sets every field from arguments. No default values are
        /// involved.
        /// </summary>
        public GPSKoordinate(double laengengrad, double breitengrad, double hoehe, double geschwindigkeit, double kurs, DateTime datum) {
            this.laengengrad = laengengrad;
            this.breitengrad = breitengrad;
            this.hoehe = hoehe;
            this.datum = datum;
            this.geschwindigkeit = geschwindigkeit;
            this.kurs = kurs;
        }

        /// <summary>
        /// Die Laengegrad-Eigenschaft 
        /// </summary>
        public double Laengengrad {
            get {
                return this.laengengrad;
            }
            set {
                this.laengengrad = value;
            }
        }
        /// <summary>
        /// Die Breitengrad-Eigenschaft
        /// </summary>
        public double Breitengrad {
            get {
                return this.breitengrad;
            }
            set {
                this.breitengrad = value;
            }
        }
        /// <summary>
        /// Die Hoehe-Eigenschaft
        /// </summary>
        public double Hoehe {
            get {
                return this.hoehe;
            }
            set {
                this.hoehe = value;
            }
        }
        /// <summary>
        /// Die Datum-Eigenschaft
        /// </summary>
        public DateTime Datum {
            get {
                return this.datum;
            }
            set {
                this.datum = value;
            }
        }
        /// <summary>
        /// Die Geschwindigkeit-Eigenschaft
        /// </summary>
        public double Geschwindigkeit {
            get {
                return this.geschwindigkeit;
            }
            set {
                this.geschwindigkeit = value;
            }
        }
        /// <summary>
        /// Die Geschwindigkeit_KMH-Eigenschaft
        /// </summary>
        public double Geschwindigkeit_KMH {
            // The factor 1.852 is the number of kilometres in a nautical mile, so the stored speed
            // is treated as knots. For example, 10 gives 18.52. There is no setter, so the value
            // is always derived. The default speed of -500 reads back as -926.
            get {
                return this.geschwindigkeit * 1.852;
            }
        }

        /// <summary>
        /// Die Richtung-Eigenschaft
        /// </summary>
        public double Kurs {
            get {
                return this.kurs;
            }
            set {
                this.kurs = value;
            }
        }

        /// <summary>
        /// Errechnet die Entfernung in Km zwischen zwei Positionen
        /// </summary>
        /// <param name="breitengrad1"></param>
        /// <param name="laengengrad1"></param>
        /// <param name="breitengrad2"></param>
        /// <param name="laengengrad2"></param>
        /// <returns></returns>
        public double entfernung(double breitengrad1, double laengengrad1, double breitengrad2, double laengengrad2) {
            // Spherical law of cosines on a sphere of radius 6371 km; degrees are turned into
            // radians first. Example: two points 1° of latitude apart give about 111.2 km. Rounding
            // can push the sum for equal points just above 1, so it is capped there.
            double ergebnis = Math.Acos(Math.Min(1,
                     Math.Sin(breitengrad1 * Math.PI / 180) *
                     Math.Sin(breitengrad2 * Math.PI / 180) +
                     Math.Cos(breitengrad1 * Math.PI / 180) *
                     Math.Cos(breitengrad2 * Math.PI / 180) *
                     Math.Cos((laengengrad1 - laengengrad2) * Math.PI / 180)
                     )) * 6371;

            // The result is in kilometres. Identical points give 0, because of the cap at 1 and
            // Acos(1) = 0.
            return ergebnis;
        }

        /// <summary>
        /// Errechnet den Richtungswinkel vom der ersten Position zur zweiten Position
        /// </summary>
        /// <param name="breitengrad1"></param>
        /// <param name="laengengrad1"></param>
        /// <param name="breitengrad2"></param>
        /// <param name="laengengrad2"></param>
        /// <returns></returns>
        public double richtungswinkel(double breitengrad1, double laengengrad1, double breitengrad2, double laengengrad2) {
            // This computes the initial great-circle bearing from point 1 to point 2. y is the
            // east-west component and x the north-south component.
            double x;
            double y = Math.Sin((laengengrad2 - laengengrad1) * Math.PI / 180) * Math.Cos(breitengrad2 * Math.PI / 180);
            x = Math.Cos(breitengrad1 * Math.PI / 180) * Math.Sin(breitengrad2 * Math.PI / 180) - Math.Sin(breitengrad1 * Math.PI / 180) * Math.Cos(breitengrad2 * Math.PI / 180) * Math.Cos((laengengrad2 - laengengrad1) * Math.PI / 180);
            // Atan2 returns a value from -180 to 180 degrees, with 0 meaning north and 90 meaning
            // east. For example, from (lat 0, lon 0) to (lat 0, lon 1), y = sin 1° and x = 0,
            // giving 90. Westward targets come out negative, such as -90 rather than 270.
            // Identical points give Atan2(0, 0) = 0.
            double ergebnis = Math.Atan2(y, x) * 180 / Math.PI;
            return ergebnis;
        }

        /// <summary>
        /// Laengen- und Breitengrad in einen string serialisieren.
        /// </summary>
        /// <returns></returns>
        public string serialisierung() {
            // LaengenGrad,BreitenGrad,Höhe,Datum,Geschwindigkeit,Kurs
            string GPSKoordinatenobjekt = laengengrad + ";" + breitengrad + ";" + hoehe + ";" + datum.ToString("dd.MM.yyyy HH:mm:ss") + ";" + geschwindigkeit + ";" + kurs + ";";
            // Doubles are joined with the current culture's number format, so under a culture with
            // a comma decimal separator 8.5 becomes "8,5". deserialisierung turns commas back into
            // dots for that reason. The trailing semicolon is required, because deserialisierung
            // stores a field only when it reaches the semicolon after it. Without it, kurs would
            // not be read.
            return GPSKoordinatenobjekt;
        }

        /// <summary>
        /// Laengen- und Breitengrad aus einem string deserialisieren
        /// </summary>
        /// <param name="GPSKoordinatenobjekt"></param>
        public void deserialisierung(string GPSKoordinatenobjekt) {
            // An empty string leaves the object unchanged. Otherwise the loop scans character by
            // character. Each semicolon ends a field, and the counter chooses which field the text
            // before it fills.
            if (GPSKoordinatenobjekt.Length > 0) {
                int letztes_semikolon = 0;
                var mit_wievielten_information_bin_ich_fertig = 0;
                for (var i = 0; i < GPSKoordinatenobjekt.Length; i = i + 1) {
                    if (string.Compare(GPSKoordinatenobjekt.Substring(i, 1), ";") == 0) {
                        // This check comes before the else-if chain, so the sixth field (kurs)
                        // ends parsing at once. Anything after the sixth semicolon is ignored.
                        if (mit_wievielten_information_bin_ich_fertig == 5) {
                            // Each numeric field has commas replaced with dots and is then parsed
                            // with the invariant culture. This lets text written under either
                            // decimal separator be read back. A malformed field throws, and the
                            // fields parsed before it keep their new values.
                            var kursnochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon).Replace(",", ".");
                            this.kurs = double.Parse(kursnochzuformatieren, CultureInfo.InvariantCulture);
                            return;
                        }
                        if (mit_wievielten_information_bin_ich_fertig == 4) {
                            var geschnochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon).Replace(",", ".");
                            this.geschwindigkeit = double.Parse(geschnochzuformatieren, CultureInfo.InvariantCulture);
                            mit_wievielten_information_bin_ich_fertig = mit_wievielten_information_bin_ich_fertig + 1;
                        } else if (mit_wievielten_information_bin_ich_fertig == 3) {
                            // The date text is not comma-replaced. It must match "dd.MM.yyyy
                            // HH:mm:ss" exactly, the same pattern serialisierung writes. With a
                            // null provider, ParseExact uses the current culture.
                            var datumnochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon);
                            this.datum = DateTime.ParseExact(datumnochzuformatieren, "dd.MM.yyyy HH:mm:ss", null);

                            mit_wievielten_information_bin_ich_fertig = mit_wievielten_information_bin_ich_fertig + 1;
                        } else if (mit_wievielten_information_bin_ich_fertig == 2) {
                            var hoehenochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon).Replace(",", ".");
                            this.hoehe = double.Parse(hoehenochzuformatieren, CultureInfo.InvariantCulture);

                            mit_wievielten_information_bin_ich_fertig = mit_wievielten_information_bin_ich_fertig + 1;
                        } else if (mit_wievielten_information_bin_ich_fertig == 1) {
                            var breitengradnochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon).Replace(",", ".");
                            this.breitengrad = double.Parse(breitengradnochzuformatieren, CultureInfo.InvariantCulture);

                            mit_wievielten_information_bin_ich_fertig = mit_wievielten_information_bin_ich_fertig + 1;
                        } else if (mit_wievielten_information_bin_ich_fertig == 0) {
                            // The first field is longitude. For example, "8,5;47,3;" sets
                            // laengengrad to 8.5 and breitengrad to 47.3. Height, date, speed and
                            // course then keep whatever values they already had.
                            var laengengradnochzuformatieren = GPSKoordinatenobjekt.Substring(letztes_semikolon, i - letztes_semikolon).Replace(",", ".");
                            this.laengengrad = double.Parse(laengengradnochzuformatieren, CultureInfo.InvariantCulture);
                            mit_wievielten_information_bin_ich_fertig = mit_wievielten_information_bin_ich_fertig + 1;
                        }
                        // The next field starts just after this separator. Two adjacent semicolons
                        // therefore produce an empty field, which double.Parse rejects with an
                        // exception.
                        letztes_semikolon = i + 1;
                    }
                }
            }
        }
    }
}

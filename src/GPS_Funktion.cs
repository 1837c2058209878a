/*
 * Helper methods with no shared state: converting degrees, minutes and seconds into Swiss grid
 * metres, formatting decimal degrees as degrees and decimal minutes, setting the device clock
 * through the native SetSystemTime call, and filling the <breite> and <laenge> placeholders of a
 * message text. Any method can be called alone, in any order.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace GPSPosition
{
    //Klasse für die wichtigen Funktionen die das Programm benötigt
    public class GPS_Funktion
    {
        /// <summary>
        /// Passed by reference to SetSystemTime, so these eight 16-bit fields must keep this order
        /// to match the native layout.
        /// </summary>
        public struct SystemTime
        {
            public short wYear;
            public short wMonth;
            public short wDayOfWeek;
            public short wDay;
            public short wHour;
            public short wMinute;
            public short wSecond;
            public short wMilliseconds;
        }
        
        //Funktion zur Umrechnung der Breiten/Längen/Höhen Koordinaten in das Schweizer Landeskoordinatensystem
        public double[] Grad_zu_SchweizerLandeskoordinaten(UInt32 breite_grad, UInt32 breite_minute, double breite_sekunde, UInt32 laenge_grad, UInt32 laenge_minute, double laenge_sekunde)
        {
            //Umrechung der Breiten/Längengrade in nur Sekunden
            double breite_sek = breite_grad * 3600 + breite_minute * 60 + breite_sekunde;
            double laenge_sek = laenge_grad * 3600 + laenge_minute * 60 + laenge_sekunde;

            //Hilfsvariabeln
            double y_hilf = (breite_sek - 169028.66) / 10000.0;
            // Both helper values are offset and divided by 10000. If the seconds equal the
            // offsets, both are 0 and the polynomials reduce to their constants, so rounding gives
            // 200147 north and 600072 east.
            double x_hilf = (laenge_sek - 26782.50) / 10000.0;

            //Nordwert in Metern im Schweizer Landeskoordinatensystem
            int nordwert = (int)(Math.Round(200147.07 + 308807.95 * y_hilf + 3745.25 * Math.Pow(x_hilf, 2.0) + 76.63 * Math.Pow(y_hilf, 2.0) - 194.56 * Math.Pow(x_hilf, 2.0) * y_hilf + 119.79 * Math.Pow(y_hilf, 3.0), 0));

            //Ostwert in Metern im Schweizer Landeskoordinatensystem
            int ostwert = (int)(Math.Round(600072.37 + 211455.93 * x_hilf - 10938.51 * x_hilf * y_hilf - 0.36 * x_hilf * Math.Pow(y_hilf, 2.0) - 44.54 * Math.Pow(x_hilf, 3.0), 0));
            
            // North comes first and east second, as whole metres stored in doubles.
            double[] ekoord = {nordwert, ostwert};
            return ekoord;
        }

        //Funktion zur Umrechnung von grad in grad und dezimale minuten
        public string Grad_zu_GradDezimalMinute(double grad)
        {
            string allg = grad.ToString();
            // The split relies on a comma in the number's text; a value without one, such as a
            // whole number, returns an empty string.
            int index = allg.IndexOf(',');
            if (index>0) 
            {
                double stellenvorkomma = double.Parse(allg.Substring(0, index));
                // The absolute fraction keeps negatives right: -8.25 gives -8 and 0.25, hence "-8°
                // 15'"; 47.5 gives "47° 30'".
                double stellennachkomma = Math.Abs(grad - stellenvorkomma);
                stellennachkomma *= 60;
                if (allg.Length > 0)
                {
                    return stellenvorkomma.ToString() + "° " + stellennachkomma + "'";
                }
            }

            return "";
        }

        //Funktion zum setzen der Systemzeit
        [DllImport("coredll.dll")]
        extern static private bool SetSystemTime
            (ref SystemTime timeArg);

        //Funktion zum setzen der Systemzeit zum GPS Signal
        public void SystemZeit_setzen(DateTime dateTimeArg)
        {
            // Only the two boundary values are ignored. wDayOfWeek stays 0 and the fields are
            // passed without conversion, and SetSystemTime treats them as UTC.
            if (dateTimeArg <= DateTime.MinValue || dateTimeArg >=
                DateTime.MaxValue)
                return;
            GPS_Funktion.SystemTime systemTime = new GPS_Funktion.SystemTime();
            systemTime.wYear = (short)dateTimeArg.Year;
            systemTime.wMonth = (short)dateTimeArg.Month;
            systemTime.wDay = (short)dateTimeArg.Day;
            systemTime.wHour = (short)dateTimeArg.Hour;
            systemTime.wMinute = (short)dateTimeArg.Minute;
            systemTime.wSecond = (short)dateTimeArg.Second;
            systemTime.wMilliseconds = (short)dateTimeArg.Millisecond;
            GPS_Funktion.SetSystemTime(ref systemTime);
        }

        //Funktion zum Ersetzen der Variablen im Text der SMS/MAIL mit den wirklichen Werten
        public string texvariablen_ersetzen(string sms_text, double breitengrad, double laengengrad)
        {
            string smsnachricht = sms_text;

            Regex regexp_breite = new Regex("<breite>");
            // Regex.Replace substitutes every occurrence, and the number is written in the current
            // culture's format.
            smsnachricht = regexp_breite.Replace(smsnachricht, breitengrad.ToString());

            Regex regexp_laenge = new Regex("<laenge>");
            smsnachricht = regexp_laenge.Replace(smsnachricht, laengengrad.ToString());

            return smsnachricht;
        }
    }
}

/*
 * Main window of a Windows Mobile GPS program. It opens a GPS device, receives location and
 * device-state events and passes each one through Invoke to UpdateData, which rewrites the value
 * labels in the coordinate and speed formats chosen in the configuration. The menu handlers use
 * the last stored position to show a map, set the system clock, append a line to a text file,
 * write a KML file, or send an SMS or e-mail. If no fix exists yet, SMS and e-mail can be deferred
 * to a BackgroundWorker that waits for the positionermittelt flag. Hauptfenster_Load must run
 * first because every later path reads konfig, and schliessen unhooks the events, closes the
 * device and exits the application.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.WindowsMobile.Samples.Location;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace GPSPosition
{
    /// <summary>
    /// Form holding all state: the GPS object, the latest device and position snapshots, the loaded
    /// configuration and the pending-send flags shared by the UI thread and the background workers.
    /// </summary>
    public class Hauptfenster : Form
    {
        #region Variablen
        /// <summary>
        /// Created with the form; opened in Hauptfenster_Load, closed and set to null in
        /// schliessen, so no member may use it after schliessen has run.
        /// </summary>
        public Gps gps = new Gps();
        /// <summary>
        /// Delegate wrapping UpdateData. The GPS callbacks pass it to Invoke, so it must be
        /// assigned before the callbacks are hooked up.
        /// </summary>
        EventHandler updateDataHandler;
        /// <summary>
        /// Latest device state and position written by the GPS callbacks. Both stay null until the
        /// first matching event, so every reader checks for null before use.
        /// </summary>
        public GpsDeviceState device;
        public GpsPosition position;
        public Konfiguration konfig;
        /// <summary>
        /// Becomes true the first time a position arrives with a valid latitude or longitude. Only
        /// schliessen resets it, so once set it stays true even if later fixes are invalid. The
        /// background send workers wait on this flag.
        /// </summary>
        public bool positionermittelt;
        /// <summary>
        /// Set when the user asks to send an SMS or e-mail, and cleared by sms_senden or
        /// mail_senden once their main path finishes. mi_beenden reads them to warn about messages
        /// that have not been sent.
        /// </summary>
        bool sms_versandt_ausstehend;
        bool mail_versandt_ausstehend;
        /// <summary>
        /// Created only when a send is deferred until a fix arrives; otherwise null, which
        /// mi_beenden checks before cancelling.
        /// </summary>
        System.ComponentModel.BackgroundWorker bw_sms;
        System.ComponentModel.BackgroundWorker bw_mail;
        #endregion

        #region Steuerelemente
        private System.ComponentModel.IContainer components = null;
        private MainMenu mainMenu1;
        private MenuItem mi_beenden;
        private Label l_kurs;
        private Label l_gpsgeraet;
        private Label l_geraetestatus;
        private Label l_servicestatus;
        private Label l_gps;
        private Label l_geschwindigkeit;
        private Label l_satelliten;
        private Label l_hoehe;
        private Label l_breite;
        private Label l_laenge;
        private Label l_gmt;
        private Label l_service;
        private Label l_status;
        private Label l_datum;
        private Label l_laengengrad;
        private Label l_breitengrad;
        private Label l_hoehenn;
        private Label l_satelitten;
        private Label l_kmh;
        private Label l_richtung;
        private MenuItem mi_menu;
        private MenuItem mi_karte;
        private MenuItem mi_optionen;
        private MenuItem mi_kmlerzeugen;
        private MenuItem mi_info;
        private SaveFileDialog sfd_kml;
        private MenuItem mi_textdatei;
        private MenuItem mi_systemzeitaufgps;
        private Label l_akt_gpsstatus;
        private MenuItem mi_sms;
        private MenuItem mi_mail;
        #endregion

        #region Programmlogik
        public Hauptfenster()
        {
            // Builds the menu and labels and wires the Load event; the GPS setup runs later, in
            // Hauptfenster_Load.
            InitializeComponent();
        }

        /// <summary>
        /// Startup sequence: load the configuration, clear the labels, open the GPS device, then
        /// subscribe to its events. konfig must exist before any event reaches UpdateData, because
        /// UpdateData reads konfig.Format.
        /// </summary>
        private void Hauptfenster_Load(object sender, EventArgs e)
        {
            // Konfiguration laden
            konfig = new Konfiguration();
            konfig.Laden();
            // Felder leeren
            felder_leeren();
            // This hint stays visible until UpdateData sees the first valid latitude or longitude
            // and clears it.
            l_akt_gpsstatus.Text = "Aktuelle GPS-Position wird ermittelt!";
            // gps starten
            if (!gps.Opened)
            {
                // The device is opened only if it is not already open.
                gps.Open();
            }

            #region Gps Events
            // Initialize the delegate UpdateData
            updateDataHandler += new EventHandler(UpdateData);

            // Hook up the Gps Events
            gps.DeviceStateChanged += new DeviceStateChangedEventHandler(gps_DeviceStateChanged);
            // Subscription happens after updateDataHandler is assigned, so an incoming event never
            // calls Invoke with a null delegate.
            gps.LocationChanged += new LocationChangedEventHandler(gps_LocationChanged);
            #endregion
        }

        /// <summary>
        /// Runs when the GPS object reports a new location. It stores the snapshot in position and
        /// redraws the labels on the form's thread.
        /// </summary>
        protected void gps_LocationChanged(object sender, LocationChangedEventArgs args)
        {
            try
            {
                // Save the position
                position = args.Position;
                // Invoke runs UpdateData on the thread that owns the form's controls and blocks
                // until it returns. Any exception, for example once the form is gone, is
                // swallowed, so the position is still stored but nothing is shown.
                Invoke(updateDataHandler);
            }
            catch
            { }
        }

        /// <summary>
        /// Works like gps_LocationChanged but stores the device state, so the name and status
        /// labels refresh.
        /// </summary>
        private void gps_DeviceStateChanged(object sender, DeviceStateChangedEventArgs args)
        {
            try
            {
                device = args.DeviceState;
                Invoke(updateDataHandler);
            }
            catch
            { }
        }

        /// <summary>
        /// Rebuilds every value label from the current device and position snapshots. A label is
        /// written only when the matching Valid flag is set, so stale text stays until new valid
        /// data arrives. The whole body is wrapped in a catch-all: one failing conversion stops the
        /// remaining labels for this event without an error message.
        /// </summary>
        private void UpdateData(object sender, EventArgs args)
        {
            try
            {
                // Nothing is drawn once the device is closed, even if a queued event still
                // arrives.
                if (gps.Opened)
                {
                    if (device != null)
                    {
                        l_gps.Text = device.FriendlyName;
                        l_service.Text = device.ServiceState.ToString();
                        l_status.Text = device.DeviceState.ToString();
                    }

                    if (position != null)
                    {
                        // The GPS time is shown unchanged; the caption label marks it as GMT.
                        if (position.TimeValid)
                        {
                            l_datum.Text = position.Time.ToString("dd.MM.yyyy HH:mm:ss");
                        }
                        if (position.SeaLevelAltitudeValid)
                        {
                            // Rounded to two decimal places using the current culture's decimal
                            // separator, for example 408.237 becomes "408.24m" with a dot, or
                            // "408,24m" with a comma under a German culture.
                            l_hoehenn.Text = Math.Round(position.SeaLevelAltitude,2).ToString() + "m";
                        }

                        // Latches the fix flag. Latitude or longitude alone is enough, matching
                        // the test in mi_sms_Click and mi_mail_Click.
                        if (!positionermittelt)
                        {
                            if (position.LatitudeValid)
                            {
                                positionermittelt = true;
                            }
                            if (position.LongitudeValid)
                            {
                                positionermittelt = true;
                            }
                            if (positionermittelt)
                            {
                                l_akt_gpsstatus.Text = "";
                            }
                        }

                        // Branches on the exact configured format string. A value that matches no
                        // branch leaves both coordinate labels as they were.
                        if (konfig.Format == "Dezimal")
                        {
                            if (position.LatitudeValid)
                            {
                                l_breitengrad.Text = position.Latitude.ToString() + "°";
                            }
                            if (position.LongitudeValid)
                            {
                                l_laengengrad.Text = position.Longitude.ToString() + "°";
                            }
                        }
                        else if (konfig.Format == "Dezimalgrad")
                        {
                            if (position.LatitudeValid)
                            {
                                // The sign is replaced by a hemisphere letter: -33.5 is shown as
                                // "33.5° S". A value of exactly zero gets no letter.
                                l_breitengrad.Text = Math.Abs(position.Latitude).ToString() + "°";
                                if(position.Latitude>0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " N";
                                }
                                else if(position.Latitude<0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " S";
                                }
                            }
                            if (position.LongitudeValid)
                            {
                                l_laengengrad.Text = Math.Abs(position.Longitude).ToString() + "°";
                                if (position.Longitude > 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " E";
                                }
                                else if (position.Longitude < 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " W";
                                }
                            }
                        }
                        else if (konfig.Format == "Grad, Dezimalminute")
                        {
                            if (position.LatitudeValid)
                            {
                                // GPS_Funktion formats the degree value. The hemisphere letter is
                                // added here from the sign of the raw value.
                                GPS_Funktion gpsf = new GPS_Funktion();
                                l_breitengrad.Text = gpsf.Grad_zu_GradDezimalMinute(position.Latitude);
                                if (position.Latitude > 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " N";
                                }
                                else if (position.Latitude < 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " S";
                                }
                            }
                            if (position.LongitudeValid)
                            {
                                GPS_Funktion gpsf = new GPS_Funktion();
                                l_laengengrad.Text = gpsf.Grad_zu_GradDezimalMinute(position.Longitude);
                                if (position.Longitude > 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " E";
                                }
                                else if (position.Longitude < 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " W";
                                }
                            }
                        }
                        else if (konfig.Format == "Grad, Minute, Sekunde")
                        {
                            if (position.LatitudeValid)
                            {
                                // Whole seconds: seconds of 34.62 are rounded to 35, giving for
                                // example 47° 22' 35" N.
                                l_breitengrad.Text = position.LatitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LatitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LatitudeInDegreesMinutesSeconds.Seconds,0) + "\"";
                                if (position.Latitude > 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " N";
                                }
                                else if (position.Latitude < 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " S";
                                }
                            }
                            if (position.LongitudeValid)
                            {
                                l_laengengrad.Text = position.LongitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LongitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LongitudeInDegreesMinutesSeconds.Seconds,0) + "\"";
                                if (position.Longitude > 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " E";
                                }
                                else if (position.Longitude < 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " W";
                                }
                            }
                        }
                        else if (konfig.Format == "Grad, Minute, Dezimalsekunde")
                        {
                            if (position.LatitudeValid)
                            {
                                // Same layout as the whole-second branch, but seconds keep up to
                                // five decimal places, for example 34.61873.
                                l_breitengrad.Text = position.LatitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LatitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LatitudeInDegreesMinutesSeconds.Seconds, 5) + "\"";
                                if (position.Latitude > 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " N";
                                }
                                else if (position.Latitude < 0)
                                {
                                    l_breitengrad.Text = l_breitengrad.Text + " S";
                                }
                            }
                            if (position.LongitudeValid)
                            {
                                l_laengengrad.Text = position.LongitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LongitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LongitudeInDegreesMinutesSeconds.Seconds, 5) + "\"";
                                if (position.Longitude > 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " E";
                                }
                                else if (position.Longitude < 0)
                                {
                                    l_laengengrad.Text = l_laengengrad.Text + " W";
                                }
                            }
                        }
                        else if (konfig.Format == "Schweizer Landeskoordinaten")
                        {
                            // Needs both coordinates because the conversion takes latitude and
                            // longitude together.
                            if ((position.LatitudeValid) && (position.LongitudeValid))
                            {
                                DegreesMinutesSeconds longitude = position.LongitudeInDegreesMinutesSeconds;
                                DegreesMinutesSeconds latitude = position.LatitudeInDegreesMinutesSeconds;
                                GPS_Funktion gpsf = new GPS_Funktion();
                                // Index 0 of the result goes into the latitude label and index 1
                                // into the longitude label.
                                double[] ergebnis = gpsf.Grad_zu_SchweizerLandeskoordinaten(latitude.Degrees, latitude.Minutes, latitude.Seconds, longitude.Degrees, longitude.Minutes, longitude.Seconds);
                                // Shows the first six characters of the number's text with an
                                // apostrophe after the third: 683250.4 becomes "683'250". A text
                                // shorter than six characters throws, and the catch-all in
                                // UpdateData swallows it.
                                l_breitengrad.Text = ergebnis[0].ToString().Substring(0, 3) + "'" + ergebnis[0].ToString().Substring(3, 3);
                                l_laengengrad.Text = ergebnis[1].ToString().Substring(0, 3) + "'" + ergebnis[1].ToString().Substring(3, 3);
                            }
                        }


                        // Speed is shown unchanged in the knots branch; every other branch
                        // multiplies it by a fixed factor and rounds the result. An unknown format
                        // string leaves the label unchanged.
                        if (position.SpeedValid)
                        {
                            if (konfig.Geschwindigkeits_format == "Kilometer pro Stunde (km/h)")
                            {
                                // Example: Speed 10 times 1.851984 gives 18.51984, shown as
                                // "18.52km/h".
                                l_kmh.Text = (Math.Round(position.Speed * (1.851984), 2).ToString() + "km/h");
                            }
                            else if (konfig.Geschwindigkeits_format == "Seemeilen pro Stunde (kts)")
                            {
                                // The raw value, rounded to two decimal places, with no unit
                                // appended.
                                l_kmh.Text = Math.Round(position.Speed, 2).ToString();
                            }
                            else if (konfig.Geschwindigkeits_format == "Meilen pro Stunde (mph)")
                            {
                                // Example: Speed 10 gives 11.507695, shown as "11.51mph".
                                l_kmh.Text = (Math.Round(position.Speed * (1.1507695060845), 2).ToString() + "mph");
                            }
                            else if (konfig.Geschwindigkeits_format == "Mach (Schallgeschwindigkeit)")
                            {
                                // Rounded to five decimal places because the values are small:
                                // Speed 10 gives 0.01513.
                                l_kmh.Text = ("Mach " + Math.Round(position.Speed * (0.0015130588235294), 5).ToString());
                            }
                            else if (konfig.Geschwindigkeits_format == "Meter pro Sekunde (ms)")
                            {
                                // Example: Speed 10 gives 5.1444, shown as "5.14ms".
                                l_kmh.Text = (Math.Round(position.Speed * (0.51444), 2).ToString() + "ms");
                            }
                            else if (konfig.Geschwindigkeits_format == "Fuss pro Sekunde (fpsec)")
                            {
                                // Example: Speed 10 gives 16.877953, shown as "16.88fpsec".
                                l_kmh.Text = (Math.Round(position.Speed * (1.6877953296), 2).ToString() + "fpsec");
                            }

                        }
                        if (position.HeadingValid)
                        {
                            // The heading is shown raw, in degrees, without rounding.
                            l_richtung.Text = position.Heading.ToString() + "°";
                        }
                        // All three satellite values must be valid, because the label combines
                        // them.
                        if ((position.SatellitesInSolutionValid) && (position.SatellitesInViewValid) && (position.SatelliteCountValid))
                        {
                            // Format is used/visible (count): 6 satellites in the solution, 9 in
                            // view and a count of 9 give "6/9 (9)".
                            l_satelitten.Text = position.GetSatellitesInSolution().Length + "/" + position.GetSatellitesInView().Length + " (" + position.SatelliteCount + ")";
                        }
                        
                    }

                }
            }
            catch
            {}
        }
        #endregion

        #region Menüeinträge
        /// <summary>
        /// Opens the options dialog modally. konfig is replaced only when the dialog returns OK, so
        /// Cancel keeps the current settings.
        /// </summary>
        private void mi_optionen_Click(object sender, EventArgs e)
        {
            Optionen o = new Optionen();
            DialogResult result = o.ShowDialog();
            if (result == DialogResult.OK)
            {
                konfig = o.konfig;
            }
            o = null;
        }

        private void mi_karte_Click(object sender, EventArgs e)
        {
            // Internet access must be allowed in the options before the map dialog opens.
            if (konfig.Internet_erlauben)
            {
                // Both coordinates must be valid; the map receives the raw decimal latitude and
                // longitude.
                if (position != null && position.LatitudeValid && position.LongitudeValid)
                {
                    Karte k = new Karte(position.Latitude, position.Longitude);
                    k.ShowDialog();
                    k = null;
                }
                else
                {
                    StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die Koordinaten sind nicht valide, bitte probieren Sie es erneut!", "Koordinaten nicht valide");
                }
            }
            else
            {
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Internetzugriff nicht erlaubt, bitte erlauben Sie dies in den Optionen!", "Internetzugriff");
            }
            
        }

        /// <summary>
        /// Writes the current position as a single KML placemark. It refuses to run unless
        /// altitude, latitude and longitude are all valid, because all three go into the
        /// coordinates element.
        /// </summary>
        private void mi_kmlerzeugen_Click(object sender, EventArgs e)
        {
            if (position != null && position.SeaLevelAltitudeValid && position.LatitudeValid && position.LongitudeValid)
            {
                 // Falls bereits vorhanden den Dateinamen ändern!
                string speicherort = konfig.KML_Speicherort;
                // Never overwrites an existing file: it tries numbered names until one does not
                // exist.
                if (File.Exists(speicherort))
                {
                    bool datei_vorhanden = true;
                    int n = 2;
                    while (datei_vorhanden)
                    {
                        // The last four characters are assumed to be the extension. For "\pos.kml"
                        // the candidates are "\pos2.kml", "\pos3.kml" and so on, up to the first
                        // free name.
                        string speicherortn = speicherort.Substring(0, speicherort.Length - 4);
                        speicherortn = speicherortn + n + ".kml";
                        // The loop ends at the first free name, and only that name is kept in
                        // speicherort.
                        datei_vorhanden = File.Exists(speicherortn);
                        if (!datei_vorhanden)
                        {
                            speicherort = speicherortn;
                        }
                        n++;
                    }
                }
                // KML-Datei erstellen
                string text = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
                // Built as one string without line breaks and written in a single WriteLine.
                text += "<kml xmlns=\"http://www.opengis.net/kml/2.2\">";
                text += "<Placemark>";
                text += "<name>Position</name>";
                text += "<Point>";
                // KML expects longitude, latitude, altitude, with dots as decimal separators.
                // Replace turns a culture comma into a dot, so 8,5 becomes "8.5".
                text += "<coordinates>" + position.Longitude.ToString().Replace(",",".") + ", " + position.Latitude.ToString().Replace(",", ".") + ", " + position.SeaLevelAltitude.ToString().Replace(",", ".") + "</coordinates>";
                text += "</Point>";
                text += "</Placemark>";
                text += "</kml>";
                // OpenOrCreate does not truncate, but the renaming loop above ensures the target
                // is a new file.
                FileStream afs = new FileStream(speicherort, FileMode.OpenOrCreate);
                StreamWriter asw = new StreamWriter(afs);
                asw.WriteLine(text);
                asw.Close();
                afs.Close();
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("KML-Datei wurde erfolgreich erstellt", "KML erstellt");
            }
            else
            {
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die Koordinaten sind nicht valide, bitte probieren Sie es erneut!", "Koordinaten nicht valide");
            }
        }

        /// <summary>
        /// Appends one semicolon-separated line (time; latitude; longitude; altitude) to the
        /// configured text file, using the same coordinate formats as the screen. Time, altitude
        /// and both coordinates must be valid.
        /// </summary>
        private void mi_textdatei_Click(object sender, EventArgs e)
        {
            if (position != null && position.TimeValid && position.SeaLevelAltitudeValid && position.LatitudeValid && position.LongitudeValid)
            {
                string speicherort = konfig.TXT_Speicherort;
                StreamWriter afs;
                // An existing file is appended to. A new file is created in Unicode and gets the
                // header line first, so the header appears only once.
                if (File.Exists(speicherort))
                {
                    afs = new StreamWriter(speicherort, true, System.Text.Encoding.Unicode);
                }
                else
                {
                    afs = new StreamWriter(speicherort, false, System.Text.Encoding.Unicode);
                    afs.WriteLine("Datum/Uhrzeit (GMT); Breitengrad; Laengengrad; Hoehe");
                }
                string text;
                // The GPS time, unconverted, matching the GMT column in the header.
                text = position.Time.ToString("dd.MM.yyyy HH:mm:ss") + "; ";
                if (konfig.Format == "Dezimal")
                {
                    // Unlike the screen, numbers here use the current culture's decimal separator,
                    // so a comma culture mixes commas with the semicolon separators.
                    text = text + position.Latitude.ToString() + "°; " + position.Longitude.ToString() + "°; ";
                }
                else if (konfig.Format == "Dezimalgrad")
                {
                    // Writes the absolute value followed by a hemisphere letter. For a value of
                    // exactly zero only "; " follows, so the column count stays the same.
                    text = text + Math.Abs(position.Latitude).ToString() + "°";
                    if (position.Latitude > 0)
                    {
                        text = text + " N; ";
                    }
                    else if (position.Latitude < 0)
                    {
                        text = text + " S; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                    text = text + Math.Abs(position.Longitude).ToString() + "°";
                    if (position.Longitude > 0)
                    {
                        text = text + " E; ";
                    }
                    else if (position.Longitude < 0)
                    {
                        text = text + " W; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                }
                else if (konfig.Format == "Grad, Dezimalminute")
                {
                    // One GPS_Funktion instance formats both coordinates.
                    GPS_Funktion gpsf = new GPS_Funktion();
                    text = text + gpsf.Grad_zu_GradDezimalMinute(position.Latitude);
                    if (position.Latitude > 0)
                    {
                        text = text + " N; ";
                    }
                    else if (position.Latitude < 0)
                    {
                        text = text + " S; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                    text = text + gpsf.Grad_zu_GradDezimalMinute(position.Longitude);
                    if (position.Longitude > 0)
                    {
                        text = text + " E; ";
                    }
                    else if (position.Longitude < 0)
                    {
                        text = text + " W; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                }
                else if (konfig.Format == "Grad, Minute, Sekunde")
                {
                    // Whole-second layout, the same as on screen, with the hemisphere letter and
                    // the field separator appended after it.
                    text = text + position.LatitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LatitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LatitudeInDegreesMinutesSeconds.Seconds, 0) + "\"";
                    if (position.Latitude > 0)
                    {
                        text = text + " N; ";
                    }
                    else if (position.Latitude < 0)
                    {
                        text = text + " S; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                    text = text + position.LongitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LongitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LongitudeInDegreesMinutesSeconds.Seconds, 0) + "\"";
                    if (position.Longitude > 0)
                    {
                        text = text + " E; ";
                    }
                    else if (position.Longitude < 0)
                    {
                        text = text + " W; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                }
                else if (konfig.Format == "Grad, Minute, Dezimalsekunde")
                {
                    text = text + position.LatitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LatitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LatitudeInDegreesMinutesSeconds.Seconds, 5) + "\"";
                    if (position.Latitude > 0)
                    {
                        text = text + " N; ";
                    }
                    else if (position.Latitude < 0)
                    {
                        text = text + " S; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                    text = text + position.LongitudeInDegreesMinutesSeconds.Degrees.ToString() + "° " + position.LongitudeInDegreesMinutesSeconds.Minutes.ToString() + "' " + Math.Round(position.LongitudeInDegreesMinutesSeconds.Seconds, 5) + "\"";
                    if (position.Longitude > 0)
                    {
                        text = text + " E; ";
                    }
                    else if (position.Longitude < 0)
                    {
                        text = text + " W; ";
                    }
                    else
                    {
                        text = text + "; ";
                    }
                }
                else if (konfig.Format == "Schweizer Landeskoordinaten")
                {
                    // This branch passes the degree, minute and second parts separately, as
                    // UpdateData does.
                    DegreesMinutesSeconds longitude = position.LongitudeInDegreesMinutesSeconds;
                    DegreesMinutesSeconds latitude = position.LatitudeInDegreesMinutesSeconds;
                    GPS_Funktion gpsf = new GPS_Funktion();
                    double[] ergebnis = gpsf.Grad_zu_SchweizerLandeskoordinaten(latitude.Degrees, latitude.Minutes, latitude.Seconds, longitude.Degrees, longitude.Minutes, longitude.Seconds);
                    // Each value needs at least six characters of text. A shorter one throws here,
                    // and this method has no catch.
                    text = text + ergebnis[0].ToString().Substring(0, 3) + "'" + ergebnis[0].ToString().Substring(3, 3) + "; ";
                    text = text + ergebnis[1].ToString().Substring(0, 3) + "'" + ergebnis[1].ToString().Substring(3, 3) + "; ";
                }
                // Altitude is written unrounded, in the current culture's number format.
                text = text + position.SeaLevelAltitude;
                afs.WriteLine(text);
                afs.Close();
            }
            else
            {
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die Koordinaten sind nicht valide, bitte probieren Sie es erneut!", "Koordinaten nicht valide");
            }
        }

        /// <summary>
        /// Sets the device clock from the GPS time, then shows that time converted to local time in
        /// a confirmation box.
        /// </summary>
        private void mi_systemzeitaufgps_Click(object sender, EventArgs e)
        {
            if(position != null && position.TimeValid)
            {
                GPS_Funktion gpsf = new GPS_Funktion();
                // The offset is read for the current local moment, so it includes daylight saving
                // time if it applies right now.
                TimeSpan zeitzone = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                DateTime zeit = position.Time;
                // The clock is set with the GPS time itself; the offset is added only afterwards,
                // for the displayed text.
                gpsf.SystemZeit_setzen(zeit);
                gpsf = null;
                // Example: GPS time 12:00:00 with an offset of +01:00 is shown as 13:00:00.
                zeit = zeit.Add(zeitzone);
                // Zero-padded by hand, for example 05.03.2010.
                string datum = zeit.Day.ToString("00") + "." + zeit.Month.ToString("00") + "." + zeit.Year.ToString("0000");
                string time = (zeit.Hour.ToString("00") + ":" + zeit.Minute.ToString("00") + ":" + zeit.Second.ToString("00"));
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Systemzeit wurde erfolgreich aktualisiert!\n"+datum+" "+time,"Aktualisierung erfolgreich");
            }
            else
            {
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("GPS-Zeit ist nicht valide, bitte probieren Sie es später nochmal!", "GPS-Zeit");
            }
        }

        /// <summary>
        /// Sends the configured SMS right away if any coordinate is valid. Otherwise it asks
        /// whether to wait for a fix and, on Yes, starts bw_sms to send once positionermittelt
        /// becomes true.
        /// </summary>
        private void mi_sms_Click(object sender, EventArgs e)
        {
            // Set before the position check, so the exit handler counts the message as pending
            // from this point.
            sms_versandt_ausstehend = true;
            if (position != null && (position.LatitudeValid || position.LongitudeValid))
            {
                sms_senden();
            }
            else
            {
                if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die aktuelle GPS-Position ist noch nicht ermittelt!\nSoll die SMS versandt werden wenn die Position ermittelt ist?", "GPS-Position", StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bw_sms = new System.ComponentModel.BackgroundWorker();
                    bw_sms.WorkerReportsProgress = false;
                    // Must be true for CancelAsync in mi_beenden_Click to work, because
                    // BackgroundWorker rejects cancellation otherwise.
                    bw_sms.WorkerSupportsCancellation = true;
                    bw_sms.DoWork += new System.ComponentModel.DoWorkEventHandler(this.sms_versenden);
                    // DoWork runs sms_versenden on a thread-pool thread, not on the form's thread.
                    bw_sms.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Worker body that waits for the first fix and then sends, unless the exit handler has
        /// cancelled the worker.
        /// </summary>
        public void sms_versenden(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Repeats the empty loop until UpdateData sets positionermittelt or CancelAsync sets
            // CancellationPending.
            do
            { }
            while (!positionermittelt && !(bw_sms.CancellationPending));
            // After a cancel, no message is sent and the worker simply returns.
            if (!(bw_sms.CancellationPending))
            {
                sms_senden();
            }
        }

        /// <summary>
        /// Builds the SMS from the configured text with the coordinates inserted. Depending on the
        /// preview setting it opens the compose form or sends directly. It is called from the menu
        /// handler or from the background worker.
        /// </summary>
        private void sms_senden()
        {
            try
            {
                GPS_Funktion gpsf = new GPS_Funktion();
                // texvariablen_ersetzen receives the raw decimal latitude and longitude, whatever
                // display format is configured.
                string text = gpsf.texvariablen_ersetzen(konfig.SMS_Text, position.Latitude, position.Longitude);
                Microsoft.WindowsMobile.PocketOutlook.SmsMessage message = new Microsoft.WindowsMobile.PocketOutlook.SmsMessage(konfig.SMS_Nr, text);
                // With the preview option on, the message is only handed to the compose form and
                // the user sends it there; the pending flag is cleared anyway.
                if (konfig.SMS_Vorschau)
                {
                    Microsoft.WindowsMobile.PocketOutlook.MessagingApplication.DisplayComposeForm(message);
                }
                else
                {
                    message.Send();
                    StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die SMS wurde erfolgreich versandt!", "SMS versendet");
                }
                // Reached only if nothing above threw, so after an error the SMS still counts as
                // pending when the application is closed.
                sms_versandt_ausstehend = false;
                gpsf = null;
                message = null;
            }
            catch
            {
                // Any failure, including a null position or invalid settings, ends up in this one
                // error message.
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Fehler beim erstellen/versenden der SMS, bitte überprüfen Sie die SMS-Einstellungen (unter Optionen) und probieren es anschließend erneut!", "Fehler beim versandt");
            }
        }

        /// <summary>
        /// Same flow as mi_sms_Click but for e-mail: sends now if a coordinate is valid, otherwise
        /// offers a deferred send through bw_mail.
        /// </summary>
        private void mi_mail_Click(object sender, EventArgs e)
        {
            // Set before the check, so mi_beenden_Click asks before closing.
            mail_versandt_ausstehend = true;
            if (position != null && (position.LatitudeValid || position.LongitudeValid))
            {
                mail_senden();
            }
            else
            {
                if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die aktuelle GPS-Position ist noch nicht ermittelt!\nSoll die E-Mail versandt werden wenn die Position ermittelt ist?", "GPS-Position", StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bw_mail = new System.ComponentModel.BackgroundWorker();
                    bw_mail.WorkerReportsProgress = false;
                    bw_mail.WorkerSupportsCancellation = true;
                    bw_mail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mail_versenden);
                    bw_mail.RunWorkerAsync();
                }
            }
        }


        /// <summary>
        /// Waits in the same way as sms_versenden, but checks bw_mail for cancellation.
        /// </summary>
        public void mail_versenden(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            do
            { }
            while (!positionermittelt && !(bw_mail.CancellationPending));
            if (!(bw_mail.CancellationPending))
            {
                mail_senden();
            }
        }

        /// <summary>
        /// Sends the e-mail through the device account whose name equals konfig.MailAccount. It
        /// first checks that at least one account exists and reports a missing match separately
        /// from other errors.
        /// </summary>
        private void mail_senden()
        {
            try
            {
                Microsoft.WindowsMobile.PocketOutlook.OutlookSession account = new Microsoft.WindowsMobile.PocketOutlook.OutlookSession();
                // With no accounts configured, only a hint is shown and nothing is sent.
                if (account.EmailAccounts.Count > 0)
                {
                    GPS_Funktion gpsf = new GPS_Funktion();
                    Microsoft.WindowsMobile.PocketOutlook.EmailMessage message = new Microsoft.WindowsMobile.PocketOutlook.EmailMessage();
                    message.To.Add(new Microsoft.WindowsMobile.PocketOutlook.Recipient(konfig.MailEmpfaenger));
                    message.BodyText = gpsf.texvariablen_ersetzen(konfig.MailText, position.Latitude, position.Longitude);
                    message.Subject = konfig.MailBetreff;
                    bool gefunden = false;
                    // The whole list is scanned, so if several accounts share the configured name
                    // the message is sent through each of them.
                    for (int i = 0; i < account.EmailAccounts.Count; i++)
                    {
                        // Exact, case-sensitive name comparison with the configured account.
                        if (account.EmailAccounts[i].Name == konfig.MailAccount)
                        {
                            account.EmailAccounts[i].Send(message);
                            // Synchronize is called right after Send so the queued message is
                            // actually sent for that account.
                            Microsoft.WindowsMobile.PocketOutlook.MessagingApplication.Synchronize(account.EmailAccounts[i]);
                            StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Die E-Mail wurde erfolgreich versandt!", "");
                            gefunden = true;
                        }
                    }
                    // No account matched the configured name.
                    if (!(gefunden))
                    {
                        StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Fehler beim versenden der E-Mail, bitte überprüfen Sie die E-Maileinstellungen (unter Optionen) und probieren es anschließend erneut!", "Fehler beim versandt");
                    }
                    message = null;
                    gpsf = null;
                }
                else
                {
                    StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Es ist zur Zeit kein E-Mail Konto eingerichtet, bitte richten Sie zunächste ein Konto ein.", "Konto einrichten");
                }
                // Cleared on every path through the try block, including the no-account and
                // no-match paths; only an exception leaves the mail pending.
                mail_versandt_ausstehend = false;
                account = null;
            }
            catch
            {
                StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Fehler beim erstellen/versenden der E-Mail, bitte überprüfen Sie die E-Maileinstellungen (unter Optionen) und probieren es anschließend erneut!", "Fehler beim versandt");
            }
        }


        private void mi_info_Click(object sender, EventArgs e)
        {
            // The version comes from the running assembly's metadata, so it follows the build
            // settings.
            String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("GPS-Position\nVersion:" + version + "\n\nCopyright © 2010 T.Keller", "Info");
 
        }

        /// <summary>
        /// Exit menu item. When a send is pending, the user must confirm; on Yes each running
        /// worker is cancelled before schliessen. On No the application stays open.
        /// </summary>
        private void mi_beenden_Click(object sender, EventArgs e)
        {
            if (sms_versandt_ausstehend || mail_versandt_ausstehend)
            {
                if (StedySoft.SenseSDK.DrawingCE.SenseAPIs.SenseMessageBox.Show("Mindestens eine Nachricht wurde noch nicht versandt, wollen Sie den versandt abbrechen und die Anwendung schließen?", "Versandt ausstehend", StedySoft.SenseSDK.SenseMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // A worker exists only if the user chose a deferred send; a direct send leaves
                    // bw_sms null.
                    if (sms_versandt_ausstehend && bw_sms != null)
                    {
                        bw_sms.CancelAsync();
                    }
                    if (mail_versandt_ausstehend && bw_mail != null)
                    {
                        bw_mail.CancelAsync();
                    }
                    // CancelAsync only sets a flag. The worker loop stops at its next check, while
                    // schliessen carries on without waiting.
                    schliessen();
                }
            }
            else
            {
                schliessen();
            }
		}

        /// <summary>
        /// Tears down in a fixed order: unhook the GPS events, close the device, drop references,
        /// clear the labels. Application.Exit runs even if any of these steps throws, because it is
        /// outside the try.
        /// </summary>
        private void schliessen()
        {
            try
            {
                // Eventhandler loeschen
                updateDataHandler -= new EventHandler(UpdateData);
                // Removing a new delegate instance works because delegates with the same target
                // and method compare equal. The events are removed before Close so no callback
                // arrives during teardown.
                gps.DeviceStateChanged -= new DeviceStateChangedEventHandler(gps_DeviceStateChanged);
                gps.LocationChanged -= new LocationChangedEventHandler(gps_LocationChanged);
                // GPS-Resourcen schließen
                if (gps.Opened)
                {
                    gps.Close();
                }
                // From here on gps and konfig are null, so any handler that runs later fails
                // inside its own try block.
                updateDataHandler = null;
                gps = null;
                device = null;
                position = null;
                konfig = null;
                positionermittelt = false;
                sms_versandt_ausstehend = false;
                mail_versandt_ausstehend = false;
                bw_sms = null;
                bw_mail = null;
                felder_leeren();
            }
            catch
            {
            }

            // Ends the message loop, which closes the form.
            Application.Exit();
        }

        /// <summary>
        /// Clears only the value labels. Caption labels such as "Breitengrad:" keep their fixed
        /// text.
        /// </summary>
        private void felder_leeren()
        {
            l_gps.Text = "";
            l_service.Text = "";
            l_status.Text = "";
            l_datum.Text = "";
            l_laengengrad.Text = "";
            l_breitengrad.Text = "";
            l_hoehenn.Text = "";
            l_satelitten.Text = "";
            l_kmh.Text = "";
            l_richtung.Text = "";
            l_akt_gpsstatus.Text = "";
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and the container exists, then
            // the base Form cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two soft-key menus, "Beenden" on the left and "Menü" with eight submenu items
        /// on the right. The labels are laid out in two columns: captions at x=7 and values at
        /// x=113, on rows mostly 31 pixels apart. The dark red status label sits at the bottom
        /// across the full width. The form is 240 by 348 pixels, scrolls if needed and shows no
        /// control box.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.mi_beenden = new MenuItem();
            this.mi_menu = new MenuItem();
            this.mi_karte = new MenuItem();
            this.mi_systemzeitaufgps = new MenuItem();
            this.mi_textdatei = new MenuItem();
            this.mi_kmlerzeugen = new MenuItem();
            this.mi_sms = new MenuItem();
            this.mi_mail = new MenuItem();
            this.mi_optionen = new MenuItem();
            this.mi_info = new MenuItem();
            this.l_kurs = new Label();
            this.l_gpsgeraet = new Label();
            this.l_geraetestatus = new Label();
            this.l_servicestatus = new Label();
            this.l_gps = new Label();
            this.l_geschwindigkeit = new Label();
            this.l_satelliten = new Label();
            this.l_hoehe = new Label();
            this.l_breite = new Label();
            this.l_laenge = new Label();
            this.l_gmt = new Label();
            this.l_service = new Label();
            this.l_status = new Label();
            this.l_datum = new Label();
            this.l_laengengrad = new Label();
            this.l_breitengrad = new Label();
            this.l_hoehenn = new Label();
            this.l_satelitten = new Label();
            this.l_kmh = new Label();
            this.l_richtung = new Label();
            this.sfd_kml = new SaveFileDialog();
            this.l_akt_gpsstatus = new Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mi_beenden);
            this.mainMenu1.MenuItems.Add(this.mi_menu);
            // 
            // mi_beenden
            // 
            this.mi_beenden.Text = "Beenden";
            this.mi_beenden.Click += new EventHandler(this.mi_beenden_Click);
            // 
            // mi_menu
            // 
            this.mi_menu.MenuItems.Add(this.mi_karte);
            this.mi_menu.MenuItems.Add(this.mi_systemzeitaufgps);
            this.mi_menu.MenuItems.Add(this.mi_textdatei);
            this.mi_menu.MenuItems.Add(this.mi_kmlerzeugen);
            this.mi_menu.MenuItems.Add(this.mi_sms);
            this.mi_menu.MenuItems.Add(this.mi_mail);
            this.mi_menu.MenuItems.Add(this.mi_optionen);
            this.mi_menu.MenuItems.Add(this.mi_info);
            this.mi_menu.Text = "Menü";
            // 
            // mi_karte
            // 
            this.mi_karte.Text = "Karte";
            this.mi_karte.Click += new EventHandler(this.mi_karte_Click);
            // 
            // mi_systemzeitaufgps
            // 
            this.mi_systemzeitaufgps.Text = "Sync. auf GPS-Zeit";
            this.mi_systemzeitaufgps.Click += new EventHandler(this.mi_systemzeitaufgps_Click);
            // 
            // mi_textdatei
            // 
            this.mi_textdatei.Text = "Textdatei-Export";
            this.mi_textdatei.Click += new EventHandler(this.mi_textdatei_Click);
            // 
            // mi_kmlerzeugen
            // 
            this.mi_kmlerzeugen.Text = "KML-Export";
            this.mi_kmlerzeugen.Click += new EventHandler(this.mi_kmlerzeugen_Click);
            // 
            // mi_sms
            // 
            this.mi_sms.Text = "SMS senden";
            this.mi_sms.Click += new EventHandler(this.mi_sms_Click);
            // 
            // mi_mail
            // 
            this.mi_mail.Text = "Mail senden";
            this.mi_mail.Click += new EventHandler(this.mi_mail_Click);
            // 
            // mi_optionen
            // 
            this.mi_optionen.Text = "Optionen";
            this.mi_optionen.Click += new EventHandler(this.mi_optionen_Click);
            // 
            // mi_info
            // 
            this.mi_info.Text = "Info";
            this.mi_info.Click += new EventHandler(this.mi_info_Click);
            // 
            // l_kurs
            // 
            this.l_kurs.Location = new Point(7, 300);
            this.l_kurs.Name = "l_kurs";
            this.l_kurs.Size = new Size(100, 20);
            this.l_kurs.Text = "Kurs:";
            // 
            // l_gpsgeraet
            // 
            this.l_gpsgeraet.Location = new Point(7, 19);
            this.l_gpsgeraet.Name = "l_gpsgeraet";
            this.l_gpsgeraet.Size = new Size(66, 20);
            this.l_gpsgeraet.Text = "GPS-Gerät:";
            // 
            // l_geraetestatus
            // 
            this.l_geraetestatus.Location = new Point(7, 83);
            this.l_geraetestatus.Name = "l_geraetestatus";
            this.l_geraetestatus.Size = new Size(86, 20);
            this.l_geraetestatus.Text = "Gerätestatus:";
            // 
            // l_servicestatus
            // 
            this.l_servicestatus.Location = new Point(7, 54);
            this.l_servicestatus.Name = "l_servicestatus";
            this.l_servicestatus.Size = new Size(86, 20);
            this.l_servicestatus.Text = "Servicestatus:";
            // 
            // l_gps
            // 
            this.l_gps.Location = new Point(113, 19);
            this.l_gps.Name = "l_gps";
            this.l_gps.Size = new Size(120, 27);
            // 
            // l_geschwindigkeit
            // 
            this.l_geschwindigkeit.Location = new Point(7, 269);
            this.l_geschwindigkeit.Name = "l_geschwindigkeit";
            this.l_geschwindigkeit.Size = new Size(100, 20);
            this.l_geschwindigkeit.Text = "Geschwindigkeit:";
            // 
            // l_satelliten
            // 
            this.l_satelliten.Location = new Point(7, 238);
            this.l_satelliten.Name = "l_satelliten";
            this.l_satelliten.Size = new Size(100, 20);
            this.l_satelliten.Text = "Satelliten:";
            // 
            // l_hoehe
            // 
            this.l_hoehe.Location = new Point(7, 207);
            this.l_hoehe.Name = "l_hoehe";
            this.l_hoehe.Size = new Size(100, 20);
            this.l_hoehe.Text = "Höhe:";
            // 
            // l_breite
            // 
            this.l_breite.Location = new Point(7, 176);
            this.l_breite.Name = "l_breite";
            this.l_breite.Size = new Size(100, 20);
            this.l_breite.Text = "Breitengrad:";
            // 
            // l_laenge
            // 
            this.l_laenge.Location = new Point(7, 145);
            this.l_laenge.Name = "l_laenge";
            this.l_laenge.Size = new Size(100, 20);
            this.l_laenge.Text = "Längengrad:";
            // 
            // l_gmt
            // 
            this.l_gmt.Location = new Point(7, 114);
            this.l_gmt.Name = "l_gmt";
            this.l_gmt.Size = new Size(113, 20);
            this.l_gmt.Text = "Datum/Zeit (GMT):";
            // 
            // l_service
            // 
            this.l_service.Location = new Point(113, 54);
            this.l_service.Name = "l_service";
            this.l_service.Size = new Size(127, 20);
            // 
            // l_status
            // 
            this.l_status.Location = new Point(113, 83);
            this.l_status.Name = "l_status";
            this.l_status.Size = new Size(127, 20);
            // 
            // l_datum
            // 
            this.l_datum.Location = new Point(113, 114);
            this.l_datum.Name = "l_datum";
            this.l_datum.Size = new Size(127, 20);
            // 
            // l_laengengrad
            // 
            this.l_laengengrad.Location = new Point(113, 145);
            this.l_laengengrad.Name = "l_laengengrad";
            this.l_laengengrad.Size = new Size(127, 20);
            // 
            // l_breitengrad
            // 
            this.l_breitengrad.Location = new Point(113, 176);
            this.l_breitengrad.Name = "l_breitengrad";
            this.l_breitengrad.Size = new Size(127, 20);
            // 
            // l_hoehenn
            // 
            this.l_hoehenn.Location = new Point(113, 207);
            this.l_hoehenn.Name = "l_hoehenn";
            this.l_hoehenn.Size = new Size(127, 20);
            // 
            // l_satelitten
            // 
            this.l_satelitten.Location = new Point(113, 238);
            this.l_satelitten.Name = "l_satelitten";
            this.l_satelitten.Size = new Size(127, 20);
            // 
            // l_kmh
            // 
            this.l_kmh.Location = new Point(113, 269);
            this.l_kmh.Name = "l_kmh";
            this.l_kmh.Size = new Size(127, 20);
            // 
            // l_richtung
            // 
            this.l_richtung.Location = new Point(113, 300);
            this.l_richtung.Name = "l_richtung";
            this.l_richtung.Size = new Size(127, 20);
            // 
            // sfd_kml
            // 
            this.sfd_kml.FileName = "position.kml";
            this.sfd_kml.Filter = "KML-Dateien|*.kml";
            // 
            // l_akt_gpsstatus
            // 
            this.l_akt_gpsstatus.ForeColor = Color.DarkRed;
            this.l_akt_gpsstatus.Location = new Point(7, 328);
            this.l_akt_gpsstatus.Name = "l_akt_gpsstatus";
            this.l_akt_gpsstatus.Size = new Size(226, 20);
            // 
            // Hauptfenster
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 348);
            this.ControlBox = false;
            this.Controls.Add(this.l_akt_gpsstatus);
            this.Controls.Add(this.l_richtung);
            this.Controls.Add(this.l_kmh);
            this.Controls.Add(this.l_satelitten);
            this.Controls.Add(this.l_hoehenn);
            this.Controls.Add(this.l_breitengrad);
            this.Controls.Add(this.l_laengengrad);
            this.Controls.Add(this.l_datum);
            this.Controls.Add(this.l_status);
            this.Controls.Add(this.l_service);
            this.Controls.Add(this.l_kurs);
            this.Controls.Add(this.l_gpsgeraet);
            this.Controls.Add(this.l_geraetestatus);
            this.Controls.Add(this.l_servicestatus);
            this.Controls.Add(this.l_gps);
            this.Controls.Add(this.l_geschwindigkeit);
            this.Controls.Add(this.l_satelliten);
            this.Controls.Add(this.l_hoehe);
            this.Controls.Add(this.l_breite);
            this.Controls.Add(this.l_laenge);
            this.Controls.Add(this.l_gmt);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Hauptfenster";
            this.Text = "GPS-Position";
            this.Load += new EventHandler(this.Hauptfenster_Load);
            this.ResumeLayout(false);
        }
        #endregion

    }
}

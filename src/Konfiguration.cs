/*
 * Keeps the program's twelve settings, starting from the defaults set in the constructor.
 * Speichern writes them as one line of ";"-terminated fields to optionen.txt in the program
 * directory. Laden reads that line back, and Deserialisierung assigns each field by its position.
 * Text fields pass through maskieren on writing and demaskieren on reading, so separators and line
 * breaks inside them survive. Values read by Laden overwrite the defaults, and settings missing
 * from the file keep them.
 */
using System;
using System.IO;
using System.Reflection;

namespace GPSPosition
{
    //Klasse für das Laden, Zwischenspeichern, und die Speicherung der Konfigurationen
    public class Konfiguration
    {
        //Konfigurationen für diese Applikation
        private string format;
        private bool interneterlauben;
        
        private string kml_speicherort;
        private string txt_speicherort;
        private string geschwindigkeits_format;

        private string sms_nr;
        private string sms_text;
        bool sms_vorschau;

        private string mailaccount;
        private string mailtext;
        private string mailempfaenger;
        private string mailbetreff;

        //Speicherdatei im Programmverzeichnis
        private string optionsdatei = "\\optionen.txt";

        //Seperatorzeichen für Feldinhalte
        private const string att_sep = ";"; 

        //Standardeinstellungen des Programms
        public Konfiguration()
        {
            // These defaults stay in effect for every field that Laden finds missing in the stored
            // line, or when no file exists.
            format = "Dezimal";
            interneterlauben = true;

            // The default KML and text file paths lie in the user's personal documents folder.
            string doku=dokumentenpfad();
            kml_speicherort = doku+ "\\gpsposition.kml";
            txt_speicherort = doku + "\\gpsposition.txt";
            geschwindigkeits_format = "Kilometer pro Stunde (km/h)";

            sms_nr = "112";
            // texvariablen_ersetzen replaces the <breite> and <laenge> markers with the
            // coordinates.
            sms_text = "Ich benötige Hilfe, ich befinde mich an der Position <breite>/<laenge> (Breiten-/Längengrad).";
            sms_vorschau = true;

            mailaccount = "";
            mailbetreff = "Mein Standort";
            mailempfaenger = "empfaenger@mail.example";
            mailtext = "Ich habe einen interessanten Ort gefunden, der an der Position <breite>/<laenge> (Breiten-/Längengrad) zu finden ist.";
        }
        
        #region Geter & Seter
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        public bool Internet_erlauben
        {
            get { return interneterlauben; }
            set { interneterlauben = value; }
        }
        #endregion

        public string KML_Speicherort 
        {
            get { return kml_speicherort; }
            set { kml_speicherort = value; }
        }
        public string TXT_Speicherort
        {
            get { return txt_speicherort; }
            set { txt_speicherort = value; }
        }
        public string Geschwindigkeits_format
        {
            get { return geschwindigkeits_format; }
            set { geschwindigkeits_format = value; }
        }
        public string SMS_Nr
        {
            get { return sms_nr; }
            set { sms_nr = value; }
        }
        public string SMS_Text
        {
            get { return sms_text; }
            set { sms_text = value; }
        }
        public bool SMS_Vorschau
        {
            get { return sms_vorschau; }
            set { sms_vorschau = value; }
        }
        public string MailAccount
        {
            get { return mailaccount; }
            set { mailaccount = value; }
        }
        public string MailText
        {
            get { return mailtext; }
            set { mailtext = value; }
        }
        public string MailEmpfaenger
        {
            get { return mailempfaenger; }
            set { mailempfaenger = value; }
        }
        public string MailBetreff
        {
            get { return mailbetreff; }
            set { mailbetreff = value; }
        }

        #region Serialisierung & Deserialisierung

        //Serialisierung
        private string Serialisierung() 
        {
            // One line, twelve fields, each followed by the separator. A ";" or line break in a
            // text is masked, so it neither shifts the later fields nor cuts the line in two.
            string konfigurationsobjekt = format + att_sep + interneterlauben + att_sep + maskieren(kml_speicherort) + att_sep + maskieren(txt_speicherort) + att_sep + geschwindigkeits_format + att_sep + maskieren(sms_nr) + att_sep + maskieren(sms_text) + att_sep + sms_vorschau + att_sep + maskieren(mailaccount) + att_sep + maskieren(mailtext) + att_sep + maskieren(mailempfaenger) + att_sep + maskieren(mailbetreff) + att_sep;
            // For example, the defaults serialise to a line beginning "Dezimal;True;", followed by
            // the two paths, each ending in ";".
            return konfigurationsobjekt;
        }

        //Trennzeichen und Zeilenumbrüche in einem Feldinhalt maskieren, "%" zuerst
        private static string maskieren(string wert)
        {
            // "%" is escaped first, so the "%" signs added by the later replacements are not
            // escaped again.
            return wert.Replace("%", "%25").Replace(att_sep, "%3B").Replace("\r", "%0D").Replace("\n", "%0A");
        }

        //Die Maskierung eines Feldinhalts aufheben, "%" zuletzt
        private static string demaskieren(string wert)
        {
            // "%25" is restored last. An original "a%3Bb" is stored as "a%253Bb", which contains
            // no "%3B" to become a separator, so it comes back as "a%3Bb".
            return wert.Replace("%3B", att_sep).Replace("%0D", "\r").Replace("%0A", "\n").Replace("%25", "%");
        }

        //Deserialisierung von einem serialisiertem Objekt zum Objekt
        private void Deserialisierung(string konfigurationsobjekt)
        {
            // An empty line changes nothing.
            if (konfigurationsobjekt.Length > 0)
            {
                int pos = 0;
                int att_count = 0;

                // Each ";" ends a field, and the text since the previous separator is field number
                // att_count, counting from 0 in the order Serialisierung writes them. Fields after
                // the twelfth and text after the last separator are ignored, and fields not
                // reached keep their values, so "Dezimal;True;" sets only format and
                // interneterlauben.
                for (int i = 0; i < konfigurationsobjekt.Length; i++)
                {
                    if (String.Compare(konfigurationsobjekt.Substring(i, 1), att_sep) == 0)
                    {
                        if (att_count == 11) mailbetreff = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 10) mailempfaenger = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 9) mailtext = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 8) mailaccount = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 7) 
                        {
                            // Only "True" or "true" switches the preview on; any other text,
                            // including an empty field, switches it off.
                            if (konfigurationsobjekt.Substring(pos, i - pos) == "True" | konfigurationsobjekt.Substring(pos, i - pos) == "true") 
                            { 
                                sms_vorschau = true; 
                            }
                            else 
                            { 
                                sms_vorschau = false; 
                            }
                        }
                        if (att_count == 6) sms_text = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 5) sms_nr = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        // The speed format and, at position 0, the display format are read without
                        // demaskieren, matching Serialisierung, which writes them unmasked.
                        if (att_count == 4) geschwindigkeits_format = konfigurationsobjekt.Substring(pos, i - pos);
                        if (att_count == 3) txt_speicherort = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));
                        if (att_count == 2) kml_speicherort = demaskieren(konfigurationsobjekt.Substring(pos, i - pos));

                        if (att_count == 1)
                        {
                            if (konfigurationsobjekt.Substring(pos, i - pos) == "True" | konfigurationsobjekt.Substring(pos, i - pos) == "true") 
                            { 
                                interneterlauben = true; 
                            } 
                            else 
                            {
                                interneterlauben = false; 
                            }
                        }

                        if (att_count == 0) format = konfigurationsobjekt.Substring(pos, i - pos);

                        att_count++;

                        pos = i + 1;
                    }
                }
            }
        }
        #endregion

        //Konfigurationen laden und deserialisieren
        public void Laden()
        {
            // The options file sits in the program directory, not in the documents folder.
            string speicherpfad = programmpfad() + optionsdatei;

            if (File.Exists(speicherpfad))
            {
                FileStream f = new FileStream(speicherpfad, FileMode.Open);
                StreamReader r = new StreamReader(f);
                // Only the first line is read, because the settings occupy exactly one line.
                string konfigurationsobjekt = r.ReadLine();
                if (konfigurationsobjekt != null)
                {
                    Deserialisierung(konfigurationsobjekt);
                }
                // Closing the reader also closes the underlying FileStream.
                r.Close(); 
            }
        }

        //Konfigurationen serialisieren und speichern
        public void Speichern()
        {
            string speicherpfad = programmpfad() + optionsdatei;
            
            if (File.Exists(speicherpfad))
            {
                // The old file is deleted because FileMode.OpenOrCreate does not truncate, so a
                // shorter line written into the existing file would leave the tail of the older
                // content behind.
                File.Delete(speicherpfad);
            }

            FileStream f = new FileStream(speicherpfad, FileMode.OpenOrCreate);
            StreamWriter w = new StreamWriter(f);
            // WriteLine adds a line break after the serialised fields, and Laden's ReadLine stops
            // there.
            w.WriteLine(Serialisierung());
            w.Close();
            f.Close();    
        }

        //Methode für die Programmverzeichniserkennung
        private string programmpfad()
        {
            // CodeBase is a URI string; turning it into a Uri and taking LocalPath gives a
            // file-system path whose directory is the program folder.
            return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        }

        //Methode für die Dokumentenverzeichniserkennung
        private string dokumentenpfad()
        {
            // Environment.SpecialFolder.Personal is the user's documents folder, used only for the
            // default export paths.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
    }
}

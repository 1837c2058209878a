using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GPSPosition;
using Xunit;

// WinForms will einen Thread: die Tests laufen nacheinander
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    //Gemeinsames der Tests: Fixdatei, Fenster zeigen, Menü klicken, Labels lesen
    static class Hilfe
    {
        public const string Bern = "46.95240;7.43958;540.25;14.12.2026 10:00:00;10;45.5;5;9";

        //Fixdatei schreiben und GPS_FIXES darauf zeigen lassen
        public static void Fixe(params string[] zeilen)
        {
            string datei = Path.Combine(Path.GetTempPath(), "gps_fixes_test.txt");
            File.WriteAllLines(datei, zeilen);
            Environment.SetEnvironmentVariable("GPS_FIXES", datei);
        }

        //Hauptfenster mit diesen Fixen zeigen und warten, bis die Zeit des letzten angezeigt wird
        public static Hauptfenster Zeigen(params string[] fixe)
        {
            Fixe(fixe);
            Hauptfenster h = new Hauptfenster();
            h.Show();
            string zeit = fixe[fixe.Length - 1].Split(';')[3];
            Warten(() => Label(h, "l_datum") == zeit);
            return h;
        }

        //Hauptfenster zeigen, bevor der Empfänger einen Fix meldet: er meldet nur das Gerät
        public static Hauptfenster ZeigenOhneFix()
        {
            Fixe();
            Hauptfenster h = new Hauptfenster();
            h.Show();
            Warten(() => Label(h, "l_gps") != "");
            return h;
        }

        //Das Fenster schließen und den GPS-Empfänger mit ihm
        public static void Schliessen(Hauptfenster h)
        {
            if (h != null && h.gps != null)
            {
                h.gps.Close();
                h.Close();
            }
        }

        public static void Warten(Func<bool> bedingung, int sekunden = 10)
        {
            Stopwatch uhr = Stopwatch.StartNew();
            while (!bedingung())
            {
                Assert.True(uhr.Elapsed.TotalSeconds < sekunden, "Zeit abgelaufen");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static string Label(Form f, string name)
        {
            return f.Controls.Find(name, true)[0].Text;
        }

        //Einen Menüeintrag über Form.Menu anklicken
        public static void Klicken(Form f, params string[] pfad)
        {
            Menu m = f.Menu;
            foreach (string text in pfad)
            {
                m = m.MenuItems.Cast<MenuItem>().First(i => i.Text == text);
            }
            ((MenuItem)m).PerformClick();
        }

        //Optionen speichern, wie sie Optionen speichert; das Hauptfenster lädt sie beim Start
        public static void Optionen(Action<Konfiguration> aendern)
        {
            Konfiguration k = new Konfiguration();
            aendern(k);
            k.Speichern();
        }

        //Ein leerer Ordner für die Dateien eines Tests
        public static string Ordner()
        {
            string ordner = Path.Combine(Path.GetTempPath(), "gpsposition_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            return ordner;
        }

        public static string Optionsdatei
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Konfiguration).Assembly.CodeBase).LocalPath), "optionen.txt"); }
        }
    }

    //Beantwortet jede Meldung, die aufgeht, und merkt sich Titel und Text; andere neue Fenster gehen an Fenster
    class Meldungen : IDisposable
    {
        public List<string> Texte = new List<string>();
        public Func<Form, bool> Fenster;
        private DialogResult antwort;
        private List<Form> bekannt = new List<Form>();
        private System.Windows.Forms.Timer uhr = new System.Windows.Forms.Timer();

        public Meldungen(DialogResult antwort)
        {
            this.antwort = antwort;
            bekannt.AddRange(offen());
            uhr.Interval = 100;
            uhr.Tick += delegate { pruefen(); };
            uhr.Start();
        }

        private static Form[] offen()
        {
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        private void pruefen()
        {
            foreach (Form f in offen())
            {
                if (bekannt.Contains(f) || !f.Visible)
                {
                    continue;
                }
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    bekannt.Add(f);
                    lock (Texte)
                    {
                        Texte.Add(f.Text + ": " + text.GetValue(f));
                    }
                    f.BeginInvoke((MethodInvoker)delegate { f.DialogResult = antwort; });
                }
                else if (Fenster != null && Fenster(f))
                {
                    bekannt.Add(f);
                }
            }
        }

        public string Alle
        {
            get { lock (Texte) { return string.Join("\n", Texte); } }
        }

        public void Dispose()
        {
            uhr.Stop();
            uhr.Dispose();
        }
    }
}

/*
 * Tests the options form and the Konfiguration file it writes and reads. The constructor and
 * Dispose delete the options file, so each test starts and ends without a saved file. Eintrag
 * finds a named control inside the form's slc_optionen container and casts it to the wanted item
 * type. One test sets every entry, saves, then loads a new Konfiguration and compares. Others
 * check that going back writes nothing, that Laden maps semicolon-separated fields by position,
 * and that an empty, short or missing file keeps the defaults.
 */
using System;
using System.IO;
using GPSPosition;
using StedySoft.SenseSDK;
using Xunit;

namespace Tests
{
    public class OptionenTests : IDisposable
    {
        public OptionenTests()
        {
            File.Delete(Hilfe.Optionsdatei);
        }

        public void Dispose()
        {
            File.Delete(Hilfe.Optionsdatei);
        }

        private static T Eintrag<T>(Optionen o, string name) where T : class
        {
            // With "as", a missing name or a different control type gives null, which fails only
            // where the caller uses the result.
            return o.slc_optionen.Controls[name] as T;
        }

        [Fact]
        public void SpeichernSchreibtDieGeaendertenOptionen()
        {
            string ordner = Hilfe.Ordner();
            // Two accounts are listed so that "Arbeit" can be selected in the account combo.
            File.WriteAllLines(Path.Combine(ordner, "accounts.txt"), new string[] { "Privat", "Arbeit" });
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", ordner);
            Optionen o = new Optionen();
            o.Show();
            Eintrag<SensePanelComboItem>(o, "formatgrad").SelectedText = "Schweizer Landeskoordinaten";
            Eintrag<SensePanelComboItem>(o, "formatgesch").SelectedText = "Seemeilen pro Stunde (kts)";
            Eintrag<SensePanelCheckboxItem>(o, "internetzugriff").Status = ItemStatus.Off;
            Eintrag<SensePanelTextboxItem>(o, "smsnr").Text = "0791234567";
            // The text contains a semicolon, the field separator of the options file, and the
            // assertion below requires it to load back unchanged.
            Eintrag<SensePanelTextboxItem>(o, "smstext").Text = "Hier; <breite> <laenge>";
            Eintrag<SensePanelCheckboxItem>(o, "smsvorschau").Status = ItemStatus.Off;
            Eintrag<SensePanelComboItem>(o, "emailacc").SelectedText = "Arbeit";
            Eintrag<SensePanelTextboxItem>(o, "mailempf").Text = "a@b.example";
            Eintrag<SensePanelTextboxItem>(o, "mailbt").Text = "Betreff";
            // A line break and a percent sign must also survive saving and loading.
            Eintrag<SensePanelTextboxItem>(o, "mailtext").Text = "Text\nmit 100% Umbruch";
            Hilfe.Klicken(o, "Speichern");
            // Speichern must close the form with DialogResult.OK.
            Assert.Equal(System.Windows.Forms.DialogResult.OK, o.DialogResult);

            Konfiguration k = new Konfiguration();
            k.Laden();
            Assert.Equal("Schweizer Landeskoordinaten", k.Format);
            Assert.Equal("Seemeilen pro Stunde (kts)", k.Geschwindigkeits_format);
            Assert.False(k.Internet_erlauben);
            Assert.Equal("0791234567", k.SMS_Nr);
            Assert.Equal("Hier; <breite> <laenge>", k.SMS_Text);
            Assert.False(k.SMS_Vorschau);
            Assert.Equal("Arbeit", k.MailAccount);
            Assert.Equal("a@b.example", k.MailEmpfaenger);
            Assert.Equal("Betreff", k.MailBetreff);
            Assert.Equal("Text\nmit 100% Umbruch", k.MailText);
        }

        [Fact]
        public void ZurueckVerwirftDieAenderungen()
        {
            Optionen o = new Optionen();
            o.Show();
            Eintrag<SensePanelComboItem>(o, "formatgrad").SelectedText = "Dezimalgrad";
            Hilfe.Klicken(o, "Zurück");
            Assert.False(File.Exists(Hilfe.Optionsdatei));
        }

        [Fact]
        public void LadenLiestDieFelderNachIhrerStelle()
        {
            // The field order is format, internet, KML path, text path, speed format, SMS number,
            // SMS text, preview, account, mail text, recipient, subject. Mail text comes before
            // recipient and subject. "ja" loads as false, and the extra trailing field is ignored.
            File.WriteAllText(Hilfe.Optionsdatei, "Dezimalgrad;true;a.kml;b.txt;Meilen pro Stunde (mph);117;SMS;ja;Konto;Mail;x@y.example;Thema;mehr;\n");
            Konfiguration k = new Konfiguration();
            k.Laden();
            Assert.Equal("Dezimalgrad", k.Format);
            Assert.True(k.Internet_erlauben);
            Assert.Equal("a.kml", k.KML_Speicherort);
            Assert.Equal("b.txt", k.TXT_Speicherort);
            Assert.Equal("Meilen pro Stunde (mph)", k.Geschwindigkeits_format);
            Assert.Equal("117", k.SMS_Nr);
            Assert.Equal("SMS", k.SMS_Text);
            Assert.False(k.SMS_Vorschau);
            Assert.Equal("Konto", k.MailAccount);
            Assert.Equal("Mail", k.MailText);
            Assert.Equal("x@y.example", k.MailEmpfaenger);
            Assert.Equal("Thema", k.MailBetreff);
        }

        [Fact]
        public void LadenBehaeltDieStandardwerte()
        {
            // Built before any file exists, this object holds the constructor defaults to compare
            // with.
            Konfiguration standard = new Konfiguration();
            // An empty file must load exactly like the defaults.
            File.WriteAllText(Hilfe.Optionsdatei, "");
            Konfiguration leer = new Konfiguration();
            leer.Laden();
            // This file has only two fields, so only format and internet change and every later
            // field keeps its default.
            File.WriteAllText(Hilfe.Optionsdatei, "Dezimalgrad;False;");
            Konfiguration kurz = new Konfiguration();
            kurz.Laden();
            File.Delete(Hilfe.Optionsdatei);
            Konfiguration fehlt = new Konfiguration();
            fehlt.Laden();

            Assert.Equal(standard.Format, leer.Format);
            Assert.Equal(standard.SMS_Text, leer.SMS_Text);
            Assert.Equal("Dezimalgrad", kurz.Format);
            Assert.False(kurz.Internet_erlauben);
            Assert.Equal(standard.KML_Speicherort, kurz.KML_Speicherort);
            Assert.True(kurz.SMS_Vorschau);
            // A missing file keeps the defaults: "Dezimal" as the format, internet allowed and
            // "112" as the SMS number.
            Assert.Equal("Dezimal", fehlt.Format);
            Assert.True(fehlt.Internet_erlauben);
            Assert.Equal("112", fehlt.SMS_Nr);
        }
    }
}

/*
 * Tests sending SMS and mail from the menu by reading what lands in the sent subfolder of the
 * directory named by the OUTLOOK_STORE environment variable. The constructor clears the options,
 * points that variable at a fresh folder and writes accounts.txt with two account names. Versandt
 * returns the text of each file in the sent subfolder. The tests cover sending after a preview,
 * choosing a mail account, an unknown or missing account, waiting for a position before sending,
 * and quitting while a message is still pending.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GPSPosition;
using Xunit;

namespace Tests
{
    //SMS senden und Mail senden über den Nachrichten-Stand-in
    public class NachrichtenTests : IDisposable
    {
        private Hauptfenster h;
        private string speicher = Hilfe.Ordner();

        public NachrichtenTests()
        {
            File.Delete(Hilfe.Optionsdatei);
            // The environment variable is process-wide, so it is set for each instance before any
            // window is created.
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", speicher);
            File.WriteAllLines(Path.Combine(speicher, "accounts.txt"), new string[] { "ActiveSync", "Privat" });
        }

        public void Dispose()
        {
            Hilfe.Schliessen(h);
            File.Delete(Hilfe.Optionsdatei);
        }

        private string[] Versandt()
        {
            string ordner = Path.Combine(speicher, "sent");
            // A missing sent folder means nothing has been sent, so an empty array is returned
            // instead of letting Directory.GetFiles throw.
            return Directory.Exists(ordner) ? Directory.GetFiles(ordner).Select(File.ReadAllText).ToArray() : new string[0];
        }

        //Zeigen, bis der erste Fix ohne Position angekommen ist
        private void ZeigenOhnePosition(params string[] fixe)
        {
            Hilfe.Fixe(fixe);
            h = new Hauptfenster();
            h.Show();
            // A non-empty date label shows that the first fix arrived, even though it had no
            // position.
            Hilfe.Warten(() => Hilfe.Label(h, "l_datum") != "");
        }

        [Fact]
        public void SmsMitVorschauWirdAusDerVerfassenAnsichtGesendet()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            using (Meldungen m = new Meldungen(DialogResult.OK))
            {
                m.Fenster = f =>
                {
                    ((Button)f.Controls.Find("b_senden", true)[0]).PerformClick();
                    return true;
                };
                Hilfe.Klicken(h, "Menü", "SMS senden");
            }
            // The default number and text are used, with the position filled in as
            // latitude/longitude with decimal commas.
            Assert.Equal(new string[] { "An: 112\n\nIch benötige Hilfe, ich befinde mich an der Position 46,9524/7,43958 (Breiten-/Längengrad)." }, Versandt());
        }

        [Fact]
        public void MailGehtUeberDasGewaehlteKonto()
        {
            // The account is chosen in the saved options before the window is shown.
            Hilfe.Optionen(k => k.MailAccount = "Privat");
            h = Hilfe.Zeigen(Hilfe.Bern);
            using (Meldungen m = new Meldungen(DialogResult.OK))
            {
                Hilfe.Klicken(h, "Menü", "Mail senden");
                // This message has an empty caption.
                Assert.Equal(": Die E-Mail wurde erfolgreich versandt!", m.Alle);
            }
            Assert.Equal(new string[] { "Konto: Privat\nAn: empfaenger@mail.example\nBetreff: Mein Standort\n\nIch habe einen interessanten Ort gefunden, der an der Position 46,9524/7,43958 (Breiten-/Längengrad) zu finden ist." }, Versandt());
        }

        [Fact]
        public void MailOhnePassendesKontoMeldetDenFehler()
        {
            Hilfe.Optionen(k => k.MailAccount = "Arbeit");
            h = Hilfe.Zeigen(Hilfe.Bern);
            using (Meldungen m = new Meldungen(DialogResult.OK))
            {
                Hilfe.Klicken(h, "Menü", "Mail senden");
                // The first click fails because "Arbeit" is not listed in accounts.txt. With the
                // file deleted, the second click reports that no account is set up. The two texts
                // below appear in that order.
                File.Delete(Path.Combine(speicher, "accounts.txt"));
                Hilfe.Klicken(h, "Menü", "Mail senden");
                Assert.Equal("Fehler beim versandt: Fehler beim versenden der E-Mail, bitte überprüfen Sie die E-Maileinstellungen (unter Optionen) und probieren es anschließend erneut!\n"
                    + "Konto einrichten: Es ist zur Zeit kein E-Mail Konto eingerichtet, bitte richten Sie zunächste ein Konto ein.", m.Alle);
            }
            // Neither failed attempt may leave a sent file.
            Assert.Empty(Versandt());
        }

        [Fact]
        public void SmsWartetAufDiePosition()
        {
            // With the preview off, the SMS is sent without a compose window once the position
            // arrives.
            Hilfe.Optionen(k => k.SMS_Vorschau = false);
            // Two fixes without a position come before the Bern fix, so the SMS is requested while
            // no position is known.
            ZeigenOhnePosition(";;;14.12.2026 09:59:58;;;0;3", ";;;14.12.2026 09:59:59;;;0;3", Hilfe.Bern);
            // Yes answers the question to send the SMS once the position is known.
            using (Meldungen m = new Meldungen(DialogResult.Yes))
            {
                Hilfe.Klicken(h, "Menü", "SMS senden");
                // Just after the click there is still no position, so nothing may have been sent
                // yet.
                Assert.Empty(Versandt());
                // The second message is the success message that follows the later Bern fix.
                Hilfe.Warten(() => m.Texte.Count == 2);
                Assert.Equal("GPS-Position: Die aktuelle GPS-Position ist noch nicht ermittelt!\nSoll die SMS versandt werden wenn die Position ermittelt ist?\n"
                    + "SMS versendet: Die SMS wurde erfolgreich versandt!", m.Alle);
            }
            // Single requires exactly one sent file.
            Assert.Contains("46,9524/7,43958", Versandt().Single());
        }

        [Fact]
        public void VorDemErstenFixBietenSmsUndMailDasSpaetereSendenAn()
        {
            h = Hilfe.ZeigenOhneFix();
            // No turns down sending later for both the SMS and the mail.
            using (Meldungen m = new Meldungen(DialogResult.No))
            {
                Hilfe.Klicken(h, "Menü", "SMS senden");
                Hilfe.Klicken(h, "Menü", "Mail senden");
                Assert.Equal("GPS-Position: Die aktuelle GPS-Position ist noch nicht ermittelt!\nSoll die SMS versandt werden wenn die Position ermittelt ist?\n"
                    + "GPS-Position: Die aktuelle GPS-Position ist noch nicht ermittelt!\nSoll die E-Mail versandt werden wenn die Position ermittelt ist?", m.Alle);
            }
            Assert.Empty(Versandt());
        }

        [Fact]
        public void BeendenFragtBeiWartenderNachricht()
        {
            // Only a fix without a position is given, so an SMS requested now stays pending.
            ZeigenOhnePosition(";;;14.12.2026 09:59:58;;;0;3");
            // Yes keeps the SMS waiting for a position.
            using (new Meldungen(DialogResult.Yes))
            {
                Hilfe.Klicken(h, "Menü", "SMS senden");
            }
            // No on the exit question must keep the window open.
            using (Meldungen m = new Meldungen(DialogResult.No))
            {
                Hilfe.Klicken(h, "Beenden");
                Assert.Equal("Versandt ausstehend: Mindestens eine Nachricht wurde noch nicht versandt, wollen Sie den versandt abbrechen und die Anwendung schließen?", m.Alle);
            }
            Assert.True(h.Visible);
            using (new Meldungen(DialogResult.Yes))
            {
                Hilfe.Klicken(h, "Beenden");
            }
            Assert.False(h.Visible);
            // Quitting drops the pending SMS without sending it.
            Assert.Empty(Versandt());
        }
    }
}

// Stand-in für den Nachrichtenspeicher des Telefons (Microsoft.WindowsMobile.PocketOutlook).
// Der Speicher ist der Ordner in der Umgebungsvariablen OUTLOOK_STORE: accounts.txt nennt die E-Mail Konten,
// eines pro Zeile, und jede versandte Nachricht landet als Textdatei im Unterordner sent/.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Recipient
    {
        public string Address;

        public Recipient(string address)
        {
            Address = address;
        }
    }

    public class EmailMessage
    {
        public List<Recipient> To = new List<Recipient>();
        public string Subject;
        public string BodyText;
    }

    public class SmsMessage
    {
        public string Nummer;
        public string Text;

        public SmsMessage(string nummer, string text)
        {
            Nummer = nummer;
            Text = text;
        }

        public void Send()
        {
            OutlookSession.ablegen("sms", "An: " + Nummer + "\n\n" + Text);
        }
    }

    public class EmailAccount
    {
        public string Name;

        /// <summary>
        /// The message is written straight to a file in sent/. On the phone, EmailAccount.Send
        /// places it in the account's Outbox, where it waits for the next send and receive.
        /// </summary>
        public void Send(EmailMessage message)
        {
            List<string> an = new List<string>();
            foreach (Recipient r in message.To)
            {
                an.Add(r.Address);
            }
            OutlookSession.ablegen("mail", "Konto: " + Name + "\nAn: " + string.Join("; ", an) + "\nBetreff: " + message.Subject + "\n\n" + message.BodyText);
        }
    }

    public class OutlookSession : IDisposable
    {
        public List<EmailAccount> EmailAccounts = new List<EmailAccount>();

        public OutlookSession()
        {
            if (speicher() != null && File.Exists(Path.Combine(speicher(), "accounts.txt")))
            {
                foreach (string name in File.ReadAllLines(Path.Combine(speicher(), "accounts.txt")))
                {
                    if (name.Trim().Length > 0)
                    {
                        EmailAccount konto = new EmailAccount();
                        konto.Name = name.Trim();
                        EmailAccounts.Add(konto);
                    }
                }
            }
        }

        //Der Ordner bleibt nicht offen: es gibt nichts freizugeben
        public void Dispose()
        {
        }

        private static string speicher()
        {
            return Environment.GetEnvironmentVariable("OUTLOOK_STORE");
        }

        //Eine versandte Nachricht als Textdatei in sent/ ablegen
        internal static void ablegen(string art, string inhalt)
        {
            string ordner = Path.Combine(speicher(), "sent");
            Directory.CreateDirectory(ordner);
            File.WriteAllText(Path.Combine(ordner, art + "-" + DateTime.Now.Ticks + ".txt"), inhalt);
        }
    }

    public static class MessagingApplication
    {
        //Die Verfassen-Ansicht des Telefons: Nummer und Text, mit einer Taste zum Senden
        public static void DisplayComposeForm(SmsMessage sms)
        {
            Form f = new Form();
            f.Text = "SMS verfassen";
            f.ClientSize = new Size(240, 200);
            TextBox text = new TextBox();
            text.Multiline = true;
            // The text is read-only and the number is fixed in a label. The phone's compose form
            // lets the user edit both before sending.
            text.ReadOnly = true;
            text.Dock = DockStyle.Fill;
            text.Text = sms.Text;
            Label nummer = new Label();
            nummer.Dock = DockStyle.Top;
            nummer.Text = "An: " + sms.Nummer;
            Button senden = new Button();
            senden.Name = "b_senden";
            senden.Text = "Senden";
            senden.Dock = DockStyle.Bottom;
            senden.Click += delegate
            {
                sms.Send();
                f.Close();
            };
            f.Controls.Add(text);
            f.Controls.Add(nummer);
            f.Controls.Add(senden);
            f.ShowDialog();
        }

        //Senden und Empfangen: Send hat schon zugestellt
        public static void Synchronize(EmailAccount account)
        {
        }
    }
}

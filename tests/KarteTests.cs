/*
 * Checks that the map view shows the image served by a local map server, at the size of its
 * picture box. Each test instance starts the server on a background thread and makes it the
 * process-wide default web proxy. Dispose then closes the window before stopping the server. The
 * test opens the main window at a fix and opens the map from the menu, and a window callback
 * records the image size and clicks back.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using GPSPosition;
using Xunit;

namespace Tests
{
    public class KarteTests : IDisposable
    {
        private Hauptfenster h;
        /// <summary>
        /// The constructor is given port 0, but the proxy below uses server.Port, so the proxy
        /// always follows the port the server reports.
        /// </summary>
        private Kartenserver.Kartenserver server = new Kartenserver.Kartenserver(0);

        public KarteTests()
        {
            // Without a saved options file the defaults load, and OptionenTests shows that these
            // allow internet access.
            File.Delete(Hilfe.Optionsdatei);
            Thread t = new Thread(server.Bedienen);
            // As a background thread, the serving loop cannot keep the test process alive after
            // the tests end.
            t.IsBackground = true;
            t.Start();
            // Every WebRequest that does not set its own proxy now goes to the local server, so no
            // real network is reached.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
        }

        public void Dispose()
        {
            Hilfe.Schliessen(h);
            server.Beenden();
        }

        [Fact]
        public void KarteZeigtDasBildDesServersInDerGroesseDerBildbox()
        {
            h = Hilfe.Zeigen(Hilfe.Bern);
            Size bild = Size.Empty;
            using (Meldungen m = new Meldungen(DialogResult.OK))
            {
                m.Fenster = f =>
                {
                    PictureBox pb = (PictureBox)f.Controls.Find("pb_karte", true)[0];
                    // The callback answers false until the picture box has an image, so the size
                    // is taken only from a loaded map.
                    if (pb.Image == null)
                    {
                        return false;
                    }
                    bild = pb.Image.Size;
                    Hilfe.Klicken(f, "Zurück");
                    return true;
                };
                Hilfe.Klicken(h, "Menü", "Karte");
                // The map must open without any message box.
                Assert.Empty(m.Texte);
            }
            // Die Größe der Bildbox beim Laden, bevor Mono das Menü abzieht
            Assert.Equal(new Size(240, 348), bild);
        }
    }
}

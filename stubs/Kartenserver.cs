// Stand-in für den statischen Kartenserver von Google Maps: ein kleiner HTTP-Server nur auf 127.0.0.1.
// Ein GET von .../staticmap?size=BxH&markers=Breite,Länge,Farbe liefert ein PNG (32 Bit RGBA) dieser Größe
// mit der Markierung in der Mitte und den Koordinaten darauf; alles andere 404.
// Das Programm erreicht ihn über den Proxy: http_proxy=http://127.0.0.1:PORT
// Aufruf: mono Stubs.exe PORT
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Kartenserver
{
    /// <summary>
    /// Only size and markers are read from the query. The Google Static Maps service also uses
    /// parameters such as center, zoom and maptype to pick the map section it draws, and all of
    /// them are ignored here. The picture is a plain background with a crosshair, a dot in the
    /// named colour and the coordinate text.
    /// </summary>
    public class Kartenserver
    {
        private TcpListener listener;

        public static void Main(string[] args)
        {
            Kartenserver server = new Kartenserver(int.Parse(args[0]));
            Console.WriteLine("Kartenserver auf 127.0.0.1:" + server.Port);
            server.Bedienen();
        }

        public Kartenserver(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        //Anfragen nacheinander beantworten, bis der Listener beendet wird
        public void Bedienen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                try
                {
                    antworten(client.GetStream());
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
                client.Close();
            }
        }

        public void Beenden()
        {
            listener.Stop();
        }

        private static void antworten(NetworkStream stream)
        {
            StreamReader r = new StreamReader(stream, Encoding.ASCII);
            string[] anfrage = r.ReadLine().Split(' ');
            while (r.ReadLine().Length > 0)
            {
            }
            // Über einen Proxy kommt die ganze URL, sonst nur der Pfad
            Uri uri = new Uri(new Uri("http://localhost/"), anfrage[1]);
            byte[] inhalt = new byte[0];
            string status = "404 Not Found";
            if (anfrage[0] == "GET" && uri.AbsolutePath.EndsWith("/staticmap"))
            {
                inhalt = karte(uri.Query.TrimStart('?'));
                status = "200 OK";
            }
            byte[] kopf = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: image/png\r\nContent-Length: " + inhalt.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(kopf, 0, kopf.Length);
            stream.Write(inhalt, 0, inhalt.Length);
        }

        //Das Bild zur Anfrage zeichnen
        private static byte[] karte(string query)
        {
            int breite = 256, hoehe = 256;
            string[] marker = new string[] { "", "", "red" };
            foreach (string teil in query.Split('&'))
            {
                string[] kv = teil.Split('=');
                if (kv[0] == "size")
                {
                    string[] groesse = kv[1].Split('x');
                    breite = int.Parse(groesse[0]);
                    hoehe = int.Parse(groesse[1]);
                }
                if (kv[0] == "markers")
                {
                    marker = Uri.UnescapeDataString(kv[1]).Split(',');
                }
            }
            using (Bitmap bild = new Bitmap(breite, hoehe, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bild))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.FromArgb(255, 214, 228, 196));
                int x = breite / 2, y = hoehe / 2;
                g.DrawLine(Pens.Gray, 0, y, breite, y);
                g.DrawLine(Pens.Gray, x, 0, x, hoehe);
                using (Brush b = new SolidBrush(Color.FromName(marker[2])))
                {
                    g.FillEllipse(b, x - 6, y - 6, 12, 12);
                }
                g.DrawString(marker[0] + ", " + marker[1], SystemFonts.DefaultFont, Brushes.Black, x + 8, y + 8);
                bild.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;

namespace GPSPosition
{
	/// <summary>
	/// Zusammenfassung für Karte.
	/// </summary>
	public class Karte : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mi_zurueck;
		private System.Windows.Forms.PictureBox pb_karte;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code
		/// <summary>
		/// Bereinigen der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mi_zurueck = new System.Windows.Forms.MenuItem();
            this.pb_karte = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mi_zurueck);
            // 
            // mi_zurueck
            // 
            this.mi_zurueck.Text = "Zurück";
            this.mi_zurueck.Click += new System.EventHandler(this.mi_zurueck_Click);
            // 
            // pb_karte
            // 
            this.pb_karte.BackColor = System.Drawing.Color.Transparent;
            this.pb_karte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_karte.Location = new System.Drawing.Point(0, 0);
            this.pb_karte.Name = "pb_karte";
            this.pb_karte.Size = new System.Drawing.Size(240, 348);
            this.pb_karte.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // Karte
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 348);
            this.ControlBox = false;
            this.Controls.Add(this.pb_karte);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Karte";
            this.Text = "Karte";
            this.Load += new System.EventHandler(this.Karte_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Kept from construction so the background worker can read them without touching the form.
        /// </summary>
        private double breitengrad;
        private double laengengrad;
        private Int32 XAufloesung;
        private Int32 YAufloesung;
        private Bitmap bit;
        private BackgroundWorker bw;

		public Karte(double breite, double laenge)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
            InitializeComponent();
            breitengrad = breite;
            laengengrad = laenge;
		}

        private void Karte_Load(object sender, EventArgs e)
        {
            // Picture box size is taken at load time so the requested map matches the docked area
            // in pixels.
            XAufloesung = pb_karte.Width;
            YAufloesung = pb_karte.Height;

            //Bei der Anzeige soll noch ein Hintergrund Thread die Karte laden:
            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = false;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(statische_karte_laden);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // The download runs off the UI thread; the form stays usable while it loads.
            bw.RunWorkerAsync();
        }

        //Ist der Hintergrundthread fertig, lade die Bitmap
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed download leaves the bitmap null, and the picture box then keeps showing no
            // image.
            if (bit != null)
            {
                pb_karte.Image = bit;
            }
        }

	    /// <summary>
		/// Statische Kartendarstellung von Google Maps
		/// </summary>
        public void statische_karte_laden(object sender, DoWorkEventArgs e) 
        {
            // The decimal comma of the current culture is replaced by a point, as the URL needs
            // it; e.g. 47,5 becomes 47.5.
            bit=GetImage("http://maps.google.com/staticmap?size="+XAufloesung+"x"+YAufloesung+"&maptype=hybrid&markers="+breitengrad.ToString().Replace(",", ".")+","+laengengrad.ToString().Replace(",", ".")+",blue&sensor=false");
        }

        //Laden der Bitmap über einen Stream
        private Bitmap GetImage(string url)
        { 
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // The response is closed afterwards, or its connection stays taken and later
                // requests wait for it; the copy keeps the image without the closed stream.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Bitmap geladen = new Bitmap(response.GetResponseStream()))
                {
                    return new Bitmap(geladen);
                }
            }
            catch 
            { 
                // On any failure a message box is shown, and this runs on the worker thread.
                MessageBox.Show("Bitte überprüfen Sie die Internetverbindung!","Verbindung fehlgeschlagen");
                return null; 
	        } 
        } 

        //Rücksprung zum Callingscreen
        private void mi_zurueck_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // Dropping the bitmap keeps a late worker completion from assigning an image to the
            // closed form.
            bit = null;
            Close();
        }
    }
}

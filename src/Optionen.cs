/*
 * Shows a settings form as a scrolling SenseSDK list, with combo boxes, check boxes, text boxes
 * and file pickers grouped under divider rows. On Load it creates a Konfiguration, calls Laden and
 * then builds the list, taking each item's starting value from that object. Every change handler
 * writes the new value straight into konfig. Nothing is persisted until "Speichern" calls
 * Speichern; "Zurück" closes with Cancel and skips it. A handler on the on-screen keyboard scrolls
 * the focused text box into view and scrolls back when the keyboard hides.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using StedySoft.SenseSDK.DrawingCE;
using Microsoft.WindowsMobile.PocketOutlook;
using StedySoft.SenseSDK;
namespace GPSPosition {
    public class Optionen : Form {
        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem mi_zurueck;
        private MenuItem mi_speichern;
        private SaveFileDialog sfd_textdatei;
        /// <summary>
        /// The list control is public, and all setting rows are added to it at run time in
        /// liste_fuellen rather than in InitializeComponent.
        /// </summary>
        public SenseListControl slc_optionen;
        /// <summary>
        /// The input panel is created with this.components, so it is released by Dispose together
        /// with the other components.
        /// </summary>
        private InputPanel sip;
        private SaveFileDialog sfd_kmldatei;
        /// <summary>
        /// The form creates this object itself in Optionen_Load. Every handler below writes into
        /// it, and it is public so it stays readable after the form closes.
        /// </summary>
        public GPSPosition.Konfiguration konfig;
        /// <summary>
        /// This holds how many pixels the list was scrolled up when the keyboard appeared, so the
        /// same amount can be scrolled back. Zero means there is nothing to undo.
        /// </summary>
        private int _sipOffset;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Die Felder und Funktionen initialisieren
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mi_zurueck = new System.Windows.Forms.MenuItem();
            this.mi_speichern = new System.Windows.Forms.MenuItem();
            this.sfd_textdatei = new System.Windows.Forms.SaveFileDialog();
            this.slc_optionen = new StedySoft.SenseSDK.SenseListControl();
            this.sip = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.sfd_kmldatei = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mi_zurueck);
            this.mainMenu1.MenuItems.Add(this.mi_speichern);
            // 
            // mi_zurueck
            // 
            this.mi_zurueck.Text = "Zurück";
            this.mi_zurueck.Click += new System.EventHandler(this.mi_zurueck_Click);
            // 
            // mi_speichern
            // 
            this.mi_speichern.Text = "Speichern";
            this.mi_speichern.Click += new System.EventHandler(this.mi_speichern_Click);
            // 
            // sfd_textdatei
            // 
            this.sfd_textdatei.FileName = "gpsposition.txt";
            this.sfd_textdatei.Filter = "Textdatei|*.txt";
            // 
            // slc_optionen
            // 
            this.slc_optionen.IsSecondaryScrollType = false;
            this.slc_optionen.Location = new System.Drawing.Point(0, 0);
            this.slc_optionen.Name = "slc_optionen";
            this.slc_optionen.ShowScrollIndicator = true;
            this.slc_optionen.Size = new System.Drawing.Size(240, 345);
            this.slc_optionen.TabIndex = 12;
            this.slc_optionen.TopIndex = 0;
            this.slc_optionen.Velocity = 0.55F;
            // 
            // sfd_kmldatei
            // 
            this.sfd_kmldatei.FileName = "gpsposition.kml";
            this.sfd_kmldatei.Filter = "KML-Datei|*.kml";
            // 
            // Optionen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 348);
            this.ControlBox = false;
            this.Controls.Add(this.slc_optionen);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Optionen";
            this.Text = "Optionen";
            this.Load += new System.EventHandler(this.Optionen_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Optionen() {
            // Only the designer setup runs here. The setting rows need konfig, which is not loaded
            // until the Load event.
            InitializeComponent();
        }

        /// <summary>
        /// Was beim öffnen gemacht wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Optionen_Load(object sender, EventArgs e) {
            this.BackColor = SenseColors.List_Background;
            // Laden must run before liste_fuellen, because every row copies its starting value
            // from konfig as it is built.
            this.konfig = new Konfiguration();
            this.konfig.Laden();
            if (this.konfig != null) {
                this.liste_fuellen();
            }
        }

        /// <summary>
        /// Die Liste mit Inhalten lädt
        /// </summary>
        private void liste_fuellen() {
            // These lines tune the list's touch scrolling. BeginUpdate is paired with EndUpdate at
            // the end of this method, so the rows are added as one batch.
            this.slc_optionen.MinimumMovement = 15;
            this.slc_optionen.ThreadSleep = 100;
            this.slc_optionen.Velocity = 0.9F;
            this.slc_optionen.Springback = 0.35F;
            this.slc_optionen.BeginUpdate();
            // Allgemeine Einstellungen
            this.slc_optionen.AddItem(new SensePanelDividerItem("allg", "Allgemeine Einstellungen"));
            // Each combo entry has a display text and a "Value:=" string. The handlers store
            // SelectedText, the display text, so values saved in konfig must equal a display text
            // exactly to be preselected when the form opens.
            SensePanelComboItem itm_formatgrad = new SensePanelComboItem("formatgrad");
            itm_formatgrad.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboSelectedIndexChanged);
            this.slc_optionen.AddItem(itm_formatgrad);
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Dezimal", "Value:=Dezimal"));
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Dezimalgrad", "Value:=Dezimalgrad"));
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Grad, Dezimalminute", "Value:=Grad, Dezimalminute"));
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Grad, Minute, Dezimalsekunde", "Value:=Grad, Minute, Dezimalsekunde"));
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Grad, Minute, Sekunde", "Value:=Grad, Minute, Sekunde"));
            itm_formatgrad.Items.Add(new SensePanelComboItem.Item("Schweizer Landeskoordinaten", "Value:=Schweizer Landeskoordinaten"));
            itm_formatgrad.LabelText = "Längen- und Breitengradformat:";
            // SelectedText is assigned after the handler was attached above.
            itm_formatgrad.SelectedText = this.konfig.Format;
            // The speed unit works the same way. The stored value is the label text, such as
            // "Kilometer pro Stunde (km/h)", not the short "Value:=" string.
            SensePanelComboItem itm_formatgesch = new SensePanelComboItem("formatgesch");
            itm_formatgesch.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboGeschwindigkeitSelectedIndexChanged);
            this.slc_optionen.AddItem(itm_formatgesch);
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Kilometer pro Stunde (km/h)", "Value:=km/h"));
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Seemeilen pro Stunde (kts)", "Value:=Knoten"));
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Meilen pro Stunde (mph)", "Value:=mph"));
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Mach (Schallgeschwindigkeit)", "Value:=Ma"));
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Meter pro Sekunde (ms)", "Value:=ms"));
            itm_formatgesch.Items.Add(new SensePanelComboItem.Item("Fuss pro Sekunde (fpsec)", "Value:=fpsec"));
            itm_formatgesch.LabelText = "Geschwindigkeitseinheit:";
            itm_formatgesch.SelectedText = this.konfig.Geschwindigkeits_format;
            SensePanelCheckboxItem chki = new SensePanelCheckboxItem("internetzugriff");
            chki.ButtonAnimation = true;
            chki.ProcessEntireButton = false;
            chki.PrimaryText = "Internetzugriff erlauben";
            chki.Enabled = true;
            // The status is set from konfig before OnStatusChanged is attached, so this initial
            // assignment cannot reach OnCheckboxStatusChanged. The secondary "Status:" line is
            // filled in only by that handler, so it first appears after a toggle.
            if (this.konfig.Internet_erlauben) {
                chki.Status = ItemStatus.On;
            } else {
                chki.Status = ItemStatus.Off;
            }
            chki.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(this.OnCheckboxStatusChanged);
            this.slc_optionen.AddItem(chki);
            // Speicherort der Datei
            this.slc_optionen.AddItem(new SensePanelDividerItem("sort", "Speicherort der Dateien"));
            // KML
            SensePanelItem itm_kml = new SensePanelItem("KML");
            itm_kml.ButtonAnimation = true;
            itm_kml.PrimaryText = "Speicherort der KML-Datei:";
            itm_kml.SecondaryText = this.konfig.KML_Speicherort;
            itm_kml.OnClick += new SensePanelItem.ClickEventHandler(kml_OnClick);
            this.slc_optionen.AddItem(itm_kml);
            // TXT-Datei
            SensePanelItem itm_txt = new SensePanelItem("TXT");
            itm_txt.ButtonAnimation = true;
            itm_txt.PrimaryText = "Speicherort der Textdatei:";
            itm_txt.SecondaryText = this.konfig.TXT_Speicherort;
            itm_txt.OnClick += new SensePanelItem.ClickEventHandler(txt_OnClick);
            this.slc_optionen.AddItem(itm_txt);
            // SMS-Einstellungen
            this.slc_optionen.AddItem(new SensePanelDividerItem("sms", "SMS Einstellungen"));
            // The SMS number is limited to 20 characters. TextChanged writes every edit into
            // konfig immediately.
            SensePanelTextboxItem itm_smsnr = new SensePanelTextboxItem("smsnr");
            itm_smsnr.LabelWidth = 25;
            itm_smsnr.ShowSeparator = true;
            itm_smsnr.LabelText = "SMS-Nummer:";
            itm_smsnr.Text = this.konfig.SMS_Nr;
            itm_smsnr.MaxLength = 20;
            itm_smsnr.TextChanged += new EventHandler(this.itm_smsnr_TextChanged);
            this.slc_optionen.AddItem(itm_smsnr);
            // MaxLength 160 holds the text to the length of a single SMS, matching the label.
            SensePanelTextboxItem itm_smst = new SensePanelTextboxItem("smstext");
            itm_smst.LabelWidth = 25;
            itm_smst.Height = 200;
            itm_smst.LabelText = "SMS Text (Max.160 Zeichen):";
            itm_smst.Multiline = true;
            itm_smst.ShowSeparator = true;
            itm_smst.Text = this.konfig.SMS_Text;
            itm_smst.MaxLength = 160;
            itm_smst.WordWrap = true;
            itm_smst.TextChanged += new EventHandler(this.itm_smst_TextChanged);
            this.slc_optionen.AddItem(itm_smst);
            // This uses the same pattern as the internet checkbox: status from konfig first,
            // handler attached afterwards.
            SensePanelCheckboxItem chks = new SensePanelCheckboxItem("smsvorschau");
            chks.ButtonAnimation = true;
            chks.ProcessEntireButton = false;
            chks.PrimaryText = "SMS vor dem versenden anzeigen";
            chks.Enabled = true;
            if (this.konfig.SMS_Vorschau) {
                chks.Status = ItemStatus.On;
            } else {
                chks.Status = ItemStatus.Off;
            }
            chks.OnStatusChanged += new SensePanelCheckboxItem.StatusEventHandler(this.OnCheckboxSMSStatusChanged);
            this.slc_optionen.AddItem(chks);
            // E-Mail Einstellungen
            this.slc_optionen.AddItem(new SensePanelDividerItem("mail", "E-Mail Einstellungen"));
            SensePanelComboItem itm_acc = new SensePanelComboItem("emailacc");
            itm_acc.OnSelectedIndexChanged += new SensePanelComboItem.SelectedIndexChangedEventHandler(OnComboAccountSelectedIndexChanged);
            this.slc_optionen.AddItem(itm_acc);
            // The e-mail accounts are read from a PocketOutlook session, which is disposed right
            // after the loop. Accounts named "ActiveSync" are left out. Each "Value:=" keeps the
            // account's original index, so the indices have gaps when an account is skipped. The
            // handler stores the account name, not that index.
            OutlookSession sess = new OutlookSession();
            for (var i = 0; i < sess.EmailAccounts.Count; i = i + 1) {
                if (sess.EmailAccounts[i].Name != "ActiveSync") {
                    itm_acc.Items.Add(new SensePanelComboItem.Item(sess.EmailAccounts[i].Name, "Value:=" + i.ToString()));
                }
            }
            sess.Dispose();
            itm_acc.LabelText = "E-Mail versenden über Account:";
            itm_acc.SelectedText = this.konfig.MailAccount;
            // The mail recipient, subject and body rows have no MaxLength, unlike the SMS rows.
            SensePanelTextboxItem itm_mailempf = new SensePanelTextboxItem("mailempf");
            itm_mailempf.LabelWidth = 25;
            itm_mailempf.ShowSeparator = true;
            itm_mailempf.LabelText = "Mail Empfänger:";
            itm_mailempf.Text = this.konfig.MailEmpfaenger;
            itm_mailempf.TextChanged += new EventHandler(this.itm_mailempf_TextChanged);
            this.slc_optionen.AddItem(itm_mailempf);
            SensePanelTextboxItem itm_mailbt = new SensePanelTextboxItem("mailbt");
            itm_mailbt.LabelWidth = 25;
            itm_mailbt.ShowSeparator = true;
            itm_mailbt.LabelText = "Mail Betreff:";
            itm_mailbt.Text = this.konfig.MailBetreff;
            itm_mailbt.TextChanged += new EventHandler(this.itm_mailbt_TextChanged);
            this.slc_optionen.AddItem(itm_mailbt);
            SensePanelTextboxItem itm_mailt = new SensePanelTextboxItem("mailtext");
            itm_mailt.LabelWidth = 25;
            itm_mailt.Height = 200;
            itm_mailt.LabelText = "Mail Text:";
            itm_mailt.Multiline = true;
            itm_mailt.ShowSeparator = true;
            itm_mailt.Text = this.konfig.MailText;
            itm_mailt.WordWrap = true;
            itm_mailt.TextChanged += new EventHandler(this.itm_mailt_TextChanged);
            this.slc_optionen.AddItem(itm_mailt);
            this.slc_optionen.EndUpdate();
            // SIP is enabled on the list's window handle. The EnabledChanged handler is attached
            // last, after all rows exist, because it reads the focused row.
            StedySoft.SenseSDK.SIP.Enable(slc_optionen.Handle);
            this.sip.EnabledChanged += new EventHandler(this.sip_EnabledChanged);
        }

        /// <summary>
        /// Welches Element gewählt wurde
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Index"></param>
        private void OnComboSelectedIndexChanged(object Sender, int Index) {
            if (Sender is StedySoft.SenseSDK.SensePanelComboItem) {
                // The chosen display text is stored as the coordinate format, not the item's
                // "Value:=" string.
                this.konfig.Format = (Sender as StedySoft.SenseSDK.SensePanelComboItem).SelectedText;
            }
        }

        /// <summary>
        /// Internet erlauben
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="Status"></param>
        private void OnCheckboxStatusChanged(object Sender, StedySoft.SenseSDK.ItemStatus Status) {
            if (Sender is StedySoft.SenseSDK.SensePanelCheckboxItem) {
                StedySoft.SenseSDK.SensePanelCheckboxItem chki = Sender as StedySoft.SenseSDK.SensePanelCheckboxItem;
                // This reads the item's own Status rather than the Status parameter. The same
                // value both labels the row and sets Internet_erlauben.
                chki.SecondaryText = string.Format("Status: {0}", chki.Status.Equals(StedySoft.SenseSDK.ItemStatus.On) ? "erlaubt" : "verboten");
                this.konfig.Internet_erlauben = chki.Status.Equals(StedySoft.SenseSDK.ItemStatus.On) ? true : false;
            }
        }

        /// <summary>
        /// Den Speicherort der KML-Datei austrägt
        /// </summary>
        /// <param name="Sender"></param>
        private void kml_OnClick(object Sender) {
            if (Sender is StedySoft.SenseSDK.SensePanelItem) {
                var itm = Sender as StedySoft.SenseSDK.SensePanelItem;
                // The path changes only when the dialog returns OK. Cancelling leaves both the row
                // text and konfig as they were.
                if (this.sfd_kmldatei.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    itm.SecondaryText = this.sfd_kmldatei.FileName;
                    this.konfig.KML_Speicherort = this.sfd_kmldatei.FileName;
                }
            }
        }

        /// <summary>
        /// Den Speicherort der Textdatei austrägt
        /// </summary>
        /// <param name="Sender"></param>
        private void txt_OnClick(object Sender) {
            if (Sender is StedySoft.SenseSDK.SensePanelItem) {
                var itm = Sender as StedySoft.SenseSDK.SensePanelItem;
                // This is the same as the KML picker, but uses sfd_textdatei and TXT_Speicherort.
                if (this.sfd_textdatei.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    itm.SecondaryText = this.sfd_textdatei.FileName;
                    this.konfig.TXT_Speicherort = this.sfd_textdatei.FileName;
                }
            }
        }

        private void OnComboGeschwindigkeitSelectedIndexChanged(object Sender, int Index) {
            if (Sender is StedySoft.SenseSDK.SensePanelComboItem) {
                this.konfig.Geschwindigkeits_format = (Sender as StedySoft.SenseSDK.SensePanelComboItem).SelectedText;
            }
        }

        /// <summary>
        /// Die gewünschten Einträge für SMS tätigen
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itm_smsnr_TextChanged(object Sender, EventArgs e) {
            if (Sender is StedySoft.SenseSDK.SensePanelTextboxItem) {
                this.konfig.SMS_Nr = (Sender as StedySoft.SenseSDK.SensePanelTextboxItem).Text;
            }
        }

        /// <summary>
        /// Den SMS-Text übernehmen
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itm_smst_TextChanged(object Sender, EventArgs e) {
            if (Sender is StedySoft.SenseSDK.SensePanelTextboxItem) {
                this.konfig.SMS_Text = (Sender as StedySoft.SenseSDK.SensePanelTextboxItem).Text;
            }
        }

        private void OnCheckboxSMSStatusChanged(object Sender, StedySoft.SenseSDK.ItemStatus Status) {
            if (Sender is StedySoft.SenseSDK.SensePanelCheckboxItem) {
                StedySoft.SenseSDK.SensePanelCheckboxItem chki = Sender as StedySoft.SenseSDK.SensePanelCheckboxItem;
                chki.SecondaryText = string.Format("Status: Vorschau {0}", chki.Status.Equals(StedySoft.SenseSDK.ItemStatus.On) ? "anzeigen" : "nicht anzeigen");
                this.konfig.SMS_Vorschau = chki.Status.Equals(StedySoft.SenseSDK.ItemStatus.On) ? true : false;
            }
        }

        private void OnComboAccountSelectedIndexChanged(object Sender, int Index) {
            if (Sender is StedySoft.SenseSDK.SensePanelComboItem) {
                this.konfig.MailAccount = (Sender as StedySoft.SenseSDK.SensePanelComboItem).SelectedText;
            }
        }

        /// <summary>
        /// Den Betreff für Mails ergänzen/ausfüllen
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itm_mailbt_TextChanged(object Sender, EventArgs e) {
            if (Sender is StedySoft.SenseSDK.SensePanelTextboxItem) {
                this.konfig.MailBetreff = (Sender as StedySoft.SenseSDK.SensePanelTextboxItem).Text;
            }
        }

        /// <summary>
        /// Den Mailtext ergänzen/ausfüllen
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itm_mailt_TextChanged(object Sender, EventArgs e) {
            if (Sender is StedySoft.SenseSDK.SensePanelTextboxItem) {
                this.konfig.MailText = (Sender as StedySoft.SenseSDK.SensePanelTextboxItem).Text;
            }
        }

        /// <summary>
        /// Die Empfänger der Mails ausfüllen/auswählen
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itm_mailempf_TextChanged(object Sender, EventArgs e) {
            if (Sender is StedySoft.SenseSDK.SensePanelTextboxItem) {
                this.konfig.MailEmpfaenger = (Sender as StedySoft.SenseSDK.SensePanelTextboxItem).Text;
            }
        }

        /// <summary>
        /// When the keyboard appears, the focused row's rectangle is moved into form coordinates by
        /// adding the list's top. If it is a text box whose bottom lies below the visible desktop,
        /// the list scrolls up by the overlap. For example, with a visible height of 188 and a
        /// bottom of 250, it scrolls by -62 and stores 62.
        /// </summary>
        private void sip_EnabledChanged(object sender, EventArgs e) {
            if (this.sip.Enabled) {
                SenseListControl.ISenseListItem sItem = this.slc_optionen.FocusedItem;
                // With no focused item the rectangle is empty. Since a null item is not a text
                // box, no scrolling happens.
                Rectangle rect = (sItem == null) ? Rectangle.Empty : sItem.ClientRectangle;
                rect.Offset(0, this.slc_optionen.Bounds.Top);
                if (sItem is SensePanelTextboxItem) {
                    if (rect.Bottom > this.sip.VisibleDesktop.Height) {
                        this._sipOffset = Math.Abs(this.sip.VisibleDesktop.Height - rect.Bottom);
                        this.slc_optionen.ScrollList(-this._sipOffset);
                        this.slc_optionen.Invalidate();
                    }
                }
            } else {
                // When the keyboard hides, the stored overlap is scrolled back down. The offset is
                // then reset, so a later keyboard event starts from zero.
                if (!this._sipOffset.Equals(0)) {
                    this.slc_optionen.ScrollList(this._sipOffset);
                    this.slc_optionen.Invalidate();
                }

                this._sipOffset = 0;
            }
        }

        /// <summary>
        /// Wird bestätigt wenn man zurück geht
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mi_zurueck_Click(object sender, EventArgs e) {
            // The form closes without calling Speichern. Edits already written into konfig stay
            // only in that in-memory object.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Wird bestätigt wenn man speichert
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mi_speichern_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
            // Speichern runs before Close, so the settings are persisted while the form is still
            // open.
            this.konfig.Speichern();
            this.Close();
        }
    }
}

// Stand-in für die UI-Bibliothek StedySoft.SenseSDK: kleine WinForms-Steuerelemente mit den Teilen,
// die Optionen und Hauptfenster aufrufen.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace StedySoft.SenseSDK
{
    public enum ItemStatus
    {
        Off,
        On
    }

    public enum SenseMessageBoxButtons
    {
        OK,
        YesNo
    }

    //Die Bildschirmtastatur des Telefons an die Liste hängen: auf dem Desktop nichts zu tun
    public static class SIP
    {
        public static void Enable(IntPtr handle)
        {
        }
    }

    //Eine rollbare Liste, die ihre Einträge in der Reihenfolge des Hinzufügens untereinander stapelt
    public class SenseListControl : FlowLayoutPanel
    {
        public interface ISenseListItem
        {
            Rectangle ClientRectangle { get; }
        }

        public bool IsSecondaryScrollType { get; set; }
        public bool ShowScrollIndicator { get; set; }
        public int TopIndex { get; set; }
        public float Velocity { get; set; }
        public int MinimumMovement { get; set; }
        public int ThreadSleep { get; set; }
        public float Springback { get; set; }

        public SenseListControl()
        {
            // Füllt das Fenster wie auf dem Telefon, wo das Menü nicht im Fenster liegt
            Dock = DockStyle.Fill;
            AutoScroll = true;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout(true);
        }

        public void AddItem(Control item)
        {
            item.Margin = Padding.Empty;
            item.Width = Width - SystemInformation.VerticalScrollBarWidth - 4;
            Controls.Add(item);
        }

        public ISenseListItem FocusedItem
        {
            get
            {
                foreach (Control c in Controls)
                {
                    if (c.ContainsFocus)
                    {
                        return c as ISenseListItem;
                    }
                }
                return null;
            }
        }

        public void ScrollList(int d)
        {
            AutoScrollPosition = new Point(0, -AutoScrollPosition.Y - d);
        }
    }

    //Eine Zeile mit einer Überschrift
    public class SensePanelDividerItem : Label, SenseListControl.ISenseListItem
    {
        public SensePanelDividerItem(string name, string text)
        {
            Name = name;
            Text = text;
            Height = 24;
            BackColor = Color.SteelBlue;
            ForeColor = Color.White;
            TextAlign = ContentAlignment.MiddleLeft;
        }
    }

    //Beschriftung über einer Auswahlliste
    public class SensePanelComboItem : Panel, SenseListControl.ISenseListItem
    {
        public delegate void SelectedIndexChangedEventHandler(object Sender, int Index);
        public event SelectedIndexChangedEventHandler OnSelectedIndexChanged;

        private Label beschriftung = new Label();
        private ComboBox liste = new ComboBox();

        public class Item
        {
            public string Text;
            public object Value;

            public Item(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public override string ToString()
            {
                return Text;
            }
        }

        public SensePanelComboItem(string name)
        {
            Name = name;
            Height = 50;
            liste.DropDownStyle = ComboBoxStyle.DropDownList;
            liste.Dock = DockStyle.Top;
            beschriftung.Dock = DockStyle.Top;
            Controls.Add(liste);
            Controls.Add(beschriftung);
            liste.SelectedIndexChanged += delegate
            {
                if (OnSelectedIndexChanged != null)
                {
                    OnSelectedIndexChanged(this, liste.SelectedIndex);
                }
            };
        }

        public ComboBox.ObjectCollection Items
        {
            get { return liste.Items; }
        }

        public string LabelText
        {
            get { return beschriftung.Text; }
            set { beschriftung.Text = value; }
        }

        //Der angezeigte Text des gewählten Eintrags; ein Text, den kein Eintrag hat, ändert nichts
        public string SelectedText
        {
            get { return liste.SelectedItem == null ? "" : liste.SelectedItem.ToString(); }
            set
            {
                for (int i = 0; i < liste.Items.Count; i++)
                {
                    if (liste.Items[i].ToString() == value)
                    {
                        liste.SelectedIndex = i;
                    }
                }
            }
        }
    }

    //Haupt- und Nebentext untereinander: die Grundlage von SensePanelCheckboxItem und SensePanelItem
    public class SensePanelTextItem : Panel, SenseListControl.ISenseListItem
    {
        protected Label haupttext = new Label();
        protected Label nebentext = new Label();

        public bool ButtonAnimation { get; set; }

        public SensePanelTextItem(string name)
        {
            Name = name;
            Height = 44;
            haupttext.Dock = DockStyle.Top;
            nebentext.Dock = DockStyle.Top;
            nebentext.ForeColor = Color.Gray;
            Controls.Add(nebentext);
            Controls.Add(haupttext);
        }

        public string PrimaryText
        {
            get { return haupttext.Text; }
            set { haupttext.Text = value; }
        }

        public string SecondaryText
        {
            get { return nebentext.Text; }
            set { nebentext.Text = value; }
        }
    }

    //Haupt- und Nebentext mit einem Kontrollkästchen
    public class SensePanelCheckboxItem : SensePanelTextItem
    {
        public delegate void StatusEventHandler(object Sender, ItemStatus Status);
        public event StatusEventHandler OnStatusChanged;

        private CheckBox kaestchen = new CheckBox();

        public bool ProcessEntireButton { get; set; }

        public SensePanelCheckboxItem(string name) : base(name)
        {
            kaestchen.Dock = DockStyle.Right;
            kaestchen.Width = 24;
            Controls.Add(kaestchen);
            kaestchen.CheckedChanged += delegate
            {
                if (OnStatusChanged != null)
                {
                    OnStatusChanged(this, Status);
                }
            };
        }

        public ItemStatus Status
        {
            get { return kaestchen.Checked ? ItemStatus.On : ItemStatus.Off; }
            set { kaestchen.Checked = value == ItemStatus.On; }
        }
    }

    //Haupt- und Nebentext, die auf einen Klick reagieren
    public class SensePanelItem : SensePanelTextItem
    {
        public delegate void ClickEventHandler(object Sender);
        public new event ClickEventHandler OnClick;

        public SensePanelItem(string name) : base(name)
        {
            EventHandler klick = delegate
            {
                if (OnClick != null)
                {
                    OnClick(this);
                }
            };
            Click += klick;
            haupttext.Click += klick;
            nebentext.Click += klick;
        }
    }

    //Beschriftung über einem Textfeld
    public class SensePanelTextboxItem : Panel, SenseListControl.ISenseListItem
    {
        private Label beschriftung = new Label();
        private TextBox feld = new TextBox();

        public int LabelWidth { get; set; }
        public bool ShowSeparator { get; set; }

        public SensePanelTextboxItem(string name)
        {
            Name = name;
            Height = 50;
            feld.Dock = DockStyle.Fill;
            beschriftung.Dock = DockStyle.Top;
            Controls.Add(feld);
            Controls.Add(beschriftung);
            feld.TextChanged += delegate
            {
                OnTextChanged(EventArgs.Empty);
            };
        }

        public string LabelText
        {
            get { return beschriftung.Text; }
            set { beschriftung.Text = value; }
        }

        public override string Text
        {
            get { return feld.Text; }
            set { feld.Text = value; }
        }

        public int MaxLength
        {
            get { return feld.MaxLength; }
            set { feld.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return feld.Multiline; }
            set { feld.Multiline = value; }
        }

        public bool WordWrap
        {
            get { return feld.WordWrap; }
            set { feld.WordWrap = value; }
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE
{
    public static class SenseColors
    {
        public static Color List_Background = Color.WhiteSmoke;
    }

    public static class SenseAPIs
    {
        //Zeigt eine WinForms-Meldung mit Text und Titel und gibt die Antwort zurück
        public static class SenseMessageBox
        {
            public static DialogResult Show(string text, string caption)
            {
                return MessageBox.Show(text, caption);
            }

            public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
            {
                return MessageBox.Show(text, caption, buttons == SenseMessageBoxButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK);
            }
        }
    }
}

// Stand-in für die Bildschirmtastatur des Telefons (Microsoft.WindowsCE.Forms.InputPanel).
// Ein Desktop hat keine: sie meldet sich nie offen, und der freie Bereich ist der Arbeitsbereich des Bildschirms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled
        {
            get { return false; }
        }

        public Rectangle VisibleDesktop
        {
            get { return Screen.PrimaryScreen.WorkingArea; }
        }

        //Wird nie ausgelöst, da die Tastatur nie aufgeht
        public event EventHandler EnabledChanged
        {
            add { }
            remove { }
        }
    }
}

/*
 * Runs the Hauptfenster form as the application's main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace GPSPosition
{
    //Oberste Klasse
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new Hauptfenster());
        }
    }
}

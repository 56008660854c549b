/*
 * Turns on visual styles, then runs Form1 until that window closes.
 */
using System;
using System.Windows.Forms;

namespace DISM_Tool
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}

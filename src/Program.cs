/*
 * Starts the WinForms application with a single Form1. The form is kept in the form field so other
 * code, such as InsimCore's hit-check handler, can reach it through GetForm.
 */
using System;
using System.Windows.Forms;

namespace MiroVik
{
    static class Program
    {
        public static Form1 form;
        public static Form1 GetForm() { return form; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(form = new Form1());
        }

    }
}

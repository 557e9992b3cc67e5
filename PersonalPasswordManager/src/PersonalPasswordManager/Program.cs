/*
 * Starts the Windows Forms app: it loads the stored users once, then repeats the login dialog
 * until a name and password match, runs the main window, and exits if the dialog is closed any
 * other way.
 */
using System;
using System.Windows.Forms;

namespace PersonalPasswordManager
{
    internal static class Program
    {
        /// <summary>
        ///  应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Loaded before the loop, so each retry checks against the same in-memory users.
            PersonalDataHelper.ZzPersonalDataHelper.LoadPersonalData();

            while (true)
            {
                Login aLogin = new Login();
                DialogResult result = aLogin.ShowDialog();

                if (result == DialogResult.OK)
                {
                    if (PersonalDataHelper.ZzPersonalDataHelper.Login(aLogin.ZzName, aLogin.ZzPWD))
                    {
                        Application.Run(new Form1());
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    break;
                }
            }
        }
    }
}

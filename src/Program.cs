/*
 * Entry point that loads saved settings into the shared Config and then runs the main form. Config
 * and Profiles are static state that other classes read through Program.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static class Program
{
    // Fields
    public static Settings Config = new Settings();

    public static List<Item> Profiles = new List<Item>();

    [STAThread]
    private static void Main()
    {
        Config.LoadSettings();

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }

    /// <summary>
    /// Shows the message form modally, returns its result and disposes the form after it closes.
    /// </summary>
    public static DialogResult ShowMessage(string Message)
    {
        using (MessageForm form = new MessageForm(Message))
        {
            return form.ShowDialog();
        }
    }
}

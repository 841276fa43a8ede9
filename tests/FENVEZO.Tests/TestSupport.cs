using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Shared helpers: a temporary folder, pumping the message loop, and reaching a form's private
/// controls and handlers as the form itself wires them.
/// </summary>
internal static class TestSupport
{
    public const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "fenvezo-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Deletes a folder made by a test, with any read-only files in it.
    /// </summary>
    public static void DeleteFolder(string folder)
    {
        if (!Directory.Exists(folder)) return;
        foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
        {
            File.SetAttributes(file, FileAttributes.Normal);
        }
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Points the program's data folders at a new temporary folder and starts from empty
    /// profiles and default settings, so that no file of another test is read.
    /// </summary>
    public static string NewData()
    {
        string data = NewFolder() + Path.DirectorySeparatorChar;
        Settings.ProfilesFolder = data + "Profiles" + Path.DirectorySeparatorChar;
        Settings.SettingsFolder = data + "Settings" + Path.DirectorySeparatorChar;
        Program.Profiles = new List<Item>();
        Program.Config = new Settings();
        return data;
    }

    /// <summary>
    /// A profile with the given find and replacement pairs, for the given extensions.
    /// </summary>
    public static Item Profile(string name, string[] extensions, params string[] pairs)
    {
        Item profile = new Item(name);
        profile.Extensions.AddRange(extensions);
        for (int index = 0; index < pairs.Length; index += 2)
        {
            ReplacementRule rule = new ReplacementRule();
            rule.SetFind(pairs[index]);
            rule.SetReplacement(pairs[index + 1]);
            profile.Rules.Add(rule);
        }
        return profile;
    }

    /// <summary>
    /// Writes the profiles as the program saves modified ones.
    /// </summary>
    public static void SaveProfiles(params Item[] profiles)
    {
        foreach (Item profile in profiles) profile.SetModified(true);
        RunToEnd(new ProfileSaver(new List<Item>(profiles)));
    }

    /// <summary>
    /// Opens the main window as the program starts it, and waits until its profiles are loaded.
    /// </summary>
    public static MainForm OpenMainWindow()
    {
        MainForm window = new MainForm();
        window.Show();
        ProfileLoader loader = Field<ProfileLoader>(window, "loader");
        PumpUntil(() => !loader.IsRunning());
        return window;
    }

    public static void DisposeForms()
    {
        foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
        {
            form.Dispose();
        }
    }

    /// <summary>
    /// Starts the worker and pumps until its Finished event, which it returns.
    /// </summary>
    public static FinishedEventArgs RunToEnd(WorkerBase worker)
    {
        FinishedEventArgs finished = null;
        worker.AddFinishedHandler((sender, e) => finished = e);
        worker.Start();
        PumpUntil(() => finished != null);
        return finished;
    }

    /// <summary>
    /// Runs the action when a form of type T opens, for modal dialogs that block the caller.
    /// The action must close the form; what it throws is thrown from Rethrow.
    /// </summary>
    public static ModalAction OnDialog<T>(Action<T> action) where T : Form
    {
        return new ModalAction(() =>
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is T && form.Visible) return form;
            }
            return null;
        }, form => action((T)form));
    }

    internal sealed class ModalAction
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private Exception error;

        public ModalAction(Func<Form> find, Action<Form> action)
        {
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                Form form = find();
                if (form == null) return;
                timer.Stop();
                try { action(form); }
                catch (Exception exception) { error = exception; form.Close(); }
            };
            timer.Start();
        }

        public void Rethrow()
        {
            timer.Dispose();
            if (error != null) throw new Exception("in the dialog", error);
        }
    }

    /// <summary>
    /// Pumps the message loop, where the workers' timers tick, until the condition holds.
    /// </summary>
    public static void PumpUntil(Func<bool> condition, int timeoutMs = 30000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out waiting for the message loop");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, Private).GetValue(owner);
    }

    public static object Call(object owner, string name, params object[] args)
    {
        try
        {
            return owner.GetType().GetMethod(name, Private).Invoke(owner, args);
        }
        catch (TargetInvocationException error)
        {
            // Thrown on with its own stack trace.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error.InnerException).Throw();
            throw;
        }
    }
}

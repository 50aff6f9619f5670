/*
 * Answers the modal windows that code under test opens, using a WinForms timer that checks every
 * 50 ms and acts on each visible form only once. Message boxes have their text added to Messages
 * and are closed with OK. Common dialogs get FolderToChoose or FilesToChoose through reflection on
 * non-public members, or are cancelled. Any other form is passed to OnForm after the current tick
 * ends. Static helpers read fields or call methods by name, create a unique temporary folder and
 * locate the sample data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace MELROTOR.Tests
{
    /// <summary>
    /// Answers the dialogs that the code under test opens (Mono's WinForms): message boxes are recorded and
    /// confirmed, folder and file dialogs get FolderToChoose / FilesToChoose (cancelled when null), other forms go to
    /// OnForm once per form. Create it on the test thread before the call.
    /// </summary>
    internal sealed class UiDriver : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public string FolderToChoose;
        public string[] FilesToChoose;
        /// <summary>Filter (1-based) chosen in a file dialog; 0 keeps the dialog's own.</summary>
        public int FilterToChoose;
        public Action<Form> OnForm;
        /// <summary>
        /// A WinForms timer ticks on the thread that created it, and only while a message loop
        /// runs, such as the one inside ShowDialog.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// A form stays visible for a moment after its result is set, so this list stops the next
        /// tick from answering it a second time.
        /// </summary>
        private readonly List<Form> handled = new List<Form>();
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public UiDriver()
        {
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            // The forms are copied first because setting DialogResult can close a form and change
            // OpenForms while it is being enumerated.
            List<Form> forms = new List<Form>();
            foreach (Form open in Application.OpenForms)
            {
                forms.Add(open);
            }
            foreach (Form f in forms)
            {
                if (!f.Visible || handled.Contains(f))
                {
                    continue;
                }
                Type t = f.GetType();
                if (t.FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    Messages.Add((string)t.GetField("msgbox_text", Any).GetValue(f));
                    handled.Add(f);
                    // Setting DialogResult on a modal form closes it, so its ShowDialog call
                    // returns OK.
                    f.DialogResult = DialogResult.OK;
                }
                else if (t.FullName == "System.Windows.Forms.CommonDialog+DialogForm")
                {
                    object dialog = t.GetField("owner", Any).GetValue(f);
                    // A folder browser gets FolderToChoose and any other dialog gets
                    // FilesToChoose; a null answer cancels the dialog.
                    object answer = dialog is FolderBrowserDialog ? (object)FolderToChoose : FilesToChoose;
                    handled.Add(f);
                    if (answer == null)
                    {
                        f.DialogResult = DialogResult.Cancel;
                    }
                    else if (dialog is FolderBrowserDialog)
                    {
                        typeof(FolderBrowserDialog).GetField("selectedPath", Any).SetValue(dialog, answer);
                        f.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        string[] files = (string[])answer;
                        // FilterToChoose 2 selects combo index 1, which is the second filter.
                        if (FilterToChoose > 0)
                        {
                            ((ComboBox)typeof(FileDialog).GetField("fileTypeComboBox", Any).GetValue(dialog)).SelectedIndex = FilterToChoose - 1;
                        }
                        ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog);
                        // A single file is typed as it is, while {"a.obs","b.obs"} becomes "a.obs"
                        // "b.obs", with each name in quotes.
                        name.Text = files.Length == 1 ? files[0] : "\"" + string.Join("\" \"", files) + "\"";
                        // The dialog's own open/save click handler is invoked, so the form's
                        // result comes from that handler and not from this code.
                        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    }
                }
                else if (OnForm != null)
                {
                    // The form is marked handled before the delayed callback runs, so a later tick
                    // does not dispatch it again.
                    handled.Add(f);
                    // after this tick, so that a dialog the form opens gets answered too
                    Form form = f;
                    f.BeginInvoke(new Action(() => OnForm(form)));
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// Looks up instance fields on the runtime type, public or not; a missing name makes
        /// GetField return null, and the call then throws.
        /// </summary>
        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>
        /// Has the same lookup rules as Field; args must match the parameters of the single method
        /// found with that name.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public static string NewFolder()
        {
            // The N format gives 32 hex digits with no hyphens, so each call creates a new folder;
            // nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "melrotor-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>The sample RINEX files beside the test assembly.</summary>
        public static string DataDir
        {
            // The path is built from the application base directory, not from the current working
            // directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); }
        }
    }
}

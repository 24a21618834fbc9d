using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ALPR.Tests
{
    public static class Ui
    {
        /// <summary>
        /// Runs the action on a new STA thread, as a program's UI thread, and rethrows its failure.
        /// </summary>
        public static void Run(Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception exception) { failure = exception; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>
        /// The "caption: text" of each message box that the action shows; each is closed as a
        /// user would close it; added to shown as they come, when it is given.
        /// </summary>
        public static List<string> MessageBoxes(Action action, List<string> shown = null)
        {
            shown = shown ?? new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in new List<Form>(EnumerateOpenForms()))
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        lock (shown) shown.Add(form.Text + ": " + text);
                        form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        private static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}

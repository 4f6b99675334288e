/*
 * Run, On, Find and Click let a test drive modal WinForms dialogs on its own thread. Run hooks one
 * handler to a 50 ms timer and to Application.Idle before calling open. That handler keeps firing
 * inside the modal loop that open starts, and it plays the steps built by On in order. Find and
 * Click reach controls by name at any depth inside a form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Program.Tests.Anonymization
{
    /// <summary>
    /// Opens a modal form and plays the user's part: each step runs, from the form's message loop, once a form of the
    /// step's type is the topmost open form. A failing step, or steps still waiting after a minute, close the forms and
    /// fail the run.
    /// </summary>
    public static class FormDriver
    {
        public static T Run<T>(Func<T> open, params Tuple<string, Action<Form>>[] steps)
        {
            // Only the step at the front can run, so a form matching a later step is ignored until
            // every earlier step has run.
            var pending = new Queue<Tuple<string, Action<Form>>>(steps);
            var watch = Stopwatch.StartNew();
            Exception failure = null;
            EventHandler tryStep = (sender, e) =>
            {
                // OpenForms lists forms in the order they were opened, so the last visible one is
                // the topmost. Hidden forms are skipped.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top == null || failure != null)
                {
                    return;
                }
                // Forms are matched by the short type name, without the namespace.
                if (pending.Count > 0 && top.GetType().Name == pending.Peek().Item1)
                {
                    var step = pending.Dequeue();
                    try
                    {
                        step.Item2(top);
                        // The stopwatch is never restarted, so the one-minute limit covers all
                        // steps together, not each step on its own.
                        return;
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                }
                else if (watch.Elapsed < TimeSpan.FromMinutes(1))
                {
                    return;
                }
                // Reached when a step throws or when the minute has run out. The message names
                // what was awaited and which form is on top.
                failure = failure ?? new TimeoutException("waiting for " + (pending.Count > 0 ? pending.Peek().Item1 : "the forms to close") + ", " + top.GetType().Name + " is open");
                // Copies the list before closing forms, since closing changes OpenForms. The
                // newest form is cancelled first, and setting DialogResult ends that form's modal
                // loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                {
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            // A Windows Forms timer ticks on the UI thread, so steps still run when Idle is not
            // raised.
            var timer = new Timer { Interval = 50 };
            timer.Tick += tryStep;
            Application.Idle += tryStep;
            timer.Start();
            try
            {
                T result = open();
                if (failure != null)
                {
                    // A step failure wins over any result that open returned.
                    throw new Exception("form step failed", failure);
                }
                if (pending.Count > 0)
                {
                    throw new Exception("forms closed before the step on " + pending.Peek().Item1);
                }
                return result;
            }
            finally
            {
                timer.Dispose();
                // Application.Idle is static, so without this the handler would keep firing during
                // later tests.
                Application.Idle -= tryStep;
            }
        }

        public static Tuple<string, Action<Form>> On(string formType, Action<Form> step)
        {
            return Tuple.Create(formType, step);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested containers too. Single throws unless exactly one control has the
            // name, and the cast throws if that control has another type.
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }
    }
}

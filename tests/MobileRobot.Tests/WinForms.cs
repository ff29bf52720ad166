/*
 * Reflection helpers and automatic dialog answerers for the UI tests. Call and Field walk from the
 * runtime type up through each base class, so private members declared on a base class are found
 * too. Answer polls the open forms on a Windows Forms timer, which only ticks while a message loop
 * runs, such as the modal loop of ShowDialog, so it must be started before the blocking call.
 * Parallel test runs are disabled for the assembly because every test shares Application.OpenForms
 * and the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileRobot.Tests
{
    /// <summary>Drives controls the way Windows Forms does: calls their protected handlers and reads their state.</summary>
    public static class WinForms
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// DeclaredOnly at each level means the most derived declaration wins; a type declaring
        /// several overloads of the name makes GetMethod throw an ambiguity error.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>
        /// A value not castable to T throws InvalidCastException; searching stops at the first type
        /// that declares the name.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static void Mouse(Control control, string handler, double x, double y)
        {
            // Coordinates round to the nearest pixel, with halves going to even: 10.5 becomes 10
            // and 11.5 becomes 12.
            Call(control, handler, new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(x), (int)Math.Round(y), 0));
        }

        public static T Find<T>() where T : Form
        {
            // Returns the most recently opened form of that type, or null if none is open.
            return Application.OpenForms.OfType<T>().LastOrDefault();
        }

        /// <summary>Answers the next modal window that the answer accepts; dispose the timer after the call that opens it.</summary>
        public static Timer Answer(Func<Form, bool> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // The open forms are copied to an array first, because the answer may close a form
                // and change the collection while it is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    if (form.Visible && answer(form)) { timer.Stop(); return; }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Answers the next message box with the given result and keeps its text.</summary>
        public static Timer AnswerMessage(DialogResult result, List<string> texts)
        {
            return Answer(form =>
            {
                // The message box form is matched by type name, and its text is read from its
                // private field before the result closes it.
                if (form.GetType().Name != "MessageBoxForm") return false;
                texts.Add(Field<string>(form, "msgbox_text"));
                form.DialogResult = result;
                return true;
            });
        }
    }
}

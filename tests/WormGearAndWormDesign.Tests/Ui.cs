/*
 * Reflection helpers reach the private fields, properties and handlers of the forms. Answer runs
 * an action while a WinForms timer polls the open forms on the same thread. It answers each
 * message box, records its text from a private field, and closes the other forms that the close
 * test picks. The timer fires only while the action pumps messages, for example inside a modal
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WormGearAndWormDesign.Tests
{
    /// <summary>Reaches the forms' private members and answers the modal boxes they open.</summary>
    internal static class Ui
    {
        /// <summary>
        /// The flags cover public and non-public, instance and static members alike.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal static T Field<T>(object o, string name)
        {
            // If no field has that name, GetField returns null and this throws, so a misspelt name
            // fails loudly.
            return (T)o.GetType().GetField(name, All).GetValue(o);
        }

        internal static object Prop(object o, string name)
        {
            return o.GetType().GetProperty(name, All).GetValue(o);
        }

        internal static string Text(object o, string control)
        {
            return Field<Control>(o, control).Text;
        }

        internal static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, All).Invoke(o, args);
        }

        internal static void Click(object o, string handler)
        {
            // Event handlers receive a null sender and EventArgs.Empty; handlers that read the
            // sender would fail.
            Call(o, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs the action; every message box it opens is answered with answer and its text
        /// returned; a form matching close is closed.
        /// </summary>
        internal static List<string> Answer(Action action, DialogResult answer = DialogResult.OK, Func<Form, bool> close = null)
        {
            var texts = new List<string>();
            var done = new HashSet<Form>();
            // A Forms timer ticks on the thread that runs the action, so a tick can only come
            // while a modal box or form is pumping messages.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The snapshot lets forms close during the loop without changing the list being
                // walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Each form is handled once, and forms not yet visible wait for a later tick.
                    if (done.Contains(f) || !f.Visible) continue;
                    // The message box is matched by its type name, and its text is read from its
                    // private msgbox_text field.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        done.Add(f);
                        texts.Add((string)f.GetType().GetField("msgbox_text", All).GetValue(f));
                        // Setting DialogResult ends the box's modal loop, so the action can go on.
                        f.DialogResult = answer;
                    }
                    else if (close != null && close(f))
                    {
                        done.Add(f);
                        f.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }
    }
}

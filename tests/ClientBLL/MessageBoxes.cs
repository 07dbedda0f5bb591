using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;

namespace Tests.ClientBLL
{
    /// <summary>
    /// Runs code on the UI thread while a timer there closes each message box it opens (under Mono
    /// a managed form) and keeps the box's text.
    /// </summary>
    public static class MessageBoxes
    {
        public static List<string> Closing(Action action)
        {
            List<string> texts = new List<string>();
            UiThread.Run(() =>
            {
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null && form.Visible)
                        {
                            texts.Add((string)text.GetValue(form));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    timer.Dispose();
                }
            });
            return texts;
        }
    }
}

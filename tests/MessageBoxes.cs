using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs a call that may show Windows Forms message boxes (under Xvfb), closes each one as it
/// appears and returns their texts. The text is read from Mono's message box form.
/// </summary>
static class MessageBoxes
{
    public static List<string> Closing(Action call)
    {
        List<string> texts = new List<string>();
        HashSet<Form> closed = new HashSet<Form>();
        bool done = false;
        Thread watcher = new Thread(() =>
        {
            while (!Volatile.Read(ref done))
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().Name != "MessageBoxForm" || !form.Visible || !closed.Add(form))
                        continue;
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (texts)
                        texts.Add((string)text.GetValue(form));
                    form.BeginInvoke(new Action(form.Close));
                }
                Thread.Sleep(20);
            }
        });
        watcher.IsBackground = true;
        watcher.Start();
        try
        {
            call();
        }
        finally
        {
            Volatile.Write(ref done, true);
            watcher.Join();
        }
        return texts;
    }
}

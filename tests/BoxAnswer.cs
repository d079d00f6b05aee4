using System;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the next message box opened on the calling thread, as a user would.
    /// </summary>
    internal static class BoxAnswer
    {
        public static IDisposable Next(DialogResult result)
        {
            int formsBefore = Application.OpenForms.Count;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count <= formsBefore)
                    return;
                timer.Stop();
                Application.OpenForms[Application.OpenForms.Count - 1].DialogResult = result;
            };
            timer.Start();
            return timer;
        }
    }
}

// Stands in for the host, the setup-authoring tool that loads the two plug-ins: it makes the calls the
// host makes, in the host's order, and prints what comes back.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CompileTimeTest;
using DemoLib;

namespace Example
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Any count other than four prints the usage line and exits without calling either
            // plug-in.
            if (args.Length != 4)
            {
                Console.WriteLine("usage: mono Example.exe MODULEFOLDER BUILDPATH STATE VARIABLES");
                return;
            }
            string moduleFolder = args[0], buildPath = args[1], state = args[2], variables = args[3];

            // The empty form gives a real window handle to pass as the host window; disposing it
            // at the end destroys that window.
            using (var hostWindow = new Form())
            {
                int window = hostWindow.Handle.ToInt32();
                Console.WriteLine("Host window: " + window);

                var ide = new Ide { ModuleFolder = moduleFolder };
                string newState = "";
                // The first call, without the dialog, only fills newState. The second shows the
                // dialog, and its result reports the answer: the tests expect 12 for OK and -1 for
                // Cancel.
                int result = ide.DesignTimeEdit((uint)window, state, ref newState, false);
                Console.WriteLine("DesignTimeEdit: " + result + ", newState = " + newState);
                result = ide.DesignTimeEdit((uint)window, state, ref newState, true);
                Console.WriteLine("DesignTimeEdit with dialog: " + result);

                string text = "";
                // The first call returns the needed length, 4 in the tests, for an empty text. A
                // string of that many spaces is then passed, and the second call fills it with the
                // text.
                text = new string(' ', ide.DesignTimeText(state, ref text));
                ide.DesignTimeText(state, ref text);
                Console.WriteLine("DesignTimeText: " + text);

                ide.AboutPlugIn(window);
                Console.WriteLine("AboutPlugIn: closed");

                string fetch = "";
                // With build true, the tests show every module file copied into buildPath and
                // fetch set to "True".
                bool built = ide.CompileTimeBuild(0, state, buildPath, true, ref fetch);
                Console.WriteLine("CompileTimeBuild: " + built + ", fetch = " + fetch);

                RunTimeCallback progress = (position, progressText) =>
                {
                    Console.WriteLine("Progress: " + position + " " + progressText);
                    // The callback prints each report and always returns true.
                    return true;
                };
                // The callback travels as an int, which holds a function pointer only in a 32-bit process.
                int callback = IntPtr.Size == 4 ? Marshal.GetFunctionPointerForDelegate(progress).ToInt32() : 0;
                var plugin = new pluginclass();
                int returnVal = -1;
                string newval = "";
                // The first call returns the length of the value, 19 for "New value from .Net",
                // and leaves newval unchanged. The second call writes the value.
                result = plugin.RunTimeExecute(window, variables, state, callback, ref returnVal, ref newval, true);
                Console.WriteLine("RunTimeExecute first: " + result + ", returnVal = " + returnVal);
                plugin.RunTimeExecute(window, variables, state, callback, ref returnVal, ref newval, false);
                Console.WriteLine("RunTimeExecute second: newval = " + newval);
                // Only a raw pointer to the delegate was handed out, so this keeps it from being
                // collected until both calls have finished.
                GC.KeepAlive(progress);
            }
        }
    }
}

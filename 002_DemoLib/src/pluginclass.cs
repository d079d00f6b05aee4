using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace DemoLib
{
    [Guid("9C7B484A-EFE1-45B2-ADE6-042601741914")]
    [ComVisible(true)]
    public class pluginclass
    {
        /// <summary>
        /// Carries the value prepared on the first call to the second one, so both calls must reach
        /// the same instance.
        /// </summary>
        private string _newValue = "";

        /// <summary>
        /// RunTimeExecute method called by the host application's runtime formula functions.
        /// </summary>
        /// <param name="window">The current window</param>
        /// <param name="variables">The "FormulaVariables" alldata field value</param>
        /// <param name="state">The session state</param>
        /// <param name="callback">A pointer to a callback function used to report progress;
        ///                        if the pointer is null then no callback has been registered</param>
        /// <param name="returnVal">Indicates if the result of the formula is Success of an error happened</param>
        /// <param name="newval">The new value of the returned value</param>
        /// <param name="firstiteration">True on the first call, false on the second one</param>
        /// <returns>
        /// <para>On the first iteration the length of the new value, otherwise 0</para>
        /// </returns>
        public int RunTimeExecute(int window, string variables, string state, int callback, ref int returnVal,
                                  ref string newval, bool firstiteration)
        {
            if (firstiteration)
            {
                MessageBox.Show("We are inside of the net assembly, it is the first iteration\nvariables=\"" + variables +
                                "\"\nstate=\"" + state + "\"");

                // Zero means no callback was registered, so progress reporting is skipped
                // entirely.
                if (callback != 0)
                {
                    // The callback arrives as an int, so on a 64-bit process a pointer would not
                    // fit.
                    IntPtr callbackPointer = new IntPtr(callback);
                    RunTimeCallback runTimeCallback =
                        (RunTimeCallback)Marshal.GetDelegateForFunctionPointer(callbackPointer, typeof(RunTimeCallback));
                    runTimeCallback(0, "Initialize");
                    Thread.Sleep(1000);
                    runTimeCallback(50, "Half");
                    Thread.Sleep(1000);
                    runTimeCallback(100, "Finalize");
                }

                _newValue = "New value from .Net";
                returnVal = 0;

                // Returning the length lets the host size a buffer before the second call; for
                // "New value from .Net" it returns 19.
                return _newValue.Length;
            }

            MessageBox.Show("We are inside of the net assembly, it is the second iteration\nvariables=\"" + variables +
                            "\"\nstate=\"" + state + "\"");
            // Only the second call assigns newval; the first leaves the caller's string unchanged.
            newval = _newValue;

            return 0;
        }
    }

    /// <summary>
    /// A fixed Guid keeps the delegate's COM identity stable across rebuilds.
    /// </summary>
    [Guid("AD7144BF-3730-46F5-A5B6-DDA760575C61")]
    [ComVisible(true)]
    public delegate bool RunTimeCallback(int smartPosition, string text);
}

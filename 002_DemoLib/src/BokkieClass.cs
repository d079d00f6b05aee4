/*
 * A COM-visible class answers a two-phase call: the first call optionally reports progress through
 * a native callback, stores a string and returns its length, and later calls return that string
 * through newval.
 */
using System;
using System.Runtime.InteropServices;

namespace DemoLib {
	[Guid("A6EC0E17-F170-4ED9-ABB1-60A22EF90551")]
	[ComVisible(true)]
	public class BokkieClass {
		/// <summary>
		/// Stays empty until a first-iteration call stores the string.
		/// </summary>
		private string _newValue = "";

		public int RunTimeExecute(UInt32 window, string variables, string state, int callback, 
			ref int returnVal, ref string newval, bool firstiteration)
		{
			if (firstiteration)
			{
				// Zero means no callback; otherwise progress 0, 50 and 100 is reported about a
				// second apart.
				if (callback != 0)
				{
					IntPtr callbackPtr = new IntPtr(callback);
					RunTimeCallback d = (RunTimeCallback)Marshal.GetDelegateForFunctionPointer(callbackPtr, typeof(RunTimeCallback));
					d(0, "Initialize");
					System.Threading.Thread.Sleep(1000);
					d(50, "Half");
					System.Threading.Thread.Sleep(1000);
					d(100, "Finalize");
				}
				_newValue = "New value from .Net";
				returnVal = 0;
				// Only the length (19) is returned here; newval is left unchanged on this pass.
				return _newValue.Length;
			}

			newval = _newValue;
			return 0;
		}
	}
}

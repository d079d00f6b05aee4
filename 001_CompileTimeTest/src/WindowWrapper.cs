/*
 * Wraps an int window handle as an IWin32Window, converting it to IntPtr, so Windows Forms dialogs
 * can use it as their owner.
 */
using System;
using System.Windows.Forms;

namespace CompileTimeTest
{
	public class WindowWrapper : IWin32Window
	{
		private readonly int _hwnd;

		public WindowWrapper(int handle)
		{
			_hwnd = handle;
		}

		#region IWin32Window Members

		public IntPtr Handle
		{
			get { return (IntPtr) _hwnd; }
		}

		#endregion
	}
}

/*
 * Exposes a class to COM under a fixed GUID whose methods answer design-time and build-time calls.
 * They show message boxes, return fixed strings through ref parameters and return length or status
 * codes. When a build is requested, they copy a fixed list of files from ModuleFolder into
 * BuildPath, so ModuleFolder must be set before CompileTimeBuild runs.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.IO;

namespace CompileTimeTest
{
    [Guid("9C7B484A-EFE1-45B2-ADE6-042601741914"), ComVisible(true)]
    public class Ide
    {
        private const string TestString = "SampleStatus";
        public string ModuleFolder { get; set; }

        #region IInstallAwareDesignTimePlugIn Members

        /// <summary>
        /// With a dialog, returns -1 on Cancel, otherwise the length of TestString (12), and leaves
        /// newState unchanged. Without a dialog, newState becomes TestString and 0 is returned.
        /// </summary>
        public int DesignTimeEdit(uint window, string state, ref string newState, bool displayDialog)
        {
            if(displayDialog)
            {
                var dialogResult = MessageBox.Show("Test");
                if (dialogResult == DialogResult.Cancel)
                    return -1;
                return TestString.Length;
            }
            else
            {
                newState = TestString;
                return 0;
            }            
        }

        /// <summary>
        /// Empty or null text is left as is and 4, the length of "Text", is returned. Otherwise
        /// text is replaced by "Text" and 0 is returned.
        /// </summary>
        public int DesignTimeText(string state, ref string text)
        {
            if (String.IsNullOrEmpty(text))
                return "Text".Length;
            text = "Text";
            return 0;
        }

        public void AboutPlugIn(int window)
        {
            // WindowWrapper lets the caller's int handle act as the message box owner.
            MessageBox.Show(new WindowWrapper( window), "An InstallAware plug-in");
        }

        public bool CompileTimeBuild(
								int MSIHandle,
								string State,
								string BuildPath,
								bool Build,
								ref string Fetch)
            {


            //Please Note: .Net messagebox will work only in DesignTime.
            MessageBox.Show("We are in the net assembly.\n" +
                            "CompileTimeBuild(\nState = \"" + State +
                            "\"\nBuildPath = \"" + BuildPath +
                            "\"\nBuild = " + Build + 
							"\n\n\nModuleFolder  = \"" + ModuleFolder + "\"");

            Fetch = "True";

            // Fetch is already "True" here, even when Build is false and nothing is copied.
            if (Build != false)
            {
                string[] files = new [] { "CompileTimeTest.dll",        "DemoLib.dll",
                                          "DesignTime_NetBridge.dll",   "DesignTime_NetBridge.ini", 
                                          "RunTime_NetBridge.dll",      "RunTime_NetBridge.ini",
                                          "RunTimeNetBridge_debug.dll", "RunTimeNetBridge_debug.ini" };

                foreach (var fileName in files)
                {
                    // Paths are plain concatenation, so both folders need a trailing separator.
                    // File.Copy overwrites existing targets; a missing source throws and stops the
                    // loop after earlier copies.
                    var source = ModuleFolder + fileName;
                    var target = BuildPath + fileName;
                    File.Copy(source, target, true);
                }
            }
            return true;
        }

        #endregion
    }
}

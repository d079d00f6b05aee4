/*
 * Checks the two-call protocol of RunTimeExecute on pluginclass and on BokkieClass, both run
 * without a callback (0). The first call returns the value's length and sets returnVal to 0. The
 * second call writes the value itself into newval.
 */
using System.Windows.Forms;
using DemoLib;
using Xunit;

namespace Tests
{
    public class PluginclassTests
    {
        [Fact]
        public void RunTimeExecuteReturnsTheLengthFirstAndTheValueOnTheSecondCall()
        {
            var plugin = new pluginclass();
            int returnVal = -1;
            string newval = "untouched";

            // pluginclass opens a message box on each call, so each call has one answered OK.
            using (BoxAnswer.Next(DialogResult.OK))
                Assert.Equal(19, plugin.RunTimeExecute(0, "variables", "state", 0, ref returnVal, ref newval, true));
            Assert.Equal(0, returnVal);
            // The sizing call must leave newval untouched; only the second call writes it.
            Assert.Equal("untouched", newval);

            using (BoxAnswer.Next(DialogResult.OK))
                Assert.Equal(0, plugin.RunTimeExecute(0, "variables", "state", 0, ref returnVal, ref newval, false));
            Assert.Equal("New value from .Net", newval);
        }

        [Fact]
        public void BokkieClassRunsWithoutACallback()
        {
            var plugin = new BokkieClass();
            int returnVal = -1;
            string newval = "";

            // No box is answered here, so the test would hang if BokkieClass opened one. Its
            // numbers match pluginclass: 19, the length of "New value from .Net", then 0.
            Assert.Equal(19, plugin.RunTimeExecute(0, "variables", "state", 0, ref returnVal, ref newval, true));
            Assert.Equal(0, returnVal);
            Assert.Equal(0, plugin.RunTimeExecute(0, "variables", "state", 0, ref returnVal, ref newval, false));
            Assert.Equal("New value from .Net", newval);
        }
    }
}

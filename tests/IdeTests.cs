/*
 * Exercises Ide's design-time members with no host: DesignTimeEdit with and without its dialog,
 * the two-call protocol of DesignTimeText, and the AboutPlugIn box. BoxAnswer closes each dialog
 * with a chosen result, so no test waits for a user.
 */
using System.Windows.Forms;
using CompileTimeTest;
using Xunit;

namespace Tests
{
    public class IdeTests
    {
        [Fact]
        public void DesignTimeEditWithoutDialogSetsTheSampleStatus()
        {
            string newState = "old";
            Assert.Equal(0, new Ide().DesignTimeEdit(0, "state", ref newState, false));
            Assert.Equal("SampleStatus", newState);
        }

        [Theory]
        [InlineData(DialogResult.OK, 12)]
        [InlineData(DialogResult.Cancel, -1)]
        public void DesignTimeEditWithDialogReturnsByTheAnswer(DialogResult answer, int expected)
        {
            string newState = "old";
            // OK gives 12 and Cancel gives -1, and in both cases newState keeps its old value.
            using (BoxAnswer.Next(answer))
                Assert.Equal(expected, new Ide().DesignTimeEdit(0, "state", ref newState, true));
            Assert.Equal("old", newState);
        }

        [Fact]
        public void DesignTimeTextGivesTheLengthForAnEmptyTextElseTheText()
        {
            var ide = new Ide();
            string text = "";
            // An empty text asks only for the size: the call returns 4 and leaves text empty.
            Assert.Equal(4, ide.DesignTimeText("state", ref text));
            Assert.Equal("", text);

            // A buffer of four spaces is then filled with "Text" and the call returns 0.
            text = "    ";
            Assert.Equal(0, ide.DesignTimeText("state", ref text));
            Assert.Equal("Text", text);
        }

        [Fact]
        public void AboutPlugInShowsItsBoxOverTheHostWindow()
        {
            // A real form supplies a valid window handle to own the box.
            using (var hostWindow = new Form())
            {
                int window = hostWindow.Handle.ToInt32();
                using (BoxAnswer.Next(DialogResult.OK))
                    new Ide().AboutPlugIn(window);
            }
        }
    }
}

/*
 * Checks what ShowForm sets up before any input: the line, process and station shown, the window
 * title, and that every input field is disabled when the station configuration names station 0.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void ShowFormOpensThePackingWindowWithTheStation()
        {
            using (var station = new Station())
            {
                station.Open();
                Assert.Equal("LINE-A", station.Text("labLine"));
                Assert.Equal("Inner Box Packing", station.Text("labProcess"));
                Assert.Equal("PKO-A01", station.Text("labStation"));
                // The title joins the module name and the function name from the user's
                // ModuleFunction row.
                Assert.Equal("Packing:Inner Box Packing by W/O", station.Window.Text);
                Assert.True(station.Get<TextBox>("txtWO").Enabled);
            }
        }

        [Fact]
        public void StationZeroDisablesTheFields()
        {
            using (var station = new Station())
            {
                // The configuration is written into the program's folder before Open, so the
                // window reads StationID 0.
                File.WriteAllText(Path.Combine(Application.StartupPath, "MKTClient.cfg"), "<MKTClient><Packing_Station><StationID>0</StationID></Packing_Station></MKTClient>");
                station.Open();
                Assert.False(station.Get<TextBox>("txtWO").Enabled);
                Assert.False(station.Get<TextBox>("txtInnerbox").Enabled);
                Assert.False(station.Get<TextBox>("txtSN").Enabled);
            }
        }
    }
}

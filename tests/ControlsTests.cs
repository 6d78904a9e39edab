/*
 * Renders each custom control into a bitmap on the shared UI thread and checks single pixels for
 * its drawing. A third test sends a statistics message to a local server and polls that server's
 * request log.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using Xunit;

namespace smartUpdate.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void BottomBarDrawsAOnePixelLineOnItsTopEdge()
        {
            Bitmap bitmap = new Bitmap(100, 40);
            UiThread.Run(() =>
            {
                BottomBar bar = new BottomBar();
                bar.Width = 100;
                bar.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 40));
            });
            // Row 0 carries the line colour and row 1 the plain background, so the line is exactly
            // one pixel high.
            Assert.Equal(Color.FromArgb(223, 223, 223).ToArgb(), bitmap.GetPixel(50, 0).ToArgb());
            Assert.Equal(Color.FromArgb(240, 240, 240).ToArgb(), bitmap.GetPixel(50, 1).ToArgb());
        }

        [Fact]
        public void SeperatorDrawsItsLineFromTheCaptionToTheRightEdgeAtHalfHeight()
        {
            Bitmap bitmap = new Bitmap(200, 20);
            UiThread.Run(() =>
            {
                Seperator seperator = new Seperator();
                seperator.Text = "Hinweise";
                seperator.Size = new Size(200, 20);
                seperator.SeperatorColor = Color.Red;
                seperator.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 20));
            });
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(190, 10).ToArgb());
            // Red appears only at half height (y 10 of 20) and right of the caption, not above the
            // line or under the text.
            Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(190, 5).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(2, 10).ToArgb());
        }

        [Fact]
        public void StatisticsMessageArrivesAsOneGet()
        {
            using (TestServer server = new TestServer())
            {
                UpdateSystemStatistics.SendMessage(server["stats?app=test"]);
                // The query string is not logged, because the server records only the absolute
                // path, so "stats?app=test" appears as "GET /stats"; polling for up to ten seconds
                // allows for the send finishing later.
                Assert.True(SpinWait.SpinUntil(() => server.Requests.Contains("GET /stats"), 10000));
            }
        }
    }
}

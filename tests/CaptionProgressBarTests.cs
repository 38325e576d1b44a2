/*
 * Checks CaptionProgressBar's painting pixel by pixel. Each case puts the bar and a plain
 * ProgressBar of the same size and range on a shown form, draws the expected caption onto the
 * plain one with TextRenderer, captures both from the screen and requires them to match. For 50 of
 * 200 the caption is "25% ( 50 / 200 )", while a value of 0 gives just "0%", even with a maximum
 * of 0.
 */
using System.Drawing;
using System.Windows.Forms;
using checkWebURL.Libs;
using Xunit;

namespace checkWebURL.Libs.Tests
{
    public class CaptionProgressBarTests
    {
        private static Bitmap Capture(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (var gr = Graphics.FromImage(bitmap))
                gr.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
            return bitmap;
        }

        [Fact]
        public void DrawsCaption()
        {
            var cases = new[] {
                new { Maximum = 200, Value = 50, Caption = "25% ( 50 / 200 )" },
                new { Maximum = 200, Value = 0, Caption = "0%" },
                new { Maximum = 0, Value = 0, Caption = "0%" } };
            foreach (var c in cases)
            {
                using (var form = new Form())
                {
                    var bar = new CaptionProgressBar { Location = new Point(0, 0), Size = new Size(240, 24) };
                    var plain = new ProgressBar { Location = new Point(0, 40), Size = bar.Size };
                    foreach (var b in new ProgressBar[] { bar, plain })
                    {
                        b.Maximum = c.Maximum;
                        b.Value = c.Value;
                        form.Controls.Add(b);
                    }
                    form.Show();
                    form.Refresh();
                    // Refresh and DoEvents let both bars paint before the capture.
                    Application.DoEvents();
                    Bitmap actual = Capture(bar);
                    using (var gr = plain.CreateGraphics())
                        TextRenderer.DrawText(gr, c.Caption, bar.Font, plain.ClientRectangle, SystemColors.ControlText,
                            TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    Bitmap expected = Capture(plain);
                    for (int x = 0; x < actual.Width; x++)
                        for (int y = 0; y < actual.Height; y++)
                            Assert.True(expected.GetPixel(x, y) == actual.GetPixel(x, y), c.Caption + " differs at " + x + "," + y);
                }
            }
        }
    }
}

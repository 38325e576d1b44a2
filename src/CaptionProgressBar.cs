/*
 * Draws a centered text caption over the progress bar after each native paint, showing the percent
 * complete and, once Value is positive, the value out of Maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace checkWebURL.Libs
{
    public class CaptionProgressBar : ProgressBar
    {
        private int WM_PAINT = 0x000F;

        [System.Security.Permissions.SecurityPermission(
        System.Security.Permissions.SecurityAction.Demand,
        Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // The base paint runs first so the caption lands on top of the bar instead of being
            // painted over.
            base.WndProc(ref m);

            String Caption = "";
            if (m.Msg == WM_PAINT)
            {
                if (this.Maximum > 0)
                {
                    // For example, Minimum 0, Maximum 200 and Value 50 give 0.25, so the caption
                    // is "25% ( 50 / 200 )"; the int cast truncates the percentage.
                    double db_Percentage = ((double)(this.Value - this.Minimum) / (this.Maximum - this.Minimum));
                    Caption = String.Format("{0}%", (int)(db_Percentage * 100));
                    if (this.Value > 0)
                        Caption += " ( " + this.Value + " / " + this.Maximum + " )";
                }
                else
                {
                    Caption = "0%";
                }
                TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

                // The Graphics from CreateGraphics is disposed right after drawing.
                Graphics gr = CreateGraphics();
                TextRenderer.DrawText(gr, Caption, Font, this.ClientRectangle,
                   SystemColors.ControlText, flags);
                gr.Dispose();
            }
        }
    }
}

/*
 * Copies a shared file name into a WinForms label once per second for a set number of ticks,
 * switching onto the UI thread when needed, then sets the name to "Done".
 */
using System;
using System.Windows.Forms;

namespace Setup
{
    public class StatusThead
    {
        public int repetitions = 1000;
        public void runme()
        {
            for (int i = 0; i < repetitions; i++)
            {
                System.Threading.Thread.Sleep(1000);
                if (outputLabel.InvokeRequired)
                {
                    // Invoke waits until the UI thread has applied the text, and continue skips
                    // the direct assignment below.
                    outputLabel.Invoke(new MethodInvoker(delegate { outputLabel.Text = currentfile; outputLabel.Invalidate(); }));
                    continue;
                }
                outputLabel.Text = currentfile;
                outputLabel.Invalidate();
            }
            currentfile = "Done";
        }
        public String currentfile = "";
        public Label outputLabel;
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace ShellPart
{
    /// <summary>
    /// Shows the help picture of a step as a modal window; the caller goes on when it is closed.
    /// </summary>
    public class frmPreview : Form
    {
        public frmPreview(Image iImg)
        {
            PictureBox picHelp = new PictureBox();
            picHelp.Image = iImg;
            picHelp.SizeMode = PictureBoxSizeMode.AutoSize;
            this.Controls.Add(picHelp);
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Text = "Hilfe";
        }
    }
}

/*
 * Shows a bitmap at its natural size in a scrollable window of the given client size, centred on
 * its owner. Clicking the picture sets DialogResult to OK, which closes the form when it is shown
 * with ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Hippo.Controls.Form
{
    /// <summary>
    /// 확대한 차트 이미지. A click closes it with OK.
    /// </summary>
    public class ExpantionForm : System.Windows.Forms.Form
    {
        public ExpantionForm(int width, int height, Bitmap image)
        {
            Text = "돋보기";
            ClientSize = new Size(width, height);
            StartPosition = FormStartPosition.CenterParent;
            AutoScroll = true;
            PictureBox picture = new PictureBox();
            picture.Image = image;
            // AutoSize lets the picture grow past the client area, and AutoScroll then adds scroll
            // bars.
            picture.SizeMode = PictureBoxSizeMode.AutoSize;
            picture.Click += delegate { DialogResult = DialogResult.OK; };
            Controls.Add(picture);
        }
    }
}

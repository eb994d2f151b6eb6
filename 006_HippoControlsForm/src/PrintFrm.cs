/*
 * Modal dialog for the title and memo of a PrintInfo. The text boxes start from the object's
 * current values. OK copies the edits back into that same object, while Cancel, Esc or closing the
 * window leaves it unchanged. Pritinfo returns the object that was passed in, so the caller sees
 * the edits through either reference.
 */
using System.Windows.Forms;

namespace Hippo.Controls.Form
{
    /// <summary>
    /// 인쇄 제목과 메모를 편집한다.
    /// </summary>
    public class PrintFrm : System.Windows.Forms.Form
    {
        private PrintInfo m_printInfo;
        private TextBox txtTitle = new TextBox();
        private TextBox txtMemo = new TextBox();

        public PrintFrm(PrintInfo info)
        {
            m_printInfo = info;
            Text = "인쇄";
            ClientSize = new System.Drawing.Size(320, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;

            Label lblTitle = new Label();
            lblTitle.Text = "제목";
            lblTitle.SetBounds(10, 12, 50, 20);
            txtTitle.SetBounds(60, 10, 250, 21);
            txtTitle.Text = info.TitleText;
            Label lblMemo = new Label();
            lblMemo.Text = "메모";
            lblMemo.SetBounds(10, 42, 50, 20);
            txtMemo.SetBounds(60, 40, 250, 130);
            // AcceptsReturn stays false, so Enter in the memo presses OK; Ctrl+Enter inserts a
            // line break.
            txtMemo.Multiline = true;
            txtMemo.Text = info.Memo;

            Button btnOk = new Button();
            btnOk.Text = "확인";
            btnOk.SetBounds(150, 185, 75, 25);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += new System.EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "취소";
            btnCancel.SetBounds(235, 185, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { lblTitle, txtTitle, lblMemo, txtMemo, btnOk, btnCancel });
            AcceptButton = btnOk;
            // Esc acts like Cancel and closes the dialog without running the OK handler.
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Only this handler writes back, and both fields are overwritten together, even when
            // only one was edited.
            m_printInfo.TitleText = txtTitle.Text;
            m_printInfo.Memo = txtMemo.Text;
        }

        /// <summary>
        /// This is the same instance given to the constructor, not a copy.
        /// </summary>
        public PrintInfo Pritinfo
        {
            get { return m_printInfo; }
        }
    }
}

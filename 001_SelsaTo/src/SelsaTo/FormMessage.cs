/*
 * A message dialog that sizes itself to its text and can close itself after a delay. The protected
 * constructor and helpers let derived dialogs add caption-and-input rows and extra buttons, and
 * each row grows the window by its own height. setLabel recomputes the size from the text plus
 * RowsHeight, so the result reflects any rows added before it is called. OK and Cancel close the
 * form whether it is shown modally or not.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 알림창. nSecond 가 0 보다 크면 그 시간 뒤에 스스로 닫힌다.
	/// 다른 알림창과 주문 확인창이 이 창의 문구, 입력줄, 버튼을 함께 쓴다.
	/// </summary>
	public class FormMessage : Form
	{
		protected Label lblMsg;
		protected FlowLayoutPanel pnlButton;
		protected Button btnOK;
		protected Button btnCancel;
		private Timer m_timerClose;

		public FormMessage(string strMsg, int nSecond)
			: this("알림", strMsg, nSecond)
		{
		}

		protected FormMessage(string strCaption, string strMsg, int nSecond)
		{
			this.Text = strCaption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Font = new Font(this.Font.FontFamily, 10f);

			lblMsg = new Label();
			lblMsg.Dock = DockStyle.Fill;
			lblMsg.Padding = new Padding(10);
			lblMsg.TextAlign = ContentAlignment.MiddleCenter;

			btnOK = new Button();
			btnOK.Text = "확인";
			btnOK.Size = new Size(90, 30);
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Click += new EventHandler(btn_Click);

			pnlButton = new FlowLayoutPanel();
			pnlButton.Dock = DockStyle.Bottom;
			pnlButton.Height = 40;
			// Right-to-left flow keeps OK at the right edge, and buttons added later line up to
			// its left.
			pnlButton.FlowDirection = FlowDirection.RightToLeft;
			pnlButton.Controls.Add(btnOK);

			// The Fill label goes in first and the bottom panel second, so docking lays out the
			// panel first and the label takes the rest.
			this.Controls.Add(lblMsg);
			this.Controls.Add(pnlButton);
			this.AcceptButton = btnOK;
			this.ClientSize = new Size(360, 180);
			setLabel(strMsg);

			// nSecond * 1000 must fit an int and be positive to serve as Timer.Interval; zero or
			// less means the form has no timer.
			if (nSecond > 0)
			{
				m_timerClose = new Timer();
				m_timerClose.Interval = nSecond * 1000;
				m_timerClose.Tick += new EventHandler(m_timerClose_Tick);
				m_timerClose.Start();
			}
		}

		/// <summary>
		/// 문구를 바꾸고, 문구가 길면 창을 키운다 (화면 안에서).
		/// </summary>
		public void setLabel(string strMsg)
		{
			lblMsg.Text = strMsg;
			// Width 640 with WordBreak caps the measured width, so long text wraps and grows in
			// height instead of width.
			Size sizeText = TextRenderer.MeasureText(strMsg, this.Font, new Size(640, 0), TextFormatFlags.WordBreak);
			Rectangle rcScreen = Screen.PrimaryScreen.WorkingArea;
			// The size only grows. For example, text measuring 300 x 40 with the 40-pixel button
			// panel asks for 340 x 140, so a 360 x 180 window keeps its size. Both sides stop 40
			// pixels short of the working area.
			this.ClientSize = new Size(
				Math.Min(Math.Max(this.ClientSize.Width, sizeText.Width + 40), rcScreen.Width - 40),
				Math.Min(Math.Max(this.ClientSize.Height, sizeText.Height + RowsHeight() + 60), rcScreen.Height - 40));
		}

		/// <summary>
		/// 확인, 취소 말고 다른 일을 하는 버튼 (창을 닫지 않는다).
		/// </summary>
		protected Button AddButton(string strText, EventHandler handler)
		{
			Button btn = new Button();
			btn.Text = strText;
			btn.Size = btnOK.Size;
			btn.Click += handler;
			pnlButton.Controls.Add(btn);
			return btn;
		}

		protected void AddCancelButton()
		{
			btnCancel = new Button();
			btnCancel.Text = "취소";
			btnCancel.Size = btnOK.Size;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Click += new EventHandler(btn_Click);
			pnlButton.Controls.Add(btnCancel);
			// Setting CancelButton makes the Esc key press this button.
			this.CancelButton = btnCancel;
		}

		/// <summary>
		/// 문구 아래, 버튼 위에 "제목: 입력칸" 한 줄을 더한다.
		/// </summary>
		protected void AddRow(string strCaption, Control ctrl)
		{
			Panel pnlRow = new Panel();
			pnlRow.Dock = DockStyle.Bottom;
			pnlRow.Height = 32;
			Label lblCaption = new Label();
			lblCaption.Text = strCaption;
			lblCaption.TextAlign = ContentAlignment.MiddleRight;
			lblCaption.Dock = DockStyle.Left;
			lblCaption.Width = 100;
			ctrl.Dock = DockStyle.Fill;
			pnlRow.Padding = new Padding(0, 4, 10, 4);
			pnlRow.Controls.Add(ctrl);
			pnlRow.Controls.Add(lblCaption);
			// With one row the collection becomes lblMsg, row, pnlButton. A second row lands
			// between the first row and pnlButton, and docking from the last index upward stacks
			// it below the first.
			this.Controls.Add(pnlRow);
			// 버튼줄이 맨 아래, 먼저 더한 줄이 위에 놓이도록
			this.Controls.SetChildIndex(pnlRow, this.Controls.Count - 2);
			this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + pnlRow.Height);
		}

		private int RowsHeight()
		{
			int iHeight = 0;
			foreach (Control ctrl in this.Controls)
			{
				// Every control except the message label counts: the button panel plus any added
				// rows.
				if (ctrl != lblMsg)
					iHeight += ctrl.Height;
			}
			return iHeight;
		}

		/// <summary>
		/// 모달이 아니면 DialogResult 만으로 닫히지 않으므로 직접 닫는다.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			if (!this.Modal)
				this.Close();
		}

		private void m_timerClose_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first so the tick cannot fire again while the form is closing.
			m_timerClose.Stop();
			this.Close();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (m_timerClose != null)
				m_timerClose.Dispose();
			base.OnFormClosed(e);
		}
	}
}

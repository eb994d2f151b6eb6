/*
 * Manages the shop's points. The history arrives page by page: the packet handler stores each page
 * in PointList and calls LoadPointList, which redraws the list and asks for the next page itself.
 * Transfer, withdrawal and account registration each open an input dialog and send a request.
 * Their answers come back through the packet handler, which asks for page 1 again.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 적립금: 기간의 적립금 내역 (서버의 응답 28), 대리점으로 송금, 등록한 계좌로 출금, 출금 계좌 등록.
	/// 송금과 출금은 PIN 번호를 받는다.
	/// </summary>
	public class FrmShopPoint : FrmSubList
	{
		/// <summary>
		/// Filled by the packet handler as pages arrive and cleared by it on the first page; this
		/// form only reads it.
		/// </summary>
		public ArrayList PointList = new ArrayList();

		private DateTimePicker dtpFrom;
		private DateTimePicker dtpTo;
		private Label lblPoint;
		private Label lblBank;

		public FrmShopPoint()
			: base("적립금", "일시", "내용", "이전 적립금", "변동", "이후 적립금")
		{
			dtpFrom = new DateTimePicker();
			dtpFrom.Format = DateTimePickerFormat.Short;
			// The default range runs from one month ago to today.
			dtpFrom.Value = DateTime.Today.AddMonths(-1);
			AddControl("기간", dtpFrom, 110);
			dtpTo = new DateTimePicker();
			dtpTo.Format = DateTimePickerFormat.Short;
			AddControl("~", dtpTo, 110);
			AddButton("조회", new EventHandler(btnSearch_Click));
			lblPoint = AddLabel("");
			AddButton("송금", new EventHandler(btnSend_Click));
			AddButton("출금", new EventHandler(btnReal_Click));
			AddButton("출금 계좌", new EventHandler(btnBank_Click));
			lblBank = AddLabel("");
		}

		/// <summary>
		/// 기간의 첫 쪽을 서버에 묻는다. 다음 쪽은 응답을 받은 뒤 LoadPointList 가 묻는다.
		/// </summary>
		public bool RequestPointList(byte byPage)
		{
			return QuickServerPacketManager.SendShopPointList(byPage, dtpFrom.Value.ToString("yyyy-MM-dd"), dtpTo.Value.ToString("yyyy-MM-dd"));
		}

		public void SetBankInfo(string strBankCode, string strBank, string strBankName)
		{
			lblBank.Text = "출금 계좌: " + strBank + "(" + strBankCode + ") " + strBankName
				+ " / 입금 계좌: " + MainManager.Instance.VBank + " " + MainManager.Instance.VirtualAccount;
		}

		public void LoadPointList(byte byNext)
		{
			// Shows the balance stored by the latest answer.
			lblPoint.Text = "적립금 " + Define.setComma(MainManager.Instance.SpPoints.ToString()) + "원";
			ArrayList arrRow = new ArrayList();
			// Redraws every row gathered so far, so with three pages the list grows after each
			// answer.
			foreach (SShopPointLog log in PointList)
			{
				arrRow.Add(new string[] { log.m_strDate, log.m_strMsg, Define.setComma(log.m_iNowPoint.ToString()),
					Define.setComma(log.m_iPoint.ToString()), Define.setComma(log.m_iEndPoint.ToString()) });
			}
			FillList(arrRow);
			// byNext is 0 on the last page, which ends the chain of requests.
			if (byNext > 0)
			{
				RequestPointList(byNext);
			}
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			RequestPointList(1);
		}

		/// <summary>
		/// 가게(3)의 적립금을 다른 곳으로 보낸다. 받는 곳은 처음에 대리점 코드 (가게 코드의 앞 9자리).
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{
			frmInput frm = new frmInput("적립금 송금", "보낼 곳과 금액을 입력해주세요.", "받는 곳", "금액", "메모", frmInput.M_STR_PIN);
			// A 12-character shop code gives its first nine characters; a code of nine or fewer
			// leaves the field empty.
			frm.SetValue(0, MainManager.Instance.SpCode.Length > 9 ? MainManager.Instance.SpCode.Substring(0, 9) : "");
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				SVirtualLog log = NewVirtualLog(frm.GetValue(1), frm.GetValue(2));
				log.virtual_type = 2;
				log.shop_code = MainManager.Instance.SpCode;
				log.to_id = frm.GetValue(0);
				log.to_class = 2;
				QuickServerPacketManager.SendVirtualToVirtual(log);
			}
			frm.Dispose();
		}

		/// <summary>
		/// 등록한 출금 계좌로 보낸다.
		/// </summary>
		private void btnReal_Click(object sender, EventArgs e)
		{
			frmInput frm = new frmInput("적립금 출금", "출금 계좌로 보낼 금액을 입력해주세요.", "금액", "메모", frmInput.M_STR_PIN);
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				QuickServerPacketManager.SendVirtualToReal(NewVirtualLog(frm.GetValue(0), frm.GetValue(1)));
			}
			frm.Dispose();
		}

		private void btnBank_Click(object sender, EventArgs e)
		{
			frmInput frm = new frmInput("출금 계좌", "적립금을 받을 계좌를 입력해주세요.", "은행 코드", "은행", "예금주");
			// The history is asked for again only when the bank info was sent, and its answer
			// brings the account shown by SetBankInfo.
			if (frm.ShowDialog(this) == DialogResult.OK
				&& QuickServerPacketManager.SendBankInfo(frm.GetValue(0), frm.GetValue(1), frm.GetValue(2)))
			{
				RequestPointList(1);
			}
			frm.Dispose();
		}

		/// <summary>
		/// Fills the sender side shared by transfer and withdrawal: the shop code as from_id and
		/// the amount parsed from the dialog text with Define.atoi.
		/// </summary>
		private SVirtualLog NewVirtualLog(string strAmount, string strMemo)
		{
			SVirtualLog log = new SVirtualLog();
			log.from_id = MainManager.Instance.SpCode;
			log.from_class = 3;
			log.amount = Define.atoi(strAmount);
			log.memo = strMemo;
			return log;
		}
	}
}

/*
 * Records an event date for the customer held in MainManager.m_customerSelect, which is chosen on
 * another screen. When the send succeeds, a row for the event is added to the list shown here; the
 * list is not reloaded from anywhere.
 */
using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 고객 관리 화면의 행사 메모 (고른 고객의 행사 날짜를 서버에 기록)와 그 요청시간.
	/// </summary>
	public class FrmEventMemoList : FrmSubList
	{
		private ComboBox cbxEventType;
		private ComboBox cbxDateType;
		private DateTimePicker dtpEventDate;

		public FrmEventMemoList()
			: base("행사 메모", "고객", "행사", "날짜")
		{
			// Left editable, so an event type other than the two listed can be typed. The date
			// type is a DropDownList and stays one of its two items.
			cbxEventType = new ComboBox();
			cbxEventType.Items.AddRange(new object[] { "생일", "결혼기념일" });
			cbxEventType.SelectedIndex = 0;
			AddControl("행사", cbxEventType, 90);
			cbxDateType = new ComboBox();
			cbxDateType.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxDateType.Items.AddRange(new object[] { "양력", "음력" });
			cbxDateType.SelectedIndex = 0;
			AddControl("", cbxDateType, 60);
			dtpEventDate = new DateTimePicker();
			dtpEventDate.Format = DateTimePickerFormat.Short;
			AddControl("날짜", dtpEventDate, 110);
			AddButton("기록", new EventHandler(btnEvent_Click));
			AddReqTime();
		}

		public void SetCbxReqTime()
		{
			Define.InitReqTime(cbxReqTime);
		}

		public void SetBtnTime()
		{
			Define.InitBtnTime(btnTime1, btnTime2, btnTime3);
		}

		private void btnEvent_Click(object sender, EventArgs e)
		{
			SolraVik.SCustomer customer = MainManager.Instance.m_customerSelect;
			// Nothing happens until a customer has been selected.
			if (customer == null)
				return;

			SolraVik.SCustomerEvent customerEvent = new SolraVik.SCustomerEvent();
			customerEvent.m_strCustomerUid = customer.m_strUid;
			customerEvent.m_strEventType = cbxEventType.Text;
			customerEvent.m_strDateType = cbxDateType.Text;
			// The date is sent as yyyy-MM-dd, and the calendar type travels separately in
			// m_strDateType.
			customerEvent.m_strEventDate = dtpEventDate.Value.ToString("yyyy-MM-dd");
			if (QuickServerPacketManager.SendCustomerEventTransDB(customerEvent, 0))
			{
				lvList.Items.Add(new ListViewItem(new string[] { Define.SetTelText(customer.m_strTel), customerEvent.m_strEventType,
					customerEvent.m_strDateType + " " + customerEvent.m_strEventDate }));
			}
		}
	}
}

/*
 * Lets the user pick a reservation time and hands it back as text through ReserveDate.
 */
using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 예약 주문의 예약시간을 고른다. 확인하면 ReserveDate 에 "yyyy-MM-dd HH:mm".
	/// </summary>
	public class frmOrderReserveDlg : FormMessage
	{
		private DateTimePicker dtpReserve;

		public frmOrderReserveDlg(SOrderList order)
			: base("예약 주문", FormOrderConfirm.OrderText(order), 0)
		{
			dtpReserve = new DateTimePicker();
			dtpReserve.Format = DateTimePickerFormat.Custom;
			dtpReserve.CustomFormat = "yyyy-MM-dd HH:mm";
			DateTime dtReserve;
			// The order's stored time is kept only if it parses and lies in the future. Otherwise
			// the picker starts 30 minutes from now.
			dtpReserve.Value = DateTime.TryParse(order.m_strTimeReserve, out dtReserve) && dtReserve > DateTime.Now ? dtReserve : DateTime.Now.AddMinutes(30);
			AddRow("예약시간", dtpReserve);
			AddCancelButton();
		}

		public string ReserveDate
		{
			get
			{
				// Uses the same pattern as the picker, so seconds are dropped.
				return dtpReserve.Value.ToString("yyyy-MM-dd HH:mm");
			}
		}
	}
}

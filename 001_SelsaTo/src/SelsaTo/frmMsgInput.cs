using System;
using System.Collections;
using System.Windows.Forms;
using User_Control;

namespace SelsaTo
{
	/// <summary>
	/// 위치를 찾지 못한 주문의 주소를 고친다. 확인(또는 주소칸의 Enter)은 주소의 위치를 다시 찾고,
	/// 찾으면 주문의 주소와 좌표를 바꾸고 닫힌다.
	/// </summary>
	public class frmMsgInput : FormMessage
	{
		private SOrderList m_order;
		private TextBoxEnter txtAddr;

		public frmMsgInput(SOrderList order)
			: base("주소 확인", order.m_strAddrMemo + "\n주소의 위치를 찾지 못하였습니다.\n주소를 고친 뒤 확인을 눌러주세요.", 0)
		{
			m_order = order;
			txtAddr = new TextBoxEnter();
			txtAddr.Text = order.m_strAddrMemo;
			txtAddr.TextBoxEnter_EnterDown += new MyKeyDownHandler(txtAddr_EnterDown);
			AddRow("주소", txtAddr);
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += new EventHandler(btnOK_Click);
			this.AcceptButton = null;
			AddCancelButton();
		}

		/// <summary>
		/// 주소의 첫 위치를 주문의 좌표로. 찾지 못하면 false (좌표는 그대로).
		/// </summary>
		public static bool FindLatLng(SOrderList order, string strAddr)
		{
			ArrayList arrLatLng = Util.AiConvertAddressToLatLngDaum(MainManager.Instance.Sido + " " + strAddr, 1);
			if (arrLatLng != null)
			{
				foreach (SLatLngAddr latLng in arrLatLng)
				{
					order.m_dLat = latLng.m_dLat;
					order.m_dLng = latLng.m_dLng;
					return true;
				}
			}
			return false;
		}

		private void txtAddr_EnterDown(object sender, KeyEventArgs e)
		{
			e.SuppressKeyPress = true;
			btnOK_Click(sender, e);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (FindLatLng(m_order, txtAddr.Text))
			{
				m_order.m_strAddrMemo = txtAddr.Text;
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				Util.MessageBoxShow("주소의 위치를 찾지 못하였습니다.\n주소는 번지까지만 입력해주세요.", "주소 확인");
			}
		}
	}
}

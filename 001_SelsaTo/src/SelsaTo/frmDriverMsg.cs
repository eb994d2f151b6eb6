/*
 * Keeps at most one registered message window in a static field. OnLoad registers the window and
 * asks the server for its list, and the static LoadMsgList fills it when a reply with a matching
 * Key arrives. Closing clears the field only if it still points at this window. Sending adds no
 * line itself; the list changes only when a reply is loaded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 주문을 맡은 기사와 주고받은 메시지 (서버의 응답 80)와 기사에게 보낼 메시지 (응답 77).
	/// 서버의 응답은 열려 있는 창이 받는다.
	/// </summary>
	public class frmDriverMsg : FormMessage
	{
		/// <summary>
		/// A window loaded later replaces this reference, so the earlier window stops receiving
		/// lists.
		/// </summary>
		private static frmDriverMsg s_frmOpen = null;

		private int m_iLocalUid;
		private int m_iAgentUid;
		private ListBox lstMsg;
		private TextBox txtMsg;

		public frmDriverMsg(SOrderList order)
			: base("기사 메시지", order.m_strAddrMemo + "\n기사: " + order.m_strDriveId + " " + order.m_strDriverTel, 0)
		{
			m_iLocalUid = order.local_uid;
			m_iAgentUid = Define.atoi(order.m_strMemberUid);

			lblMsg.Dock = DockStyle.Top;
			lblMsg.Height = 60;
			lstMsg = new ListBox();
			lstMsg.Dock = DockStyle.Fill;
			this.Controls.Add(lstMsg);
			// Index 0 puts the list at the front of the z-order, so it is docked last. Fill then
			// takes only the space left by the top label and the other rows.
			this.Controls.SetChildIndex(lstMsg, 0);
			txtMsg = new TextBox();
			AddRow("메시지", txtMsg);
			btnOK.Text = "닫기";
			this.AcceptButton = AddButton("보내기", new EventHandler(btnSend_Click));
			this.ClientSize = new Size(420, 360);
		}

		/// <summary>
		/// 서버가 메시지를 묶는 번호: 주문의 로컬 번호, 없으면 기사 번호 (QuickServerPacketManager 와 같이).
		/// </summary>
		private int Key
		{
			get
			{
				// For example, local uid 0 and agent uid 15 give the key 15.
				return m_iLocalUid == 0 ? m_iAgentUid : m_iLocalUid;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			s_frmOpen = this;
			RequestMsgList();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Compares with this window so that closing an older window does not clear a newer
			// one's registration.
			if (s_frmOpen == this)
				s_frmOpen = null;
			base.OnFormClosed(e);
		}

		public static void RequestMsgList()
		{
			if (s_frmOpen != null)
				QuickServerPacketManager.SendDriverMsgList(s_frmOpen.m_iLocalUid, s_frmOpen.m_iAgentUid);
		}

		public static void LoadMsgList(int iKey, ArrayList arrMsg)
		{
			// Lists for another order's key are ignored, and a matching list replaces every line
			// shown.
			if (s_frmOpen == null || s_frmOpen.Key != iKey)
				return;
			s_frmOpen.lstMsg.Items.Clear();
			foreach (string strMsg in arrMsg)
			{
				s_frmOpen.lstMsg.Items.Add(strMsg);
			}
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			// Blank or all-space text is not sent. The trimmed text is sent and the box is
			// cleared.
			if (txtMsg.Text.Trim() == "")
				return;
			QuickServerPacketManager.SendDriverNotifyMsg(m_iLocalUid, txtMsg.Text.Trim(), m_iAgentUid);
			txtMsg.Text = "";
		}
	}
}

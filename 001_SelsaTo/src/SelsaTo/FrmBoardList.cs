using System;
using System.Collections;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 공지사항 (MainManager.BoardList)과 대리점에 보내는 메시지. 대리점의 마지막 공지에 새 공지 표시를 하고,
	/// 두 번 누르면 공지를 연다 (읽은 수를 서버에 올린다).
	/// </summary>
	public class FrmBoardList : FrmSubList
	{
		private TextBox txtMsg;

		public FrmBoardList()
			: base("공지사항", "번호", "제목", "등록일")
		{
			lvList.Columns[1].Width = 400;
			AddButton("새로고침", new EventHandler(btnRefresh_Click));
			txtMsg = new TextBox();
			AddControl("대리점에 메시지", txtMsg, 300);
			AddButton("보내기", new EventHandler(btnSend_Click));
			lvList.DoubleClick += new EventHandler(lvList_DoubleClick);
		}

		/// <summary>
		/// MainManager.BoardList 를 보여준다. iLast 는 대리점의 마지막 공지 번호 (Util.jsonShopBoardList).
		/// </summary>
		public void LoadBoardList(int iLast)
		{
			ArrayList arrRow = new ArrayList();
			foreach (SBoardList board in MainManager.Instance.BoardList)
			{
				arrRow.Add(new string[] { board.m_uid.ToString(), (board.m_uid == iLast ? "[새 공지] " : "") + board.m_strTitle, board.m_strLogDate });
			}
			FillList(arrRow);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Util.jsonBoardList();
			LoadBoardList(Util.jsonShopBoardList());
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			if (txtMsg.Text.Trim() != "" && QuickServerPacketManager.SendShopMsg(txtMsg.Text.Trim()))
			{
				txtMsg.Text = "";
			}
		}

		private void lvList_DoubleClick(object sender, EventArgs e)
		{
			if (lvList.SelectedIndices.Count == 0)
				return;
			SBoardList board = (SBoardList)MainManager.Instance.BoardList[lvList.SelectedIndices[0]];
			Util.jsonBoardLinkCount(board.m_uid);
			Util.ProcessStart(board.m_strUrl);
		}
	}
}

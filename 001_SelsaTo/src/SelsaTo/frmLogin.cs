/*
 * Fills the login fields from Config.xml. On login it copies the ID and password into the shared
 * AdminConfig, saves the remember choices back to the file, then calls ConnectServer under a wait
 * cursor. A failed connection only shows a message.
 */
using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 시작할 때의 로그인 창. Config.xml 의 저장된 아이디/비밀번호로 채우고, 로그인하면 서버에
	/// 접속한다. 서버가 로그인을 받아들이면 frmMain.StartShop 이 닫고, 접속하지 못하거나 받아들이지
	/// 않으면 창이 남아 다시 하거나 닫을 수 있다.
	/// </summary>
	public class frmLogin : FormMessage
	{
		private XmlConfig m_xmlConfig = new XmlConfig();
		private TextBox txtID;
		private TextBox txtPwd;
		private CheckBox chkSaveID;
		private CheckBox chkSavePwd;

		public frmLogin()
			: base("로그인", "아이디와 비밀번호를 입력해주세요.", 0)
		{
			m_xmlConfig.LoadFile();
			SLogin login = m_xmlConfig.GetLoginConfig();

			txtID = new TextBox();
			txtID.Text = login.m_strLoginID;
			txtPwd = new TextBox();
			txtPwd.PasswordChar = '*';
			txtPwd.Text = login.m_strLoginPwd;
			chkSaveID = new CheckBox();
			chkSaveID.AutoSize = true;
			chkSaveID.Text = "아이디 저장";
			chkSaveID.Checked = (login.m_strIsLoginSaveID == "1");
			chkSavePwd = new CheckBox();
			chkSavePwd.AutoSize = true;
			chkSavePwd.Text = "비밀번호 저장";
			chkSavePwd.Checked = (login.m_strIsLoginSavePwd == "1");
			FlowLayoutPanel pnlSave = new FlowLayoutPanel();
			pnlSave.Controls.Add(chkSaveID);
			pnlSave.Controls.Add(chkSavePwd);

			AddRow("아이디", txtID);
			AddRow("비밀번호", txtPwd);
			AddRow("", pnlSave);
			btnOK.Text = "로그인";
			// Without a DialogResult the click leaves the dialog open, so the user can retry after
			// a failed connection.
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += new EventHandler(btnOK_Click);
			AddCancelButton();
			btnCancel.Text = "닫기";
			this.StartPosition = FormStartPosition.CenterParent;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string strID = txtID.Text.Trim();
			// When the ID is blank or only spaces, nothing is saved or sent.
			if (strID == "")
			{
				Util.MessageBoxShow("아이디를 입력해주세요.", "로그인");
				txtID.Focus();
				return;
			}
			// Set whether or not the remember boxes are ticked, and before ConnectServer runs.
			MainManager.Instance.AdminConfig.m_strSpID = strID;
			MainManager.Instance.AdminConfig.m_strPwd = txtPwd.Text;

			SLogin login = new SLogin();
			login.m_strIsLoginSaveID = chkSaveID.Checked ? "1" : "0";
			login.m_strIsLoginSavePwd = chkSavePwd.Checked ? "1" : "0";
			// An unticked box stores an empty string, so that field starts empty next time. The
			// file is saved before connecting, so the choice is kept even when the connection
			// fails.
			login.m_strLoginID = chkSaveID.Checked ? strID : "";
			login.m_strLoginPwd = chkSavePwd.Checked ? txtPwd.Text : "";
			m_xmlConfig.SetLoginConfig(login);
			m_xmlConfig.SaveFile();

			this.Cursor = Cursors.WaitCursor;
			bool bConnect = MainManager.Instance.FrmMain.ConnectServer();
			this.Cursor = Cursors.Default;
			if (!bConnect)
			{
				Util.MessageBoxShow("배달시대 서버에 접속이 되어있지 않습니다.\n배달시대 서버에 접속해주세요.", "서버 연결");
			}
		}
	}
}

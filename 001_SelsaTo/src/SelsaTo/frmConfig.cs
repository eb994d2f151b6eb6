/*
 * Builds the settings dialog from the shared AdminConfig and the rows of CidTbl, with each
 * caption's controls set side by side, and writes values back only when OK is clicked. btnOK_Click
 * saves AdminConfigTbl first, then each CID row in the order it was loaded. Only after both does
 * it call FrmMain.OpenDevices, so the ports reopen with the new values. The test button opens a
 * separate test port with the values now on screen and closes it again on both outcomes.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Windows.Forms;
using SolraVik;

namespace SelsaTo
{
	/// <summary>
	/// 환경설정: 프린터(단말기)와 가상 포트, 발신장치(CID) 세 개, 화면과 시간 표시, 주문 알림.
	/// 확인하면 AdminConfigTbl 과 CidTbl 에 저장하고 포트들을 다시 연다.
	/// 시작 프로그램 등록, 비밀번호와 PIN 번호 바꾸기도 여기서 한다.
	/// </summary>
	public class frmConfig : FormMessage
	{
		/// <summary>
		/// Position here matches the items of cbxViewKind, so index 0 is "배달 접수" and 1 is "고객 관리".
		/// A stored value not in this array gives IndexOf -1, which NewList turns into index 0.
		/// </summary>
		private static readonly string[] M_STR_VIEW_KIND = { Define.M_STR_QUICK_VIEW, Define.M_STR_CUSTOMER_VIEW };

		private ComboBox cbxSerialPort;
		private ComboBox cbxSerialKind;
		private ComboBox cbxBaudRate;
		private ComboBox cbxSerialVirtual;
		/// <summary>
		/// Holds one combo per entry of m_arrCid at the same index, so the number of CID rows fixes
		/// the number of combos. btnOK_Click relies on that pairing to write each port back to its
		/// own row.
		/// </summary>
		private ComboBox[] m_arrCidPort;
		private ComboBox cbxViewKind;
		private ComboBox cbxFontSize;
		private ComboBox cbxTimeView;
		private CheckBox chkIsOrder;
		private CheckBox chkIsOrderSound;
		private CheckBox chkIsMap;
		private ArrayList m_arrCid;

		public frmConfig()
			: base("환경설정", "확인하면 포트를 다시 엽니다.", 0)
		{
			SAdminConfig config = MainManager.Instance.AdminConfig;
			// Ports are listed once, when the dialog opens. A port missing from the list can still
			// be typed, since these combos keep the editable default style.
			string[] arrPort = SerialPort.GetPortNames();

			cbxSerialPort = NewPortCombo(config.m_strSerialPort, arrPort);
			cbxSerialKind = NewCombo(config.m_strSerialKind, 80, "R800", "T100", "일반");
			cbxBaudRate = NewCombo(config.m_strBaudRate, 80, "9600", "19200", "38400", "57600", "115200");
			AddRow("단말기", cbxSerialPort, cbxSerialKind, cbxBaudRate, NewButton("테스트 출력", new EventHandler(btnTest_Click)));
			cbxSerialVirtual = NewPortCombo(config.m_strSerialVirtual, arrPort);
			AddRow("가상 포트", cbxSerialVirtual);

			m_arrCid = new CidTbl().SelectList_();
			m_arrCidPort = new ComboBox[m_arrCid.Count];
			for (int i = 0; i < m_arrCid.Count; i++)
			{
				m_arrCidPort[i] = NewPortCombo(((SCid)m_arrCid[i]).m_strCidPort, arrPort);
			}
			AddRow("발신장치", m_arrCidPort);

			cbxViewKind = NewList(Array.IndexOf(M_STR_VIEW_KIND, config.m_strViewKind), "배달 접수", "고객 관리");
			cbxFontSize = NewCombo(config.m_strFontSize, 60, "9", "10", "11", "12", "14");
			// The stored string is used as an item index. An index outside M_TIME_VIEWITEM falls
			// back to the first item.
			cbxTimeView = NewList(Define.atoi(config.m_strTimeView), Define.M_TIME_VIEWITEM);
			AddRow("화면, 시간", cbxViewKind, cbxFontSize, cbxTimeView);

			chkIsOrder = NewCheck("주문앱 연동", config.m_strIsOrder == "1");
			chkIsOrderSound = NewCheck("주문 알림음", config.m_strIsOrderSound == "1");
			chkIsMap = NewCheck("지도 확인", config.m_strIsMap == "1");
			AddRow("주문", chkIsOrder, chkIsOrderSound, chkIsMap);

			AddRow("", NewButton("시작 프로그램 등록", new EventHandler(btnStartUp_Click)),
				NewButton("비밀번호 변경", new EventHandler(btnPassword_Click)),
				NewButton("PIN 번호 변경", new EventHandler(btnPin_Click)));

			// With None the click no longer closes the form by itself. It closes only when
			// btnOK_Click reaches its last line and sets OK.
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += new EventHandler(btnOK_Click);
			AddCancelButton();
			this.ClientSize = new System.Drawing.Size(660, this.ClientSize.Height);
		}

		/// <summary>
		/// Puts the controls in one non-wrapping FlowLayoutPanel, so a row never breaks onto a
		/// second line. That panel goes to the base form as the row's single control.
		/// </summary>
		private void AddRow(string strCaption, params Control[] arrCtrl)
		{
			FlowLayoutPanel pnl = new FlowLayoutPanel();
			pnl.WrapContents = false;
			pnl.Controls.AddRange(arrCtrl);
			base.AddRow(strCaption, pnl);
		}

		/// <summary>
		/// 고르거나 쳐 넣는 칸.
		/// </summary>
		private ComboBox NewCombo(string strValue, int iWidth, params string[] arrItem)
		{
			ComboBox cbx = new ComboBox();
			cbx.Width = iWidth;
			cbx.Items.AddRange(arrItem);
			cbx.Text = strValue;
			return cbx;
		}

		/// <summary>
		/// 포트 칸: "없음"(장치 없음)과 이 PC 의 포트들.
		/// </summary>
		private ComboBox NewPortCombo(string strValue, string[] arrPort)
		{
			// An empty stored port is shown as "없음", which stays first in the list ahead of the
			// detected ports.
			ComboBox cbx = NewCombo(strValue == "" ? "없음" : strValue, 110, "없음");
			cbx.Items.AddRange(arrPort);
			return cbx;
		}

		private ComboBox NewList(int iIndex, params string[] arrItem)
		{
			ComboBox cbx = new ComboBox();
			cbx.DropDownStyle = ComboBoxStyle.DropDownList;
			cbx.Items.AddRange(arrItem);
			// A DropDownList always gets a selection here. An index below 0 or past the items, for
			// example 5 with two items, selects item 0.
			cbx.SelectedIndex = (iIndex >= 0 && iIndex < arrItem.Length) ? iIndex : 0;
			return cbx;
		}

		private CheckBox NewCheck(string strText, bool bChecked)
		{
			CheckBox chk = new CheckBox();
			chk.AutoSize = true;
			chk.Text = strText;
			chk.Checked = bChecked;
			return chk;
		}

		private Button NewButton(string strText, EventHandler handler)
		{
			Button btn = new Button();
			btn.Size = new System.Drawing.Size(140, 24);
			btn.Margin = new Padding(3, 0, 3, 0);
			// A fixed 140x24 size and a 9 point font of the form's family keep the buttons the
			// same size in every row.
			btn.Font = new System.Drawing.Font(this.Font.FontFamily, 9f);
			btn.Text = strText;
			btn.Click += handler;
			return btn;
		}

		/// <summary>
		/// 저장하고, 주문앱 연동을 바꾸었으면 서버에 알린다.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			SAdminConfig config = MainManager.Instance.AdminConfig;
			string strIsOrder = chkIsOrder.Checked ? "1" : "0";
			if (strIsOrder != config.m_strIsOrder)
			{
				Util.jsonOrderApiUse(chkIsOrder.Checked ? 1 : 0);
			}
			// "없음" is stored as an empty string, which NewPortCombo turns back into "없음" the next
			// time the dialog opens.
			config.m_strSerialPort = cbxSerialPort.Text == "없음" ? "" : cbxSerialPort.Text;
			config.m_strSerialKind = cbxSerialKind.Text;
			config.m_strBaudRate = cbxBaudRate.Text;
			config.m_strSerialVirtual = cbxSerialVirtual.Text;
			config.m_strViewKind = M_STR_VIEW_KIND[cbxViewKind.SelectedIndex];
			config.m_strFontSize = cbxFontSize.Text;
			// Saved as the index text, so the third item becomes "2", which the constructor reads
			// back through Define.atoi.
			config.m_strTimeView = cbxTimeView.SelectedIndex.ToString();
			config.m_strIsOrder = strIsOrder;
			config.m_strIsOrderSound = chkIsOrderSound.Checked ? "1" : "0";
			config.m_strIsMap = chkIsMap.Checked ? "1" : "0";
			new AdminConfigTbl().UpdateConfig(config);

			CidTbl tbl = new CidTbl();
			// Writes each combo's text into the SCid loaded at the same index and updates that
			// row.
			for (int i = 0; i < m_arrCid.Count; i++)
			{
				((SCid)m_arrCid[i]).m_strCidPort = m_arrCidPort[i].Text;
				tbl.Update((SCid)m_arrCid[i]);
			}
			// Runs after both tables are saved, so the devices reopen with what was just stored.
			MainManager.Instance.FrmMain.OpenDevices();
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// 고른 포트를 테스트용으로 열어 시험 문구를 출력한다.
		/// </summary>
		private void btnTest_Click(object sender, EventArgs e)
		{
			MainManager manager = MainManager.Instance;
			// The && stops after a failed open, so nothing is sent. A failed open and a failed
			// send both end in ShowPortMessage.
			if (manager.OpenSerialTest(cbxSerialPort.Text, cbxSerialKind.Text, cbxBaudRate.Text) && manager.SendPrintMsgTest("프린터 테스트 출력입니다.\n" + manager.SpName + "\n"))
			{
				Util.ShowMsgBox(cbxSerialPort.Text + " 포트로 테스트 문구를 출력하였습니다.", "테스트 출력");
			}
			else
			{
				frmMain.ShowPortMessage(cbxSerialPort.Text);
			}
			// Reached on both branches, so a completed test does not leave the test port open.
			manager.CloseSerialTest();
		}

		private void btnStartUp_Click(object sender, EventArgs e)
		{
			try
			{
				// Any exception from the registry call is shown with its message instead of
				// leaving the dialog.
				MainManager.Instance.RegistrySetStartUp("SelsaTo", Application.ExecutablePath);
				Util.ShowMsgBox("윈도우를 시작할 때 프로그램이 실행되도록 등록하였습니다.", "시작 프로그램");
			}
			catch (Exception ex)
			{
				Util.MessageBoxShow("시작 프로그램에 등록하지 못하였습니다.\n" + ex.Message, "시작 프로그램");
			}
		}

		/// <summary>
		/// 새 비밀번호를 MainManager.ChangePwd 에 두고 지금 비밀번호를 서버에 확인한다 (응답 12 가 바꾼다).
		/// </summary>
		private void btnPassword_Click(object sender, EventArgs e)
		{
			frmInput frm = new frmInput("비밀번호 변경", "지금 비밀번호와 새 비밀번호를 입력해주세요.", "지금 비밀번호", "새 비밀번호", "새 비밀번호 확인");
			if (frm.ShowDialog(this) == DialogResult.OK)
			{
				// An empty new password, or a confirmation that differs, ends here with a message
				// and nothing sent. The current password is not checked locally.
				if (frm.GetValue(1) == "" || frm.GetValue(1) != frm.GetValue(2))
				{
					Util.MessageBoxShow("새 비밀번호가 서로 다릅니다.", "비밀번호 변경");
				}
				else
				{
					// ChangePwd must hold the new value before the request goes out, because only
					// the current password is passed to SendUpdateShopInfo.
					MainManager.Instance.ChangePwd = frm.GetValue(1);
					QuickServerPacketManager.SendUpdateShopInfo(frm.GetValue(0));
				}
			}
			// ShowDialog does not dispose the form, so it is disposed here whatever the result.
			frm.Dispose();
		}

		private void btnPin_Click(object sender, EventArgs e)
		{
			frmInput frm = new frmInput("PIN 번호 변경", "지금 PIN 번호와 새 PIN 번호를 입력해주세요.", frmInput.M_STR_PIN, "새 PIN 번호");
			// PinNumber changes only when the dialog is confirmed, the new PIN is not empty and
			// SendPinNumber returns true. Otherwise the old value stays.
			if (frm.ShowDialog(this) == DialogResult.OK && frm.GetValue(1) != ""
				&& QuickServerPacketManager.SendPinNumber(frm.GetValue(1)))
			{
				MainManager.Instance.PinNumber = frm.GetValue(1);
			}
			frm.Dispose();
		}
	}
}

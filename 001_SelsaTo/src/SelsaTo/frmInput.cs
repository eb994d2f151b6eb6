using System;
using System.Windows.Forms;

namespace SelsaTo
{
	/// <summary>
	/// 제목마다 입력칸 한 줄씩을 받는 창. 비밀번호와 PIN 칸은 가려서 받는다. "PIN 번호" 칸이 있으면
	/// 확인할 때 가게의 PIN 과 맞춰 보고, 틀리면 받지 않고 틀린 횟수를 센다.
	/// </summary>
	public class frmInput : FormMessage
	{
		public const string M_STR_PIN = "PIN 번호";

		private TextBox[] m_arrText;
		private int m_iPin = -1;

		public frmInput(string strCaption, string strMsg, params string[] arrRow)
			: base(strCaption, strMsg, 0)
		{
			m_arrText = new TextBox[arrRow.Length];
			for (int i = 0; i < arrRow.Length; i++)
			{
				m_arrText[i] = new TextBox();
				if (arrRow[i].Contains("비밀번호") || arrRow[i].Contains("PIN"))
				{
					m_arrText[i].PasswordChar = '*';
				}
				if (arrRow[i] == M_STR_PIN)
				{
					m_iPin = i;
				}
				AddRow(arrRow[i], m_arrText[i]);
			}
			btnOK.DialogResult = DialogResult.None;
			btnOK.Click += new EventHandler(btnOK_Click);
			AddCancelButton();
		}

		public string GetValue(int iRow)
		{
			return m_arrText[iRow].Text.Trim();
		}

		public void SetValue(int iRow, string strValue)
		{
			m_arrText[iRow].Text = strValue;
		}

		/// <summary>
		/// 가게의 PIN 번호와 같은지. 틀리면 MainManager.PinNumberWrong 을 하나 늘리고 알린다.
		/// </summary>
		public static bool CheckPinNumber(string strPin)
		{
			if (strPin == MainManager.Instance.PinNumber)
			{
				return true;
			}
			MainManager.Instance.PinNumberWrong++;
			Util.MessageBoxShow("PIN 번호가 틀렸습니다. (" + MainManager.Instance.PinNumberWrong.ToString() + "회)", "PIN 번호");
			return false;
		}

		/// <summary>
		/// 확인을 눌렀을 때 받을지. 받지 않으면 창이 남는다.
		/// </summary>
		protected virtual bool CheckInput()
		{
			if (m_iPin >= 0 && !CheckPinNumber(GetValue(m_iPin)))
			{
				m_arrText[m_iPin].Text = "";
				return false;
			}
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (CheckInput())
			{
				this.DialogResult = DialogResult.OK;
			}
		}
	}
}

/*
 * A right-aligned TextBox for whole numbers that shows either bare digits or digits grouped in
 * threes with commas. Key presses other than digits, Backspace and Enter are swallowed. Every text
 * change, and leaving the box, runs TextVer, which strips the commas and writes the formatted
 * digits back. The Text getter returns the text without commas, so callers read plain digits in
 * either display mode.
 */
namespace User_Control
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class TextBoxNumber : TextBox
    {	
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private bool m_bFocusColor = false;
        [Description("엔터키를 눌렀을 때 발생합니다.")]
        public event MyKeyDownHandler TextBoxEnter_EnterDown;
        [Description("포커스를 가지거나 떠나때 컬러표시여부")]
        public bool FocusColor
        {
            get { return m_bFocusColor; }
            set { m_bFocusColor = value; }
        }

        public TextBoxNumber()
            : base()
        {
            // 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
            InitializeComponent();
        }

        /// <summary>
        /// Only the getter is overridden, so assigning Text still goes to the base setter and fires
        /// TextChanged. Example: a shown "1,234,567" reads as "1234567".
        /// </summary>
        public override string Text
        {
            get
            {
                string strResult = "";
                string[] strValue = base.Text.Split(',');
                foreach (string str in strValue)
                {
                    strResult += str;
                }

                return strResult;
            }
        }

        private bool m_bOnlyNumber;
        [Description("true : 숫자만 입력(123456),   false : 화페단위의 숫자만 입력(1,234)")]
        public bool BOnlyNumber
        {
            get { return m_bOnlyNumber; }
            // Assigning a changed text and then the stripped original forces at least one
            // TextChanged. TextVer then reformats the current digits under the new mode, even when
            // the stripped text equals what is shown.
            set 
            {
                m_bOnlyNumber = value;

                string strTemp = Text;
                Text = Text + " ";
                Text = strTemp;
            }
        }

        public void TextVer()
        {
            string strNumber = "";
            foreach (string str in Text.Split(','))
            {
                strNumber += str;
            }

            // iIndex counts the commas already inserted, so each new position is measured from the
            // end while skipping over them. Example: "1234567" first gets a comma at index 7-3-0 =
            // 4, giving "1234,567", then at index 8-6-1 = 1, giving "1,234,567". The loop then
            // stops because 9 is not below the seven digits.
            int iIndex = 0;
            if (!BOnlyNumber)
            {
                for (int i = 3, j = 3; j < strNumber.Length - iIndex; i += 3, j += 3)
                {
                    strNumber = strNumber.Insert(strNumber.Length - i - iIndex, ",");
                    iIndex++;
                }
            }

            // Only a changed text is set: the Text getter strips the commas, so comparing with it
            // would never match and TextChanged would re-enter TextVer without end.
            if (base.Text != strNumber)
                Text = strNumber;
            // Puts the caret at the end after each rewrite, so typing keeps appending digits.
            this.SelectionStart = strNumber.Length;
        }                        

        private void TextBoxNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true suppresses the character, while digits, Backspace and Enter
            // pass through. Example: typing "a" or "," leaves the text unchanged.
            if(e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                e.Handled = false;
            }
            else
            {
                if (e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Enter)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void TextBoxNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (TextBoxEnter_EnterDown != null)
                    TextBoxEnter_EnterDown(sender, e);
            }
        }

        private void TextBoxNumber_Leave(object sender, System.EventArgs e)
        {
            TextVer();

            if (m_bFocusColor)
                this.BackColor = Color.White;
        }

        private void TextBoxNumber_Enter(object sender, EventArgs e)
        {
            if (m_bFocusColor)
                this.BackColor = Color.Pink;
        }        

        private void TextBoxNumber_TextChanged(object sender, EventArgs e)
        {
            TextVer();
        }

        #region 구성 요소 디자이너에서 생성한 코드
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {            
            this.SuspendLayout();            
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.KeyPress += new KeyPressEventHandler(this.TextBoxNumber_KeyPress);
            this.TextChanged +=new EventHandler(this.TextBoxNumber_TextChanged);
            this.KeyDown+=new KeyEventHandler(TextBoxNumber_KeyDown);
            this.Leave += new EventHandler(this.TextBoxNumber_Leave);
            this.Enter += new EventHandler(this.TextBoxNumber_Enter);
            this.ResumeLayout(false);            
        }
        #endregion

        /// <summary> 
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

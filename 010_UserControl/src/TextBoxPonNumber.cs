/*
 * A TextBox that formats telephone numbers with dashes when the user leaves it. The Text getter
 * returns the text without dashes. TextVer rebuilds it as prefix, middle and last groups: a listed
 * area prefix such as "02" takes two digits, and any other number takes three. Enter presses raise
 * TextBoxEnter_EnterDown, and FocusColor switches the back colour between pink and white on focus
 * changes, as in the other boxes.
 */
namespace User_Control
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class TextBoxPonNumber : TextBox
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Area prefixes that form a two-digit first group. They are matched in order against the
        /// start of the digits, and the first match wins.
        /// </summary>
        private string[] m_strAreaNum = new string[] { "02" };
        private bool m_bFocusColor = false;
        [Description("엔터키를 눌렀을 때 발생합니다.")]
        public event MyKeyDownHandler TextBoxEnter_EnterDown;

        [Description("포커스를 가지거나 떠나때 컬러표시여부")]
        public bool FocusColor
        {
            get { return m_bFocusColor; }
            set { m_bFocusColor = value; }
        }


        public TextBoxPonNumber()
            : base()
        {
            // 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
            InitializeComponent();
        }

        /// <summary>
        /// Adds the control to the given container, so it is disposed together with that container.
        /// </summary>
        public TextBoxPonNumber(System.ComponentModel.IContainer container)
        {
            ///
            /// Windows.Forms 클래스 컴퍼지션 디자이너 지원이 필요합니다.
            ///
            container.Add(this);
            InitializeComponent();
        }

        public override string Text
        {
            get
            {
                string strResult = "";
                string[] strValue = base.Text.Split('-');
                foreach (string str in strValue)
                {
                    strResult += str;
                }

                return strResult;
            }
        }

        /// <summary>
        /// Formatting runs only when focus leaves the box, not while typing.
        /// </summary>
        private void TextBoxPonNumber_Leave(object sender, EventArgs e)
        {            
            TextVer();

            if (m_bFocusColor)
                this.BackColor = Color.White;
        }

        private void TextBoxPonNumber_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Enter)
            {
                if (TextBoxEnter_EnterDown != null)
                    TextBoxEnter_EnterDown(sender, e);
            }
        }

        private void TextBoxPonNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
            }
            else
            {
                if (e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Enter)
                {
                    return;
                }
            }          

        }

        public void TextVer()
        {
           
            // Text already has its dashes removed, so this check returns on any non-digit, and the
            // text then stays exactly as typed.
            foreach (char ch in Text.ToCharArray())
            {
                if (!((ch >= '0' && ch <= '9') || (ch == '-')))
                {
                    return;
                }
            }

            // iRange is 1 when the first group has three digits instead of two, and it shifts
            // every later offset by that one position.
            int iRange = 0;
            string strOut = "";
            string strTemp = "";
            foreach (string str in Text.Split('-'))
            {
                strTemp += str;
            }

            foreach (string str in m_strAreaNum)
            {
                if (strTemp.Length > str.Length)
                {
                    if (str == strTemp.Substring(0, str.Length))
                    {
                        strOut = str;
                        if (strOut.Length < strTemp.Length)
                            strOut += "-";

                        break;
                    }
                }
            }

            if (strOut == "")
            {
                if (strTemp.Length > 2)
                {
                    strOut = strTemp.Substring(0, 3);
                    if (strOut.Length < strTemp.Length)
                        strOut += "-";
                    iRange = 1;
                }
            }

            // Example with "0311234567": the first group is "031-" with iRange 1. The middle group
            // takes digits 3 to 5, giving "031-123-", and the last group takes the remaining four,
            // giving "031-123-4567".
            if (strTemp.Length > 2 + iRange)
            {
                if (strTemp.Length - (2 + iRange) >= 3)
                {
                    strOut += strTemp.Substring(2 + iRange, 3);
                    if (strOut.Length < strTemp.Length)
                        strOut += "-";
                }
                else
                {
                    strOut += strTemp.Substring(2 + iRange, strTemp.Length - 2 - iRange);
                }
            }

            if (strTemp.Length > 2 + iRange + 3)
            {
                // Up to five remaining digits are taken whole, and more than five are cut to four.
                if (strTemp.Length - (2+iRange + 3) > 5)
                {
                    strOut += strTemp.Substring(2 + iRange + 3, 4);
                }
                else
                {
                    strOut += strTemp.Substring(2 + iRange + 3, strTemp.Length - 2 - iRange - 3);
                }
            }

            // Numbers longer than 9 + iRange digits are rebuilt with a four-digit middle group.
            // Example: "0212345678" first becomes "02-123-45678" and then "02-1234-5678", and
            // "01012345678" becomes "010-1234-5678".
            if (strTemp.Length > 9 + iRange)
                strOut = strTemp.Substring(0, 2 + iRange) + "-" + strTemp.Substring(2 + iRange, 4) + "-" + strTemp.Substring(2 + iRange + 3 + 1, 4);

            // Two digits or fewer give an empty result, so the typed text is left unchanged.
            if (strOut != "")
            {
                Text = strOut;
                this.SelectionStart = strOut.Length+1;
            }
        }

        private void TextBoxPonNumber_Enter(object sender, EventArgs e)
        {
            if (m_bFocusColor)
                this.BackColor = Color.Pink;
        }        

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

        #region 구성 요소 디자이너에서 생성한 코드
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {            
            this.SuspendLayout();                        
            this.KeyDown += new KeyEventHandler(this.TextBoxPonNumber_KeyDown);    
            this.Leave +=new EventHandler(this.TextBoxPonNumber_Leave);
            this.KeyPress+=new KeyPressEventHandler(this.TextBoxPonNumber_KeyPress);
            this.Enter+=new EventHandler(this.TextBoxPonNumber_Enter);
            this.ResumeLayout(false);            
        }
        #endregion
    }
}

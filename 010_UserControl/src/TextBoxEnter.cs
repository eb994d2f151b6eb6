/*
 * A TextBox that raises its own event when Enter is pressed. When FocusColor is on, it also turns
 * pink on gaining focus and white on leaving. The constructor calls InitializeComponent, which
 * wires up the handlers, so this behaviour is present from creation.
 */
namespace User_Control
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Has the same signature as KeyEventHandler, and all three text boxes raise their Enter-key
    /// event with it.
    /// </summary>
    public delegate void MyKeyDownHandler(object sender, KeyEventArgs e);

    public class TextBoxEnter : TextBox
    {
        /// <summary> 
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Off by default, so the back colour is left alone unless a caller turns it on.
        /// </summary>
        private bool m_bFocusColor = false;
        [Description("엔터키를 눌렀을 때 발생합니다.")]
        public event MyKeyDownHandler TextBoxEnter_EnterDown;
        [Description("포커스를 가지거나 떠나때 컬러표시여부")]
        public bool FocusColor
        {
            get { return m_bFocusColor; }
            set { m_bFocusColor = value; }
        }

        public TextBoxEnter()
            : base()
        {
            // 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
            InitializeComponent();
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
            this.Name = "UserControl1";            
            this.Size = new System.Drawing.Size(188, 21);            
            this.KeyDown += new KeyEventHandler(this.TextBoxEnter_KeyDown);            
            this.Leave += new EventHandler(this.TextBoxEnter_Leave);            
            this.Enter += new EventHandler(this.TextBoxEnter_Enter);
            this.ResumeLayout(false);            
        }
        #endregion       

        private void TextBoxEnter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the Enter key is forwarded. The original sender and the same KeyEventArgs
            // object are passed to subscribers unchanged.
            if (e.KeyCode == Keys.Enter)
            {
                if (TextBoxEnter_EnterDown != null)
                    TextBoxEnter_EnterDown(sender, e);
            }
        }

        private void TextBoxEnter_Enter(object sender, EventArgs e)
        {
            if (m_bFocusColor)
                this.BackColor = Color.Pink;
            
        }

        /// <summary>
        /// Leave sets the colour to white, not to whatever colour the box had before Enter.
        /// </summary>
        private void TextBoxEnter_Leave(object sender, EventArgs e)
        {
            if (m_bFocusColor)
                this.BackColor = Color.White;
        }        
    }
}

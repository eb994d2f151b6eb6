using System.Drawing;

namespace Hippo
{
    /// <summary>
    ///차트에 표시될 Logo를 정의하는 클래스 
    /// </summary>
    public class Logo
    {
        //로고
        private string _Text;

        //로고 폰트
        private Font _Font;

        //로고 위치
        private StringAlignment _Location;

        //로고 색상.
        private Color _ForeColor;

        #region 로고 생성자
        /// <summary>
        /// Builds a Default-theme palette just to take its pen colour, so the caption colour
        /// follows whatever that palette reports.
        /// </summary>
        public Logo()
        {
            PaletteFactory factory = new PaletteFactory() ;
            IPalette p = factory.GetPaletteInstance(ThemeKind.Default) ;
            // Every constructor except the text-taking one uses the same caption text, so changing
            // it means editing each call.
            Init("Hippo Chart Series", p);
        }

        /// <summary>
        /// 테마 색상을 이용한 Logo 생성 및 초기화
        /// </summary>
        /// <param name="themeKind"></param>
        public Logo(ThemeKind themeKind)
        {
            // The theme is resolved through the factory each time, so the caption colour is fixed
            // at construction and does not track later theme changes.
            PaletteFactory factory = new PaletteFactory() ;
            IPalette p = factory.GetPaletteInstance(themeKind) ;

            Init("Hippo Chart Series", p);
        }

        /// <summary>
        /// 팔레트를 이용한 Logo 생성 및 초기화
        /// </summary>
        /// <param name="p"></param>
        public Logo(IPalette p)
        {
            // The palette must not be null; Init reads DefaultPenColor from it and would throw.
            Init("Hippo Chart Series", p);
        }

        /// <summary>
        /// 팔레트와 Logo Text를 이용한 Logo 생성 및 초기화
        /// </summary>
        /// <param name="logoText"></param>
        /// <param name="p"></param>
        public Logo(string logoText, IPalette p)
        {
            // The text is stored as given, so null or empty text is kept rather than replaced by a
            // default.
            Init(logoText, p);
        }

        /// <summary>
        /// Logo를 초기화 한다.
        /// </summary>
        /// <param name="logoText">Logo 문자열</param>
        /// <param name="p">Palette 색상</param>
        private void Init(string logoText, IPalette p)
        {
            _Text = logoText;
            // Every new Logo allocates its own Font, which holds a GDI handle; replacing it
            // through the Font property does not dispose the old one.
            _Font = new Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            _Location = StringAlignment.Center;
            // Only the pen colour is read, so the caption takes the series colour of the palette
            // rather than its title or figures colour.
            _ForeColor = p.DefaultPenColor;
        }

        #endregion
        
        /// <summary>
        /// Logo Text
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
            }
        }

        /// <summary>
        /// Logo font 
        /// </summary>
        public Font Font
        {
            get
            {
                return _Font;
            }
            set
            {
                _Font = value;
            }
        }

        /// <summary>
        /// Logo Location
        /// </summary>
        public StringAlignment Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;
            }
        }

        /// <summary>
        /// Logo forecolor
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return _ForeColor;
            }
            set
            {
                _ForeColor = value;
            }
        }

    }
}

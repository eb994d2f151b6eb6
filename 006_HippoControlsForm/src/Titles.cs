using Hippo;

namespace Hippo.Controls.Form
{
    /// <summary>
    /// 차트 제목 (hHippoChart의 테마로 만든다)
    /// </summary>
    public class Titles : Hippo.Titles
    {
        public Titles(ThemeKind themeKind) : base(themeKind)
        {
        }
    }
}

/*
 * Carries the chart Bitmap to print, together with a title and a memo that start empty. Their
 * colours default to black, with 14-point bold type for the title and 9-point regular type for the
 * memo.
 */
using System.Drawing;

namespace Hippo.Controls.Form
{
    /// <summary>
    /// 인쇄할 제목, 차트 이미지, 메모
    /// </summary>
    public class PrintInfo
    {
        public Bitmap Image { get; set; }
        public string TitleText { get; set; } = "";
        public string Memo { get; set; } = "";
        public Color TitleColor { get; set; } = Color.Black;
        public Color MemoColor { get; set; } = Color.Black;
        public Font TitleFont { get; set; } = new Font("굴림", 14F, FontStyle.Bold);
        public Font MemoFont { get; set; } = new Font("굴림", 9F, FontStyle.Regular);
    }
}

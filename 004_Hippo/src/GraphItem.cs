using System.Collections.Generic;
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 시리즈 하나의 색상
    /// </summary>
    public class GraphItem
    {
        public Color DefaultColor { get; set; }
        public Color ShadowColor { get; set; }
        public Color LineColor { get; set; }
        public Color OutlineColor { get; set; }
    }

    /// <summary>
    /// 차트의 색상 리스트. BrushPenSet.Add appends its items after the palette's series colours.
    /// </summary>
    public class GraphItemList : List<GraphItem>
    {
        public GraphItemList()
        { }

        public GraphItemList(ThemeKind themeKind)
        { }
    }
}

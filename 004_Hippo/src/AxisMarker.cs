/*
 * Holds the settings for a reference line at one axis Value: its pen colour, width and dash style,
 * the size and colour of the value label, and an optional caption with its font and format.
 * AxisMarkerList keys markers in the order they are added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hippo
{
    /// <summary>
    /// 축의 한 값에 긋는 기준선과 그 설명
    /// </summary>
    public class AxisMarker
    {
        public double Value { get; set; }
        /// <summary>축에 표시되는 값의 글자 크기</summary>
        public float FigureSize { get; set; } = 8;
        public Color LineColor { get; set; } = Color.Red;
        public Color ForeColor { get; set; } = Color.Red;
        public float LineWidth { get; set; } = 1;
        public DashStyle DashStyle { get; set; } = DashStyle.Dash;
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("굴림", 8, FontStyle.Regular);
        public StringFormat TextFormat { get; set; } = new StringFormat();
    }

    public class AxisMarkerList : SortedList<int, AxisMarker>
    {
        public void Add(AxisMarker AxisMarker)
        {
            // The keying is the same as in AxisAreaList: the new key is one past the largest, and
            // the first key is 0. A base.Add call that reuses a taken key throws, as SortedList
            // does.
            base.Add(Count == 0 ? 0 : Keys[Count - 1] + 1, AxisMarker);
        }
    }
}

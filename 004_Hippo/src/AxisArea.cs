/*
 * Describes a band between a start and an end AxisMarker, with its fill, text colour, caption,
 * font and format. AxisAreaList keeps areas in the order they are added.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 두 마커 사이를 칠하는 축 영역
    /// </summary>
    public class AxisArea
    {
        public AxisMarker StartMarker { get; set; } = new AxisMarker();
        public AxisMarker EndMarker { get; set; } = new AxisMarker();
        /// <summary>
        /// Alpha is 50 of 255, so the default yellow band is mostly see-through.
        /// </summary>
        public Color BackColor { get; set; } = Color.FromArgb(50, Color.Yellow);
        public Color ForeColor { get; set; } = Color.Black;
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("굴림", 8, FontStyle.Regular);
        public StringFormat TextFormat { get; set; } = new StringFormat();
    }

    public class AxisAreaList : SortedList<int, AxisArea>
    {
        public void Add(AxisArea AxisArea)
        {
            // Keys is sorted, so its last entry is the largest key; with keys 0 and 5 the next
            // area gets 6, and an empty list starts at 0.
            base.Add(Count == 0 ? 0 : Keys[Count - 1] + 1, AxisArea);
        }
    }
}

/*
 * Draws a legend as one horizontal row of equal slots, each a colour mark followed by its text.
 * DrawLegend centres the row in the given rectangle. It then builds a LegendItem for each text,
 * with the colour looked up under the same key, and passes it to DrawItem. DrawItem chooses a line
 * sample or a filled box by LegendKind.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 범례. Drawn as one row above (Top) or below (Bottom) the graph; Default draws none.
    /// </summary>
    public class LegendBox
    {
        public LegendLocation LegendLocation { get; set; } = LegendLocation.Default;
        public Font Font { get; set; } = new Font("굴림", 8, FontStyle.Regular);

        /// <summary>
        /// 항목마다 색상 표시와 글자를 LegendBoxWidth 간격으로 가운데 맞춰 그린다.
        /// </summary>
        public Graphics DrawLegend(Graphics chartGraphic, Rectangle area, LegendKind legendKind, LegendTextList texts, LegendColorList colors, Color foreColor)
        {
            // NoWrap with EllipsisCharacter keeps each label on one line and cuts a long one with
            // "…" inside its slot.
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.LineAlignment = StringAlignment.Center;
            format.Trimming = StringTrimming.EllipsisCharacter;

            // This centres the row. For example, an area 400 wide holding 3 items with a slot
            // width of 100 gives left = area.Left + 50.
            float left = area.Left + (area.Width - texts.Count * Figures.LegendBoxWidth) / 2f;
            // When the items are wider than the area, the row starts at the left edge and runs
            // past the right edge; the slots are never narrowed.
            if (left < area.Left)
                left = area.Left;
            foreach (KeyValuePair<int, string> text in texts)
            {
                LegendItem item = new LegendItem();
                item.ItemText = text.Value;
                item.BackColor = colors[text.Key];
                item.ForeColor = foreColor;
                item.LegendKind = legendKind;
                // Line samples are always 2 pixels wide, whatever the chart's own pen width.
                item.LineWidth = 2;
                DrawItem(chartGraphic, item, new RectangleF(left, area.Top, Figures.LegendBoxWidth, area.Height), format);
                left += Figures.LegendBoxWidth;
            }
            // Returns the same Graphics it was given; BaseChart assigns it back to ChartGraphic.
            return chartGraphic;
        }

        private void DrawItem(Graphics chartGraphic, LegendItem item, RectangleF rec, StringFormat format)
        {
            // Each slot splits into a mark part on the left and LegendBoxTextWidth pixels for the
            // text on the right.
            float markWidth = Figures.LegendBoxWidth - Figures.LegendBoxTextWidth;
            float middle = rec.Top + rec.Height / 2;
            // Line and step kinds get a short line through the middle, inset 3 pixels on each side
            // and dashed by the item's style. Every other kind falls to the else branch.
            if (item.LegendKind == LegendKind.Line || item.LegendKind == LegendKind.Step)
            {
                Pen pen = new Pen(item.BackColor, item.LineWidth);
                pen.DashStyle = item.Dashstyle;
                chartGraphic.DrawLine(pen, rec.Left + 3, middle, rec.Left + markWidth - 3, middle);
            }
            else
            {
                // A box 10 pixels high, centred on the middle line and inset 4 pixels on each side
                // of the mark part.
                chartGraphic.FillRectangle(new SolidBrush(item.BackColor), rec.Left + 4, middle - 5, markWidth - 8, 10);
            }
            chartGraphic.DrawString(item.ItemText, Font, new SolidBrush(item.ForeColor),
                new RectangleF(rec.Left + markWidth, rec.Top, Figures.LegendBoxTextWidth, rec.Height), format);
        }
    }
}

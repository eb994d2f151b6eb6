/*
 * Abstract base that owns the chart bitmap and its Graphics, lays out the frame, and leaves the
 * graph and the number labels to subclasses. DrawDefaultImage must run before DrawChart. It
 * creates ChartImage and ChartGraphic and fixes InnerRectangle and the legend band, all of which
 * DrawChart reads. BrushPenSets must be set before either call, because both use its brushes
 * without a null check. Subclasses read graphArea, Coordinative and GetVarWidth while DrawGraph
 * and DrawFigures run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hippo.Charts
{
    /// <summary>
    /// 모든 차트의 기본 클래스. DrawDefaultImage lays out the image (background by design type,
    /// title, logo, legend band, inner rectangle); DrawChart draws the axes, the graph, the figures
    /// and the legend into it.
    /// </summary>
    public abstract class BaseChart
    {
        /// <summary>
        /// Passed to CoordinateChart, and used to choose whether the legend lists rows or value
        /// columns.
        /// </summary>
        private readonly ChartKind _ChartKind;
        private readonly int _Width;
        private readonly int _Height;
        private Bitmap _ChartImage;
        /// <summary>
        /// Set by DrawDefaultImage. Empty means no legend band was reserved, and DrawChart then
        /// skips the legend.
        /// </summary>
        private Rectangle _LegendRectangle;

        protected BaseChart(ChartKind chartKind, int width, int height)
        {
            _ChartKind = chartKind;
            _Width = width;
            _Height = height;
        }

        /// <summary>
        /// Called by DrawChart once graphArea is set and, for coordinate charts, after
        /// CoordinateChart has prepared ChartGraphic.
        /// </summary>
        public abstract void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns);

        /// <summary>
        /// Called only when IsDisplayFigures is true, after DrawGraph, so the labels are drawn over
        /// the graph.
        /// </summary>
        public abstract void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns);

        #region 속성

        public CoordinateType CoordinateType { get; set; } = CoordinateType.None;
        public CoordinateChart Coordinative { get; set; } = new CoordinateChart();
        public RankingChart RankingChart { get; set; } = new RankingChart();
        public ThreeDimention ThreeDemension { get; set; } = new ThreeDimention();
        /// <summary>
        /// DrawDefaultImage overwrites the colours of its title and logo brushes with those of
        /// Titles and Logo.
        /// </summary>
        public BrushPenSet BrushPenSets { get; set; }
        public IPalette Palette { get; set; }
        public Graphics ChartGraphic { get; set; }
        public Bitmap ChartImage
        {
            get { return _ChartImage; }
        }

        /// <summary>
        /// 타이틀, 로고, 범례를 뺀 차트 영역
        /// </summary>
        public Rectangle InnerRectangle { get; protected set; }
        /// <summary>
        /// 그래프가 그려지는 영역
        /// </summary>
        public Rectangle graphArea { get; set; }
        /// <summary>
        /// DrawDefaultImage caps this at Figures.MaximumMargins. Without a coordinate type,
        /// DrawChart insets graphArea by it on every side.
        /// </summary>
        public int Margins { get; set; }
        public bool IsDisplayFigures { get; set; }
        public bool IsTransParent { get; set; }

        public Titles Titles { get; set; }
        public Logo Logo { get; set; }
        public LegendBox LegendBox { get; set; }
        public BalloonList BalloonList { get; set; }
        public GraphItemList GraphItemList { get; set; }
        public ChartDesignType DesignType { get; set; }
        public ChartDesigner Designer { get; set; }
        public ThemeKind ThemeKind { get; set; }
        public DataTable DataSource { get; set; }
        public string NameColumn { get; set; }
        public string[] ValueColumns { get; set; }

        /// <summary>
        /// 3D 반복 횟수 (1 is flat)
        /// </summary>
        protected int ThreeDemetionLoopCount { get; set; } = 1;
        protected int ThreeLocationWidth { get; set; }

        #endregion

        /// <summary>
        /// 새 이미지에 배경, 제목, 로고를 그리고 InnerRectangle을 정한다.
        /// </summary>
        public void DrawDefaultImage(ChartDesignType designType)
        {
            DesignType = designType;
            // Each call makes a new bitmap and a new Graphics, so drawing always starts on a blank
            // image.
            _ChartImage = new Bitmap(_Width, _Height);
            ChartGraphic = Graphics.FromImage(_ChartImage);
            ChartGraphic.SmoothingMode = SmoothingMode.AntiAlias;
            if (Margins > Figures.MaximumMargins)
                Margins = Figures.MaximumMargins;

            // Fills the whole image before any band is laid out.
            ChartGraphic.FillRectangle(BrushPenSets.BrushBackColor, 0, 0, _Width, _Height);

            // top and bottom move inward as the title, logo and legend take their bands; the span
            // left between them becomes InnerRectangle.
            int top = Figures.InnerPadding;
            int bottom = _Height - Figures.InnerPadding;
            if (Titles != null && !string.IsNullOrEmpty(Titles.Text))
            {
                BrushPenSets.BrushTitleForeColor.Color = Titles.ForeColor;
                // For example, with InnerPadding 10, a title 13 pixels high and TitleSpareEmpty 5,
                // top ends at 28.
                top += DrawText(Titles.Text, Titles.Font, BrushPenSets.BrushTitleForeColor, Titles.Alignment, top, false) + Figures.TitleSpareEmpty;
            }
            if (Logo != null && !string.IsNullOrEmpty(Logo.Text))
            {
                BrushPenSets.BrushLogoForeColor.Color = Logo.ForeColor;
                // The logo is drawn upward from bottom, so bottom rises by its height plus
                // LogoSpareEmpty.
                bottom -= DrawText(Logo.Text, Logo.Font, BrushPenSets.BrushLogoForeColor, Logo.Location, bottom, true) + Figures.LogoSpareEmpty;
            }

            _LegendRectangle = Rectangle.Empty;
            // A band is reserved only when the designer shows legends and the location is Top or
            // Bottom. The Default location reserves nothing.
            if (Designer != null && Designer.IsDisplayLegendBox && LegendBox != null && LegendBox.LegendLocation != LegendLocation.Default)
            {
                if (LegendBox.LegendLocation == LegendLocation.Top)
                {
                    // The band sits right under the title, and the inner area starts below it.
                    _LegendRectangle = new Rectangle(Figures.InnerPadding, top, _Width - Figures.InnerPadding * 2, Figures.LegendBoxHeight);
                    top += Figures.LegendBoxHeight;
                }
                else
                {
                    // The band sits right above the logo, and the inner area ends above it.
                    bottom -= Figures.LegendBoxHeight;
                    _LegendRectangle = new Rectangle(Figures.InnerPadding, bottom, _Width - Figures.InnerPadding * 2, Figures.LegendBoxHeight);
                }
            }
            // The height is never less than DefaultLimitInnerRecHeight. For example, with top 120
            // and bottom 100 the limit is used, and the rectangle reaches below bottom into the
            // logo band.
            InnerRectangle = new Rectangle(Figures.InnerPadding, top, _Width - Figures.InnerPadding * 2, Math.Max(bottom - top, Figures.DefaultLimitInnerRecHeight));

            // The design type only adds decoration. A value not listed here draws nothing beyond
            // the background.
            switch (designType)
            {
                case ChartDesignType.Designable:
                    ChartGraphic.FillRectangle(BrushPenSets.BrushBackColorInner, InnerRectangle);
                    ChartGraphic.DrawRectangle(BrushPenSets.BackLinePen, InnerRectangle);
                    break;
                case ChartDesignType.Classic:
                    // DrawRectangle covers width + 1 pixels, so for a 300-pixel image the outer
                    // frame spans 2 to 297 and the inner frame spans 5 to 294, leaving 2 and 5
                    // pixels at the right and bottom.
                    ChartGraphic.DrawRectangle(BrushPenSets.BackLinePen, 2, 2, _Width - 5, _Height - 5);
                    ChartGraphic.DrawRectangle(BrushPenSets.BackLinePen, 5, 5, _Width - 11, _Height - 11);
                    break;
                case ChartDesignType.Folder:
                    // A folder: a tab over the left quarter of the inner rectangle.
                    Rectangle tab = new Rectangle(InnerRectangle.Left, InnerRectangle.Top - 8, InnerRectangle.Width / 4, 8);
                    // The 8-pixel tab sits in the space above InnerRectangle, which the padding or
                    // the title leaves free.
                    ChartGraphic.FillRectangle(BrushPenSets.BrushBackColorInner, tab);
                    ChartGraphic.DrawRectangle(BrushPenSets.BackLinePen, tab);
                    ChartGraphic.FillRectangle(BrushPenSets.BrushBackColorInner, InnerRectangle);
                    ChartGraphic.DrawRectangle(BrushPenSets.BackLinePen, InnerRectangle);
                    break;
            }
        }

        /// <summary>
        /// Writes one line of text across the image, from y down or (fromBottom) up to y, and
        /// returns its height.
        /// </summary>
        private int DrawText(string text, Font font, Brush brush, StringAlignment alignment, int y, bool fromBottom)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Alignment = alignment;
            format.Trimming = StringTrimming.EllipsisCharacter;
            // Rounding the measured height up keeps the reserved band at least as tall as the
            // text.
            int height = (int)Math.Ceiling(ChartGraphic.MeasureString(text, font).Height);
            // The box spans the image width less InnerPadding on both sides. With fromBottom it
            // ends at y, so y = 290 and a height of 12 cover 278 to 290.
            ChartGraphic.DrawString(text, font, brush, new RectangleF(Figures.InnerPadding, fromBottom ? y - height : y, _Width - Figures.InnerPadding * 2, height), format);
            return height;
        }

        /// <summary>
        /// 좌표(좌표 차트만), 그래프, 수치, 범례를 그린다.
        /// </summary>
        public void DrawChart(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            try
            {
                // For axis charts, CoordinateChart draws the axes and returns the Graphics.
                // graphArea is then its rounded plot rectangle.
                if (CoordinateType != CoordinateType.None)
                {
                    ChartGraphic = Coordinative.ReadyToCoordinate(_ChartKind, ChartGraphic, CoordinateType, ThemeKind, BrushPenSets, ThreeDemension, InnerRectangle, Margins, chartSource, NameColumn, ValueColumns);
                    graphArea = Rectangle.Round(Coordinative.graphArea);
                }
                else
                {
                    // For example, InnerRectangle (10, 30, 380, 250) with Margins 20 gives (30,
                    // 50, 340, 210).
                    graphArea = new Rectangle(InnerRectangle.Left + Margins, InnerRectangle.Top + Margins, InnerRectangle.Width - Margins * 2, InnerRectangle.Height - Margins * 2);
                }
                DrawGraph(chartSource, NameColumn, ValueColumns);
                if (IsDisplayFigures)
                {
                    DrawFigures(chartSource, NameColumn, ValueColumns);
                }
            }
            finally
            {
                // The finally block clears any transform or clip set by the axis or graph code,
                // even when drawing throws. The legend after it is therefore drawn in plain image
                // coordinates.
                ChartGraphic.ResetTransform();
                ChartGraphic.ResetClip();
            }
            if (!_LegendRectangle.IsEmpty)
            {
                DrawLegend(chartSource, NameColumn, ValueColumns);
            }
        }

        /// <summary>
        /// Pie, doughnut, pyramid and Gantt colour their rows; the other charts colour their value
        /// columns.
        /// </summary>
        private void DrawLegend(DataTable chartSource, string NameColumn, string[] ValueColumns)
        {
            // These kinds give one colour per data row, so their legend lists rows; the others
            // list value columns.
            bool byRow = _ChartKind == ChartKind.Pie || _ChartKind == ChartKind.Doughnut || _ChartKind == ChartKind.Pylamid || _ChartKind == ChartKind.Gantt;
            int count = byRow ? chartSource.Rows.Count : ValueColumns.Length;
            LegendTextList texts = new LegendTextList();
            LegendColorList colors = new LegendColorList();
            // The entry count is the smaller of the item count and the number of default brushes.
            // For example, 8 rows with 6 brushes give 6 entries.
            for (int i = 0; i < count && i < BrushPenSets.BrushSetDefalut.Count; i++)
            {
                // The DataRow indexer throws if NameColumn is not a column of the table.
                texts.Add(i, byRow ? chartSource.Rows[i][NameColumn].ToString() : ValueColumns[i]);
                colors.Add(i, BrushPenSets.BrushSetDefalut[i].Color);
            }
            // LegendKind lists the chart kinds in ChartKind's order.
            LegendKind legendKind = _ChartKind <= ChartKind.Doughnut ? (LegendKind)_ChartKind : LegendKind.Line;
            // The legend text uses the chart's general pen colour, not a series colour.
            ChartGraphic = LegendBox.DrawLegend(ChartGraphic, _LegendRectangle, legendKind, texts, colors, BrushPenSets.BrushPenColor.Color);
        }

        /// <summary>
        /// 막대 하나의 너비: a share of the slot (xUnitPixel, or yUnitPixel for horizontal charts)
        /// by ColumnWidthType, split among the series.
        /// </summary>
        protected float GetVarWidth(int seriesCount)
        {
            // A series count below 1 is treated as 1, which avoids dividing by zero or by a
            // negative number.
            if (seriesCount < 1)
                seriesCount = 1;
            // Horizontal charts lay their slots along the y axis, so the bar thickness comes from
            // yUnitPixel.
            float unit = CoordinateType == CoordinateType.Horizon ? Coordinative.yUnitPixel : Coordinative.xUnitPixel;
            switch (Coordinative.ColumnWidthType)
            {
                case ColumnWidthType.Tight:
                    // Takes 90% of the slot; for example, a 50-pixel slot shared by 3 series gives
                    // 15 pixels per bar.
                    return unit * 0.9f / seriesCount;
                case ColumnWidthType.Dynamic:
                    // Takes 60% of the slot: 50 pixels and 3 series give 10 pixels per bar.
                    return unit * 0.6f / seriesCount;
                default:
                    // Uses the Dynamic share but never more than ColumnValueRecWidth, so wide
                    // slots do not give wide bars.
                    return Math.Min(unit * 0.6f / seriesCount, Figures.ColumnValueRecWidth);
            }
        }
    }
}

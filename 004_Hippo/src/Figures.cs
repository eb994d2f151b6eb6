/*
 * Holds a shared set of numeric defaults, mostly sizes, margins and limits, as public static
 * fields on one class. Because the fields are static and not readonly, any code can reassign them
 * at runtime, and every later reader in the process sees the new value.
 */
namespace Hippo
{
    public class Figures
    {
        /// <summary>
        /// The constructor does nothing; all fields are static, so an instance carries no state of
        /// its own.
        /// </summary>
        public Figures()
        { }

        #region Global Field

        public static int DefalutWidth = 400;
        public static int DefaultHeight = 270;

        public static int DefaultLimitInnerRecHeight = 90;

        public static int InnerPadding = 15;

        public static int TitleSpareEmpty = 15;

        public static int LogoSpareEmpty = 5;

        public static int MaximumMargins = 60; //最大边界空出60个单位

        public static int xTitlebHeight = 25;

        public static int LegendBoxWidth = 75;
        /// <summary>
        /// Kept 20 below LegendBoxWidth of 75; changing one without the other changes that gap.
        /// </summary>
        public static int LegendBoxTextWidth = 55;

        public static int LegendBoxHeight = 25;

        public static int DefaultLineWidth = 1;

        public static int DefaultCoordinateWidth = 1;

        public static int CoordinateRecRightEmpty = 15;
        public static int CoordinateRecTopEmpty = 15;

        public static int CoordinateXtextLimitEmpty = 20;

        public static int CoordinateXtextMaxEmpty = 50;

        public static int CoordinateYnameMinEmpty = 5;

        public static int CoordinateYnameEmpty = 25;

        public static int Coordinate3DWidth = 10;

        public static int XunitLimitPixel = 10; //x轴坐标之间的最小距离

        /// <summary>
        /// The two tension values are the only floats here; 0.09 is less than half the curved value
        /// of 0.2.
        /// </summary>
        public static float LineChartDefaultTention = 0.09f;

        public static float LineChartCurvedTention = 0.2f;

        public static int Pie3DWidth = 35;

        public static int PieMargins = 50;

        public static int PieForTextArea = 5;

        public static int ColumnValueRecWidth = 25;

        public static int StarChartItemTextLimitLength = 3;

        public static int StarChartEmpty = 50;

        public static int StarItemViewLimitCount = 36;

        /// <summary>
        /// 255 is the top of the usual 0 to 255 alpha range, so used as a color alpha it means
        /// fully opaque.
        /// </summary>
        public static int StarChartInnerCircleAlpha = 255;

        public static int PylamidMinPercent = 10;

        public static int PylamidMinTextHeight = 20;

        public static int PylamidMinTextwidth = 15;

        public static int PylamidEmptyArea = 30;

        public static int AnalysisVerticalEmpty = 70;

        public static int AnalysisHorizonEmpty = 30;


        #endregion

    }
}

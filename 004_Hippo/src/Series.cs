/*
 * Holds one chart series' display flags, all false at start, and its chart kind, which defaults to
 * Line.
 */
namespace Hippo
{
    /// <summary>
    /// 차트의 시리즈를 정의한다.
    /// </summary>
    public class Series
    {
        private bool _IsDisplayFigures = false;
        private bool _IsDesignFigures = false;
        private bool _IsMoneyStyle = false;

        private ChartKind _chartKind = ChartKind.Line;
        public Series()
        {
        }
    }
}

namespace Hippo
{
    /// <summary> 
    /// 화살표나 round를 표시 할 것인지 여부
    /// </summary>
    public enum LineArrowAndRound
    {
        /// <summary>
        /// 기본
        /// </summary>
        Default = 0,
        /// <summary>
        /// 화살표를 표시한다.
        /// </summary>
        Arrow,
        /// <summary>
        /// 앞머리만 화살표를 표시한다.
        /// </summary>
        StartArrow,
        /// <summary>
        /// 뒷 머리만 화살표를 표시한다.
        /// </summary>
        EndArrow,
        /// <summary>
        /// round를 표시한다.
        /// </summary>
        Round,
        /// <summary>
        /// 앞머리만 round를 표시한다.
        /// </summary>
        StartRound,
        /// <summary>
        /// 뒷머리만 round를 표시한다.
        /// </summary>
        EndRound,
        /// <summary>
        /// 앞머리는 round를 뒷머리는 화살표를 표시한다.
        /// </summary>
        RoundArrow,
    }

    /// <summary> 
    /// 영역차트의 영역을 표시하는 방법
    /// </summary>
    public enum AreaType
    {
        /// <summary>
        /// 영역을 표시하지 않는다.
        /// </summary>
        None = 0,
        /// <summary>
        /// 영역차트의 기본형
        /// </summary>
        LineArea
    }

    /// <summary> 
    /// 선그래프의 선의 종류
    /// </summary>
    public enum LineType
    {
        /// <summary> 
        /// 기본형
        /// </summary>
        Default = 0,
        /// <summary>
        /// 곡선
        /// </summary>
        Curved
    }

    /// <summary> 
    /// 꺽은선에 점을 표시하는 방법
    /// </summary>
    public enum LineApears
    {
        /// <summary> 
        /// 기본
        /// </summary>
        Deafult = 0,
        /// <summary>
        /// 꺽은 선에 점을 표시
        /// </summary>
        Point
    }

    /// <summary> 
    /// 막대 안에 막대를 그리는 형식
    /// </summary>
    public enum BarType
    {
        /// <summary>
        /// 기본 
        /// </summary>
        Default = 0,
        /// <summary>
        /// 인구형 그래프
        /// </summary>
        Population
    }

    /// <summary> 
    /// 선 두께
    /// </summary> 
    public enum LineWidth
    {
        /// <summary> 
        /// 기본 
        /// </summary> 
        Default = 0,
        /// <summary> 
        /// 얇은 선
        /// </summary> 
        Thin
    }

    /// <summary> 
    /// 그래프의 종류
    /// </summary> 
    public enum ChartKind
    {
        /// <summary> 
        /// 선 그래프 
        /// </summary>
        Line = 0,
        /// <summary> 
        /// 막대 그래프 
        /// </summary>
        Column,
        /// <summary> 
        /// 원 그래프 
        /// </summary>
        Pie,
        /// <summary> 
        /// 가로 막대 그래프 
        /// </summary>
        Bar,
        /// <summary> 
        /// 간트 그래프 
        /// </summary>
        Gantt,
        /// <summary> 
        /// 원형 차트 
        /// </summary>
        Circular,
        /// <summary> 
        /// 콘 차트 
        /// </summary>
        Cone,
        /// <summary> 
        /// 스타 차트 
        /// </summary>
        Star,
        /// <summary> 
        /// 스탭 차트 
        /// </summary>
        Step,
        /// <summary> 
        /// 파이램드 차트 
        /// </summary>
        Pylamid,
        /// <summary> 
        /// 스캐터 차트 
        /// </summary>
        Scatter,
        /// <summary> 
        /// 도넛 차트 
        /// </summary>
        Doughnut,
        /// <summary> 
        /// 서페이스 차트 
        /// </summary>
        SurfaceChart,
        /// <summary> 
        /// Combination 차트
        /// </summary>
        Combination
    }

    /// <summary> 
    /// 차트 디자인 형식
    /// </summary> 
    public enum ChartDesignType
    {
        /// <summary>
        /// Designable is 0, so an uninitialised field of this type means Designable, not Default.
        /// </summary>
        Designable=0,
        Default,
        Classic,
        Folder
    }

    /// <summary> 
    /// 원 그래프 출력형태
    /// </summary> 
    public enum PieType
    {
        /// <summary>
        /// No explicit values are given, so Normal is 0 and the default for an unset field;
        /// reordering these members changes stored or serialised values.
        /// </summary>
        Normal,
        BreakOne,
        BreakAll
    }

    /// <summary> 
    /// Gantt unit datatype
    /// </summary>
    public enum GanttType
    {
        /// <summary> 
        /// 구간별 
        /// </summary>
        Step,
        /// <summary> 
        /// 날짜형 
        /// </summary>
        Date
    }

    /// <summary> 
    /// ColumnWitdh DataType
    /// </summary>
    public enum ColumnWidthType
    {
        /// <summary> 
        /// 기본
        /// </summary>
        Default = 0,
        /// <summary> 
        /// 화면 넓이 또는 높이에 맞게 
        /// </summary>
        Dynamic,
        /// <summary> 
        /// Plot 간격을 최대한 줄인 형태로 
        /// </summary>
        Tight
    }

    /// <summary> 
    /// Coordinates DataType
    /// </summary>
    public enum CoordinateType
    {
        /// <summary> 
        /// 세로 
        /// </summary>
        Vertical,
        /// <summary> 
        /// 가로 
        /// </summary>
        Horizon,
        /// <summary> 
        /// 없음 
        /// </summary>
        None
    }

    /// <summary>
    /// 범례 종류
    /// </summary>
    public enum LegendKind
    {
        /// <summary>
        /// 선그래프
        /// </summary>
        Line,
        /// <summary>
        /// 막대 그래프 
        /// </summary>
        Column,
        /// <summary>
        /// 원그래프
        /// </summary>
        Pie,
        /// <summary>
        /// 가로로 누운 그래프
        /// </summary>
        Bar,
        /// <summary>
        /// 간트 차트
        /// </summary>
        Gantt,
        /// <summary>
        /// 원형 차트
        /// </summary>
        Curcular,
        /// <summary>
        /// 콘 차트
        /// </summary>
        Cone,
        /// <summary>
        /// 별 차트
        /// </summary>
        Star,
        /// <summary>
        /// 계단형 차트
        /// </summary>
        Step,
        /// <summary>
        /// 피라밋 차트
        /// </summary>
        Pylamid,
        /// <summary>
        /// 스캐터 차트
        /// </summary>
        Scatter,
        /// <summary>
        /// 도넛형 원그래프
        /// </summary>
        Doughnut,
        /// <summary>
        /// 표식자
        /// </summary>
        Marker,
        /// <summary>
        /// 영역차트
        /// </summary>
        Area,
        /// <summary>
        /// 통계분석
        /// </summary>
        AnalsysItem
    }

    /// <summary>
    /// 범례 표시 위치
    /// </summary>
    public enum LegendLocation
    {
        /// <summary>
        /// 기본값, 범례표시 하지 않음
        /// </summary>
        Default,
        /// <summary>
        /// 그래프 위에 가운데로
        /// </summary>
        Top ,
        /// <summary>
        /// 그래프 아래에 가운데로
        /// </summary>
        Bottom
    }

    /// <summary>
    /// 막대 그레프 종류
    /// </summary>
    public enum ColumnDesignType
    {
        /// <summary>
        /// 한 가지 색으로 표시하는 막대그래프
        /// </summary>
        Default,
        /// <summary>
        /// 범례의 각 색상별 단계별 디자인으로 표시하는 막대 그래프
        /// </summary>
        Gradation,
    }

    /// <summary> 
    /// 선형 차트의 종류
    /// </summary> 
    public enum DashType
    {
        /// <summary> 
        /// 실선
        /// </summary>
        Default,
        /// <summary> 
        /// 파선
        /// </summary>
        Dash,
        /// <summary> 
        /// 점선
        /// </summary>
        Dot
    }

    /// <summary>
    /// 정렬 기준
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// 오름 차순
        /// </summary>
        Asc,
        /// <summary>
        /// 내림차순
        /// </summary>
        Desc
    }

    /// <summary>
    /// 차트 막대 스타일 
    /// </summary>
    public enum StackType
    {
        /// <summary>
        /// 단순 그래프
        /// </summary>
        None,
        /// <summary>
        /// 중첩형
        /// </summary>
        Stacked,
        /// <summary>
        /// 백분율형
        /// </summary>
        FullStacked
    }
}

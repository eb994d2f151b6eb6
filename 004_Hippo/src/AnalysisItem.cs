namespace Hippo
{
    /// <summary> 
    /// 통계분석 타입 
    /// </summary>
    public enum AnalysisItem
    {
        /// <summary> 
        /// 최댓값
        /// </summary>
        Max = 0,
        /// <summary>
        /// 최솟값
        /// </summary>
        Min,
        /// <summary>
        /// 평균
        /// </summary>
        Average,
        /// <summary>
        /// 누계
        /// </summary>
        Sum,
        /// <summary>
        /// 분산
        /// </summary>
        Variance,
        /// <summary>
        /// 표준편차
        /// </summary>
        StandardDeviation,
        /// <summary>
        /// 중앙값
        /// </summary>
        Median,
    }
}

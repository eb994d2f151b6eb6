namespace Hippo
{
    /// <summary>
    /// 3D 표시 설정
    /// </summary>
    public class ThreeDimention
    {
        /// <summary>
        /// 3D 표시 여부
        /// </summary>
        public bool Is3D { get; set; }

        /// <summary>
        /// 3D 깊이 (pixels)
        /// </summary>
        public int DivisionWidth { get; set; } = Figures.Coordinate3DWidth;

        /// <summary>
        /// X축 글자를 기울여 표시할지 여부
        /// </summary>
        public bool IsIncline { get; set; }
    }
}

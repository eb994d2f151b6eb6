using System;

namespace Hippo
{
    /// <summary>
    /// 간트 차트의 단위. With GanttType.Date the cells are day offsets from StartDate.
    /// </summary>
    public class GanttAttribute
    {
        public GanttType GanttType { get; set; } = GanttType.Step;
        public DateTime StartDate { get; set; } = DateTime.Today;
        public string DateFormat { get; set; } = "MM/dd";
    }
}

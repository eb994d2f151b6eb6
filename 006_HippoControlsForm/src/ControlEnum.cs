namespace Hippo.Controls.Form
{
    /// <summary>
    /// 디자인 중인지 실행 중인지
    /// </summary>
    public enum DebuggingMode
    {
        DesignTime,
        Runtime
    }

    /// <summary>
    /// 숨길 수 있는 컨텍스트 메뉴
    /// </summary>
    public enum ContextMenuType
    {
        ChartKind,
        Columns,
        Copy,
        DesingType,
        Effect,
        LegendBox,
        Margins,
        Save,
        Tools
    }
}

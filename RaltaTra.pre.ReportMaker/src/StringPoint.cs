namespace RaltaTra.pre.ReportMaker
{
    /// <summary>
    /// 文字列の基準点（Draw2D_BMP.SetStringPos で StringFormat に変換）
    /// </summary>
    public enum StringPoint
    {
        TopLeft, TopCenter, TopRight,
        CenterLeft, CenterCenter, CenterRight,
        BottomLeft, BottomCenter, BottomRight,
        LeftCenter
    }
}

namespace Hippo
{
    /// <summary>
    /// 풍선도움말 리스트. Nothing is kept in it yet.
    /// </summary>
    public class BalloonList
    {
    }
}

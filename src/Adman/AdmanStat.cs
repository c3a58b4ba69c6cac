namespace Adman
{
    /// <summary>
    /// Event names of the stats that the parser appends itself.
    /// </summary>
    public static class AdmanStat
    {
        public const string Click = "click";
    }
}

namespace Adman
{
    /// <summary>
    /// The VAST elements that XmlAdData keeps. The member names are the element names.
    /// </summary>
    public enum TagName
    {
        Impression,
        TrackingEvents,
        MediaFiles,
        Duration,
        CompanionAds,
        Extensions,
        Creative
    }
}

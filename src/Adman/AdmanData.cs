/*
 * Holds one ad's parts, each set once in the constructor. The banner may be null, as Player checks
 * before printing it.
 */
namespace Adman
{
    /// <summary>
    /// One parsed ad: what VastXml.ParseXmlAdData found.
    /// </summary>
    public class AdmanData
    {
        public readonly string id;
        public readonly string clickUrl;
        public readonly string buyText;
        public readonly AdmanSoundData sound;
        public readonly AdmanBannerData banner;
        public readonly AdmanStatData stats;
        public readonly AdmanSettingsData settings;

        public AdmanData(string id, string clickUrl, string buyText, AdmanSoundData sound, AdmanBannerData banner, AdmanStatData stats, AdmanSettingsData settings)
        {
            this.id = id;
            this.clickUrl = clickUrl;
            this.buyText = buyText;
            this.sound = sound;
            this.banner = banner;
            this.stats = stats;
            this.settings = settings;
        }
    }
}

/*
 * Holds the sound's URL and its duration, which Player prints followed by "s".
 */
namespace Adman
{
    public class AdmanSoundData
    {
        public readonly string url;
        public readonly float duration;

        public AdmanSoundData(string url, float duration)
        {
            this.url = url;
            this.duration = duration;
        }
    }
}

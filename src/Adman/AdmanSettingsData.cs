/*
 * skipTime is nullable, and Player prints it only when skippable is true.
 */
namespace Adman
{
    public class AdmanSettingsData
    {
        public readonly bool skippable;
        public readonly double? skipTime;

        public AdmanSettingsData(bool skippable, double? skipTime)
        {
            this.skippable = skippable;
            this.skipTime = skipTime;
        }
    }
}

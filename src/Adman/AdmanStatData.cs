using System.Collections.Generic;

namespace Adman
{
    /// <summary>
    /// The tracking URLs of an ad, keyed by event name, each event's URLs in the order appended.
    /// </summary>
    public class AdmanStatData
    {
        public readonly Dictionary<string, List<string>> Events = new Dictionary<string, List<string>>();

        public void Append(string eventName, string url)
        {
            if (!Events.ContainsKey(eventName))
                Events.Add(eventName, new List<string>());

            Events[eventName].Add(url);
        }
    }
}

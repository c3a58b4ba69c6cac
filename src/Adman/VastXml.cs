/*
 * Turns a parsed VAST document into AdmanData. ForElementInXml first stores the tree's nodes in an
 * XmlAdData by element name. ParseXmlAdData then reads tracking events, media, duration, companion
 * banners, extensions and the creative id from that store, using the helpers here. All text
 * content passes through GetXmlCData to drop CDATA wrappers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Adman
{
    public class VastXml
    {

        /// <summary>
        /// Maps each node's k attribute to its unwrapped text; a repeated key overwrites the
        /// earlier value.
        /// </summary>
        public static Dictionary<string, string> ExtensionsToDict(XmlNodeList list, string k)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            for(int i = 0; i < list.Count; i++)
            {
                XmlNode node = list.Item(i);
                string key = node.Attributes[k].Value;
                dict[key] = GetXmlCData(node.InnerText);
            }
            return dict;
        }

        /// <summary>
        /// Matches by substring, so type "audio/mpeg" matches "mpeg"; nodes without a type are
        /// skipped, and null means no match.
        /// </summary>
        private static XmlNode FindMediaFormat(string format, XmlNodeList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                bool noType = (list.Item(i).Attributes["type"] == null);
                if (!noType && list.Item(i).Attributes["type"].Value.IndexOf(format)>-1)
                {
                    return list.Item(i);
                }
            }

            return null;
        }

        /// <summary>
        /// A child's descendants are added before the child, and Add overwrites by name, so for a
        /// repeated name the node reached last is kept.
        /// </summary>
        public static void ForElementInXml(XmlNode doc, XmlAdData data)
        {
            XmlNodeList children = doc.ChildNodes;

            for (int i = 0; i < children.Count; i++)
            {
                if (children[i].HasChildNodes)
                {
                    ForElementInXml(children[i], data);
                }
				
                data.Add(children[i]);				
            }
        }

		public static string GetAudioByFormat(XmlNodeList list)
		{
			string[] mediaFormats = { "ogg", "mpeg", "unknown" };

		    if (Application.isMobilePlatform)
		    {
		        mediaFormats[0] = "mpeg";
		        mediaFormats[1] = "ogg";
		    }

            // These run on every platform, so the search order is always mpeg, ogg, then
            // "unknown".
            mediaFormats[0] = "mpeg";
            mediaFormats[1] = "ogg";

            for (int i = 0; i < mediaFormats.Length; i++)
		    {
		        XmlNode node = FindMediaFormat(mediaFormats[i], list);
		        if (node != null)
		        {
		            return GetXmlCData(node.InnerText);
		        }
		    }
			
			return null;
		}

	    /// <summary>
	    /// Only the last colon-separated field is parsed, so "00:00:30" gives 30; a missing node
	    /// gives 0.
	    /// </summary>
	    public static float GetDuration(XmlNode duration)
	    {
	        if (duration == null)
	            return 0;
	        

	        var raw = GetXmlCData(duration.InnerText);
	        var values = raw.Split(':');

	        return float.Parse(values[values.Length - 1]);
	    }

		/// <summary>
		/// Keeps the child with the largest width times height, so 300x250 (75000) beats 320x50
		/// (16000); ties keep the earlier node. Returns null with 0x0 when there is no parent or no
		/// children.
		/// </summary>
		public static XmlNode GetMaxBannerSizeNode(XmlNode parent, out int width, out int height)
		{
			XmlNode res = null;
			width = height = 0;
            if (parent == null)
                return res;
			
		    if (parent.ChildNodes == null)
		        return res;

			for (int i = 0; i < parent.ChildNodes.Count; i++)
			{
				XmlNode node = parent.ChildNodes [i];
				int w = int.Parse(node.Attributes ["width"].Value);
				int h = int.Parse(node.Attributes ["height"].Value);
				if (width * height < w * h) 
				{
					res = node;
					width = w;
					height = h;
				}
			}
			
			return res;
		}

	    /// <summary>
	    /// The value always comes from the "skipTime" entry, with colons turned into dots, so "1:5"
	    /// parses as 1.5.
	    /// </summary>
	    public static double? GetSkipTime(bool skip, Dictionary<string, string> ext)
	    {
	        if (!skip)
	            return null;

	        if (!ext.ContainsKey("skipTime") && !ext.ContainsKey("skipTime2"))
	            return null;


	        string raw = ext["skipTime"].Replace(":",".");
            return Double.Parse(raw);

	    }

		/// <summary>
		/// The last StaticResource and the last CompanionClickThrough win, while every
		/// CompanionClickTracking URL is added as a click statistic.
		/// </summary>
		public static string GetStaticResource(XmlNode parent, AdmanStatData data, out string click) 
		{
		    click = null;
            string img = null;
			for (int i = 0; i < parent.ChildNodes.Count; i++) 
			{
				XmlNode node = parent.ChildNodes [i];

				if (node.Name == "StaticResource")
				{
					img = GetXmlCData (node.InnerText);
				}

				if (node.Name == "CompanionClickThrough") 
				{
					click = GetXmlCData (node.InnerText);
				}

				if (node.Name == "CompanionClickTracking")
				{
				    data.Append(AdmanStat.Click, GetXmlCData(node.InnerText));
				}
			}

			return img;
		}

		/// <summary>
		/// Text without a CDATA marker is returned unchanged; otherwise the part between "CDATA[" and
		/// "]]>".
		/// </summary>
		public static string GetXmlCData(string data)
		{
			int ind = data.IndexOf ("CDATA");
			if (ind == -1) 
			{
				return data;
			}
				
			// Skips the six characters of "CDATA[" and stops before the last "]]>";
			// "<![CDATA[x.mp3]]>" gives "x.mp3".
			return data.Substring (ind + 6, data.LastIndexOf ("]]>") - ind - 6);

		}

	    /// <summary>
	    /// Null when no tag was found; otherwise TrackingEvents, MediaFiles and Extensions must
	    /// exist, because their children are read without null checks.
	    /// </summary>
	    public static AdmanData ParseXmlAdData(XmlAdData data)
	    {
	        if (data.IsEmpty())
	            return null;

	        XmlNode imp = data.GetNode(TagName.Impression);
	        AdmanStatData adstats = new AdmanStatData();
	        foreach (XmlNode node in data.GetNode(TagName.TrackingEvents).ChildNodes)
	        {
	            adstats.Append(node.Attributes["event"].Value, GetXmlCData(node.InnerText));
	        }

	        if (imp != null)
	        {
	            adstats.Append("impression", GetXmlCData(imp.InnerText));
	        }

            AdmanSoundData soundObject = new AdmanSoundData(
				GetAudioByFormat(data.GetNode(TagName.MediaFiles).ChildNodes),
	            GetDuration(data.GetNode(TagName.Duration)));


	        int w = 0;
	        int h = 0;
	        string click = string.Empty;
	        XmlNode maxImage = GetMaxBannerSizeNode(data.GetNode(TagName.CompanionAds), out w, out h);
	        // The banner and click URL exist only if a companion with positive area was found;
	        // otherwise click stays empty.
	        AdmanBannerData imageData = maxImage != null ? new AdmanBannerData(GetStaticResource(maxImage, adstats, out click), w,h) : null;

	        var ext = ExtensionsToDict(data.GetNode(TagName.Extensions).ChildNodes, "type");
	        var skippable = ext.ContainsKey("skipTime");
            var setData = new AdmanSettingsData(skippable, GetSkipTime(skippable, ext));

	        string newBuyText = null;
	        if (ext.ContainsKey("linkTxt"))
	        {
	            newBuyText = ext["linkTxt"];
	        }
            

	        return new AdmanData(
				data.GetNodeAttr(TagName.Creative, "id"),
				click,
				newBuyText,
	            soundObject, imageData, 
	            adstats,
                setData);
	    }
    }
}

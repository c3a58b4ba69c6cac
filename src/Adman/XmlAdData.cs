/*
 * Keeps one XmlNode per TagName, keyed by member name and pre-filled with null so only those names
 * are accepted. VastXml fills it during its tree walk and then reads nodes and attributes back by
 * tag.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Adman
{
    public class XmlAdData
    {

        public readonly Dictionary<string, XmlNode> Nodes;

        public XmlAdData()
        {
            Nodes = new Dictionary<string, XmlNode>();
            foreach (TagName tag in Enum.GetValues(typeof(TagName)))
            {
                Nodes.Add(Util.AsString(tag), null);
            }
        }

        public bool HasNodeType(string name)
        {
            return Nodes.ContainsKey(name);
        }
               
        /// <summary>
        /// Stores the node only when its element name is a TagName member, replacing any earlier
        /// node of that name, and reports whether it was stored.
        /// </summary>
        public bool Add(XmlNode node)
        {
            if (HasNodeType(node.Name))
            {
                Nodes[node.Name] = node;
                return true;
            }

            return false;            
        }

        /// <summary>
        /// A known tag that was never added returns null.
        /// </summary>
        public XmlNode GetNode(System.Object tagName) 
        {
            return Nodes[Util.AsString(tagName)];
        }       

        public string GetNodeAttr(string key, string attr)
        {
            if (Nodes[key] == null)
                return null;

            if (Nodes[key].Attributes[attr] == null)
                return null;

            return Nodes[key].Attributes[attr].Value;
        }

        public string GetNodeAttr(System.Object tagName, string attr)
        {
            return GetNodeAttr(Util.AsString(tagName), attr);
        }

        /// <summary>
        /// True while every slot is still null.
        /// </summary>
        public bool IsEmpty()
        {
            int emptyNodes = Nodes.Count;
            foreach (XmlNode node in Nodes.Values)
            {
                if (node != null)
                    emptyNodes--;
            }

            return (emptyNodes == Nodes.Count);
        }
    }
}

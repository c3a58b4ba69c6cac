/*
 * Converts a TagName value to its enum member name with Enum.GetName.
 */
using System;
using UnityEngine;

namespace Adman
{
    public static class Util
    {

        public static string AsString(System.Object enumEl)
        {
            return Enum.GetName(typeof(TagName), enumEl);
        }
    }
}

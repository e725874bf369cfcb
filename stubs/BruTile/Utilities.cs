// Stand-in for BruTile's Utilities: picks the schema level nearest to a resolution.
using System;
using System.Collections.Generic;

namespace BruTile
{
    public static class Utilities
    {
        /// <summary>
        /// The id of the level whose units per pixel lie nearest to unitsPerPixel (compared on a
        /// logarithmic scale, since levels halve from one to the next).
        /// </summary>
        public static string GetNearestLevel(IDictionary<string, Resolution> resolutions, double unitsPerPixel)
        {
            if (resolutions == null || resolutions.Count == 0) throw new ArgumentException("No resolutions", "resolutions");

            string result = null;
            var best = double.MaxValue;
            var target = Math.Log(Math.Max(unitsPerPixel, double.Epsilon));
            foreach (var pair in resolutions)
            {
                var distance = Math.Abs(Math.Log(pair.Value.UnitsPerPixel) - target);
                if (result == null || distance < best)
                {
                    best = distance;
                    result = pair.Key;
                }
            }
            return result;
        }
    }
}

/*
 * Rect helper that grows a rectangle by the same amount on opposite sides, keeping its center
 * where it was.
 */
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityRectExtensions
    {
        /// <summary>
        /// Inflates the rectangle by the supplied width and height
        /// </summary>
        /// <param name="r">The rectangle to inflate</param>
        /// <param name="delta">How much to expand in the width and height</param>
        /// <returns>The new rectangle</returns>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // Each side moves out by delta: (0,0,10,10) inflated by (1,2) becomes (-1,-2,12,14),
            // and a negative delta shrinks it.
            return new Rect(
                    r.xMin - delta.x, r.yMin - delta.y,
                    r.width + (delta.x * 2), r.height + (delta.y * 2));
        }
    }
}

// Stand-in for the 2D sprite/animation plug-in (Bass2D). The real plug-in draws a
// region of a sprite sheet; here it only keeps the region and order the game sets.
using UnityEngine;

namespace Bass2D
{
    /// <summary>
    /// A still sprite cut from a sprite sheet at pixel position _posPixed.
    /// </summary>
    public class StaticSprite : MonoBehaviour
    {
        // Pixel position of the region in the sprite sheet
        public Vector2 _posPixed;

        // Draw order inside the sorting layer
        public int mSortOrder;

        /// <summary>
        /// Redraw with the current region (nothing is drawn in the stand-in).
        /// </summary>
        public void Refresh()
        {
        }
    }
}

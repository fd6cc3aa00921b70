// Stand-in for the 2D sprite/animation plug-in (Bass2D). The real plug-in draws frame
// animations of 2D sprites; here it only keeps the values the game sets and reads.
using UnityEngine;

namespace Bass2D
{
    /// <summary>
    /// 2D frame animation of a sprite sheet: draw order and the attach point name.
    /// </summary>
    public class Amin_2D_Ex : MonoBehaviour
    {
        // Draw order inside the sorting layer
        public int mSortOrder;

        // Name of the point under the creature's "root/Ponit" node the effect attaches to ("" = none)
        public string attachPos = string.Empty;

        public int sortOrder
        {
            get { return mSortOrder; }
            set { mSortOrder = value; }
        }
    }
}

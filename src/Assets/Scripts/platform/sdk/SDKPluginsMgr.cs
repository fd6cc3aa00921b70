/*
 * A MonoBehaviour whose Start and Update callbacks are both empty.
 */
using UnityEngine;

namespace SDKMGR
{
    public class SDKPluginsMgr : MonoBehaviour
    {
        void Start()
        {
        }

        void Update()
        {
        }
    }
}

using UnityEngine;
using right;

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

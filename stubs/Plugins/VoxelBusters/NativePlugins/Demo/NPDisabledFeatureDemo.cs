// Stand-in for NPDisabledFeatureDemo of the Voxel Busters native plug-in: the demo MonoBehaviour
// that TwitterDemo and WebViewDemo derive from.
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
    public class NPDisabledFeatureDemo : MonoBehaviour
    {
    }
}

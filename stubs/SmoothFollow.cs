// Stand-in for the standard assets' camera follow: the target that it follows, nothing that moves.
namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Transform target;
    }
}

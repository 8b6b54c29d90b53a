// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects.BlurOptimized): a plain component.
using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
}

// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects.BlurOptimized and
// ColorCorrectionCurves, the camera's colour correction the settings switch): plain components.
using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
    public class ColorCorrectionCurves : MonoBehaviour { }
}

// Stand-in for the AQUAS water asset's reflection component (AQUAS_Reflection): a plain component, nothing is drawn.
using UnityEngine;

public class AQUAS_Reflection : MonoBehaviour { }

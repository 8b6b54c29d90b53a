/*
 * Event argument types that each carry a single float or int value.
 */
using UnityEngine;

namespace GameEvents
{
    public class FloatValue : System.EventArgs { public float val { get; set; } }
    public class IntValue : System.EventArgs { public int val { get; set; } }
}

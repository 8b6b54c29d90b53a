/*
 * Empty camera component with no fields or behaviour of its own.
 */
using Control;
using UnityEngine;

    public class GameCamera : MonoBehaviour
    {

    }

/*
 * Serializable group of on-screen control objects switched together by SetAcive; the hit object is
 * not part of that switch.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerControls
{
    public GameObject touchPad;
    public GameObject joystick;
    public GameObject use;
    public GameObject crouch;
    public GameObject controls;
    public GameObject hit;

    public void SetAcive(bool state)
    {
        touchPad.SetActive(state);
        joystick.SetActive(state);
        use.SetActive(state);
        crouch.SetActive(state);
        controls.SetActive(state);
    }
}

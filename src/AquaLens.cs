/*
 * Shows a wet-lens effect whenever EventManager raises dryLense. A drying enables the renderer and
 * steps the material through the spray textures over dryingTime. It then fades the material's
 * _Cutout value to below zero and hides the renderer. dryEnum holds the running drying, so only
 * one runs at a time.
 */
using System.Collections;
using GameEvents;
using UnityEngine;

/// <summary>
/// AquaLens
/// </summary>
public class AquaLens : MonoBehaviour {
    [Header("Set how long the lens stays wet after diving up.")]
    public float wetTime = 1f;

    [Space(5)]
    [Header("Set how long the lens needs to dry.")]
    public float dryingTime = 1.5f;

    public float rundownSpeed = 72f;

    [SerializeField]
    private Material airLensMaterial;

    [SerializeField]
    private Renderer _render;

    [Space(5)]
    public Texture2D[] sprayFrames;

    public Texture2D[] sprayFramesCutout;

    [SerializeField]
    private bool dry;

    /// <summary>
    /// The running Dry coroutine, or null when idle; StartDrying and OnEnable check it to see
    /// whether a drying is in progress.
    /// </summary>
    private IEnumerator dryEnum;


    public AquaLens(Material airLensMaterial)
    {
        this.airLensMaterial = airLensMaterial;
    }

    private void OnEnable()
    {
        EventManager.Instance.dryLense += StartDrying;
        // A drying that OnDisable stopped starts over.
        if (dryEnum != null)
            StartCoroutine(dryEnum = Dry());
    }

    private void OnDisable()
    {
        EventManager.Instance.dryLense -= StartDrying;
        if (dryEnum != null)
            StopCoroutine(dryEnum);
    }

    /// <summary>
    /// Ignores events while a drying is running, so repeated dryLense events never stack
    /// coroutines.
    /// </summary>
    private void StartDrying()
    {
        if (dryEnum != null)
            return;

        dryEnum = Dry();
        StartCoroutine(dryEnum);
    }

    private IEnumerator Rundown()
    {
        foreach (var tex in sprayFrames) {
            // Each frame waits an equal share of dryingTime; for example, 1.5 s over 10 frames is
            // 0.15 s per frame.
            yield return new WaitForSeconds(dryingTime/sprayFrames.Length);
            NextFrame();
        }
    }

    private IEnumerator Dryng()
    {
        // Counts from 1 down to just below -0.1 at real-time rate and writes i / wetTime; with
        // wetTime 1 the cutout fades from 1 to about -0.1 over roughly 1.1 s.
        float i = 1;
        while (i > -.1f) {
            SetCutout(i / wetTime);
            yield return null;
            i -= Time.deltaTime;
        }
    }

    private IEnumerator Dry() {
        _render.enabled = true;
        SetCutout(1);
        yield return Rundown();
        yield return Dryng();
        // Clearing dryEnum before the renderer is hidden lets the next dryLense event start a
        // fresh drying.
        dryEnum = null;
        _render.enabled = false;
    }

    private int _sprayFrameIndex;

    private void NextFrame() {
        // Wraps to the first frame; sprayFramesCutout is read with the same index, so it needs at
        // least as many entries as sprayFrames.
        if (_sprayFrameIndex >= sprayFrames.Length) {
            _sprayFrameIndex = 0;
        }
        airLensMaterial.SetTexture("_CutoutReferenceTexture", sprayFramesCutout[_sprayFrameIndex]);
        airLensMaterial.SetTexture("_Normal", sprayFrames[_sprayFrameIndex]);
        _sprayFrameIndex++;
    }

    private void SetCutout(float value)
    {
        airLensMaterial.SetFloat("_Cutout", value);
    }
}

/*
 * Acts as two one-shot Inspector buttons that also work in the editor. Ticking a flag resets it
 * and either turns shadows and reflection probes off, or turns them back on with simple probes,
 * for the renderers below this object.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class DisableShadows : MonoBehaviour {
	public bool disableShadows;
	public bool enableShadows;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (disableShadows) {
			disableShadows = false;
			
			// GetComponentsInChildren without arguments includes this object but skips inactive
			// children.
			Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs) {
				r.shadowCastingMode = ShadowCastingMode.Off;
				r.receiveShadows = false;
				r.reflectionProbeUsage = ReflectionProbeUsage.Off;
			}
		}
		
		if (enableShadows) {
			enableShadows = false;
			
			Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
			foreach(Renderer r in rs) {
				r.shadowCastingMode =  ShadowCastingMode.On;
				r.receiveShadows = true;
				r.reflectionProbeUsage = ReflectionProbeUsage.Simple;
			}
		}
	}
}

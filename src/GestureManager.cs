/*
 * Shows an on-screen gesture hint. StartGesture activates the object and hides all hint graphics.
 * It then plays the clip for the gesture type along with the blink animation, and enables only
 * that gesture's graphics. Awake publishes the component through the static Instance.
 */
using UnityEngine;
public class GestureManager : MonoBehaviour
{
	public enum GestureType
	{
	    SlideAllAxis,
	    SlideHorizontal,
	    SlideVertical,
	    Tap	    
	}
    public static GestureManager Instance;
    [SerializeField]
    private GameObject horizontalSlide;
    [SerializeField]
    private GameObject verticalSlide;
    [SerializeField]
    private GameObject tap;
    [SerializeField]
    private GameObject highLight;
    [SerializeField]
    private Animation _anim;
    [SerializeField]
    private Animation _BlickAnim;
    [SerializeField]
    AnimationClip[] anims;

    void Awake()
    {
        Instance = this;
    }

    public void OnEnable()
    {
        _anim.Stop();
        _anim.Play();
        _BlickAnim.Stop();
    }

    public void StartGesture(GestureType type)
    {
        gameObject.SetActive(true);

        SetActiveAll(false);

        // anims is indexed by the enum's integer value, so its order must match GestureType:
        // SlideAllAxis 0, SlideHorizontal 1, SlideVertical 2, Tap 3.
        _anim.clip = anims[(int)type];
        // Dividing by timeScale keeps the hint at normal real-time speed; at a timeScale of 0.5
        // the clip speed becomes 2.
        if (_anim[_anim.clip.name]) _anim[_anim.clip.name].speed = 1f/Time.timeScale;
        _anim.Stop();
        _anim.Play();

        _BlickAnim.Stop();
        _BlickAnim.Play();

        switch (type)
        {
            case GestureType.SlideAllAxis:
                horizontalSlide.SetActive(true);
                verticalSlide.SetActive(true);
                break;
            case GestureType.SlideHorizontal:
                horizontalSlide.SetActive(true);
                break;
            case GestureType.SlideVertical:
                verticalSlide.SetActive(true);
                break;
            case GestureType.Tap:
                tap.SetActive(true);
                break;
        }
    }

    public void SetActiveAll(bool state)
    {
        horizontalSlide.SetActive(state);
        verticalSlide.SetActive(state);
        tap.SetActive(state);
        _BlickAnim.Stop();
    }
}

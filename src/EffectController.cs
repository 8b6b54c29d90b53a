/*
 * Routes 2D effect requests to the scene's effect components. CreateEffect picks a component by
 * Effect2DType, and any other type does nothing. CreateMove activates the object and animates it
 * to dest while it shrinks from scale 3 to 1.
 */
using UnityEngine;

class EffectController : RootMotion.Singleton<EffectController>
{
    [SerializeField]
    GameObject iconPrefab;

    [SerializeField]
    private Effect2DMoveIcon effectMoveIcon;

    [SerializeField]
    private EffectPickupProgress effectPickupingProgress;
    
    public void CreateEffect(Effect2DType type, IEffect2DArgs args)
    {
        switch (type)
        {
            case Effect2DType.MoveIcon:
                {
                    effectMoveIcon.Init(args, iconPrefab);
                    break;
                }
			case Effect2DType.PickupProgress:{
					effectPickupingProgress.Init(args);
					break;
				}
        }
    }

	public void CreateMove(GameObject go, Vector2 ViewportPosition, RectTransform dest){
		Debug.Log ("CreateMove");
		go.SetActive (true);
		effectMoveIcon.Init(go, ViewportPosition, dest, 3.0f, 1.0f);
	}
}

/*
 * Tracks interactables whose colliders are inside the player's trigger sphere. Entering spawns a
 * world icon and adds the object to the list, and leaving despawns the icon and removes the
 * object. The first entry is the current target: it is drawn in its own colour while the others
 * are grey and partly transparent. The use button shows only while the list is non-empty, and the
 * use input, subscribed while enabled, calls Use on that first entry.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using GameItems;

public class PickupTrigger : MonoBehaviour {

	public static event System.Action pickupTriggerEnter;
	public static PickupTrigger instance;
	[SerializeField] private const float defaultRange = 2.5f;
	public float InteractRange
	{
		get { return interactRange; }
		// Also resizes the trigger sphere, so spCollider must be set; Awake takes it from the same
		// object when none is assigned.
		set { spCollider.radius = interactRange = value;}
	} 
	[SerializeField] private float interactRange = defaultRange;
	public SphereCollider spCollider;
	[SerializeField] public List<PickupImage> icons = new List<PickupImage>();
	/// <summary>
	/// Grey (0.5, 0.5, 0.5) with alpha 1 - 1/3, about 0.67.
	/// </summary>
	private static readonly Color inactiveColor = Color.gray - Color.black / 3;
	[System.Serializable]
	public class PickupImage
	{
		public Color color;
		public Color normalColor;
		public Interactable interactable;
	}

	public void AddIcon(PickupImage pi)
	{
		SetIconColor(pi, icons.Count == 0);
		icons.Add(pi);
		InterfaceController.Instance._playerControls.use.SetActive(icons.Count != 0);
	}
	public void RemoveInactive()
	{
		icons.RemoveAll(x => !x.interactable.icon.activeInHierarchy);
		InterfaceController.Instance._playerControls.use.SetActive(icons.Count != 0);
		if(icons.Count != 0) SetIconColor(icons[0], true);
	}
	public void RemoveIcon(Interactable inter)
	{
		icons.Remove(icons.FirstOrDefault(x => x.interactable == inter));
		InterfaceController.Instance._playerControls.use.SetActive(icons.Count != 0);
		if(icons.Count != 0) SetIconColor(icons[0], true);
	}

	private void SetIconColor(PickupImage image, bool isActive)
	{
		image.interactable.icon.GetComponent<Renderer>().material.SetColor("_ColorNew", isActive?image.normalColor:inactiveColor);
	}
	public void PickupTriggerEnter()
	{
		if (pickupTriggerEnter != null) pickupTriggerEnter();
	}
	void Awake()
	{
		instance = this;
		if (!spCollider)
		{
			spCollider = GetComponent<SphereCollider>();
		}
	}
	void OnEnable()
	{
		UserControl.onUse += Use;
	}
	void OnDisable()
	{
		UserControl.onUse -= Use;
	}
	void Use()
	{
		if(icons.Count == 0) return;
		icons[0].interactable.Use();
		// Checked again after the call, so a list that was emptied during it is not indexed.
		if(icons.Count == 0) return;
		SetIconColor(icons[0], true);
	}
	void SetRange(bool state)
	{
		InteractRange = state ? 0.01f : defaultRange;
	}
	void OnTriggerEnter(Collider _collider)
	{
		var _icons = _collider.GetComponents<InteractableBase>() ?? _collider.GetComponentsInParent<InteractableBase>();
		if(_icons == null) return;
		foreach (var i in _icons)
		{
			if (!i.canInteract) continue;
			// Entries with zero interactTime get no icon and are skipped here.
			if (!Mathf.Approximately(i.interactTime, 0))
			{
				i.SpawnIcon();
				var color = i.icon.GetComponent<Renderer>().material.GetColor("_ColorNew");
				var img = new PickupImage {normalColor = color, interactable = i};
				AddIcon(img);
			}
		}
		// Raised after every enter, even when nothing was added.
		PickupTriggerEnter();
	}
	void OnTriggerExit(Collider _collider)
	{
		var _icons = _collider.GetComponents<Interactable>();

		if(_icons == null) return;
		foreach (var i in _icons)
		{
			if (i.canInteract)
			{
				i.DespawnIcon();
				RemoveIcon(i);
			}
		}
	}
}

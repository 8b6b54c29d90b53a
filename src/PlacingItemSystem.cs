/*
 * Lets the player pick a spot for an inventory item and commit it to the world. Place takes one
 * unit from the inventory, spawns the item and passes it to TurnOn. TurnOn reads the item's
 * PlaceItem data and box collider, then starts the Placing coroutine. Each frame, Placing either
 * snaps the item onto a matching combine point under the camera's aim or sets it on the highest
 * surface there, then runs the height check, which recolours it. AcceptPlaceItem runs the height,
 * collision and combine checks before committing, while TurnOff ends placement and by default
 * returns the unit. CheckCombines writes hitedMatrixId, rootPlaceItem and deltaMatrix, which
 * AcceptPlaceItem later passes to MatrixManager.
 */
using SmartLocalization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlacingItemSystem : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static PlacingItemSystem Instance;
    public bool isDebug;

    public Image itemIcon;
    public Text itemText;

    public bool isCombinable;
    public bool combined;

    public GameObject placingItem;
    /// <summary>
    /// PlaceItem component of placingItem, set in TurnOn; its flags decide which checks run and how
    /// the item is posed.
    /// </summary>
    private GameItems.PlaceItem _placeData;

    /// <summary>
    /// Collider size after RotateVector3_X, so y and z reflect the collider's X tilt; it sizes the
    /// surface box cast and the collision ray.
    /// </summary>
    private Vector3 _itemSize;
    /// <summary>
    /// Collider center in local space; only its y is used, to raise the start of the collision ray.
    /// </summary>
    private Vector3 _itemPos;

    /// <summary>
    /// Handle of the running Placing coroutine; non-null means placement is active, and TurnOff
    /// uses it as its gate.
    /// </summary>
    private IEnumerator _placing;

    /// <summary>
    /// These three are filled in TurnOn only when isCheckDif is set and the spawned root has a
    /// MeshRenderer.
    /// </summary>
    private MeshRenderer meshRend;
    private Material goodColor;
    private Material badColor;
    public Shader badShader;
    /// <summary>
    /// Reach of the camera rays in world units, for both the combine search and the surface search.
    /// </summary>
    const float MaxLegth = 15;

    /// <summary>
    /// Results of the last CheckCombines, reset at its start so a miss leaves 0, null and zero.
    /// </summary>
    int hitedMatrixId = 0;
    GameItems.PlaceItem rootPlaceItem;
    Vector2 deltaMatrix = Vector2.zero;

    void Awake() {
        PlacingItemSystem.Instance = this;
    }

    /// <summary>
    /// TurnOff runs first, so a placement already in progress ends and gets its unit back before a
    /// new unit is taken. The item spawns at the origin until Placing moves it.
    /// </summary>
    public void Place(int ID) {
        TurnOff();
        InventoryDB.inventoryDB.RemoveItem(ID, 1);
        TurnOn(SmartPool.Instance.Spawn(ID, Vector3.zero, Quaternion.identity));
    }

    /// <summary>
    /// RaycastAll returns hits in no set order, so the first qualifying hit in array order wins,
    /// which is not necessarily the nearest.
    /// </summary>
    bool CheckCombines() {
        hitedMatrixId = 0;
        rootPlaceItem = null;
        deltaMatrix = Vector2.zero;
        foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.transform.position, Camera.main.transform.forward, MaxLegth)) {
            GameItems.PlaceItem hitItem = hit.collider.GetComponent<GameItems.PlaceItem>();

            // The ray may hit a child collider, so the PlaceItem is also looked for in the
            // parents.
            if (!hitItem) {
                hitItem = hit.collider.GetComponentInParent<GameItems.PlaceItem>();

                if (!hitItem) {
                    continue;
                }
            }


            // The hit point's placingID is turned into a CombinedPoints name and string-compared
            // with each entry of combineBuildName. An id with no enum name gives null and matches
            // nothing.
            if (!_placeData.combineBuildName.Exists(x => x.ToString() == System.Enum.GetName(typeof(GameItems.CombinedPoints), hitItem.placingID))) {
                continue;
            }

            // The held item snaps to the point, and the point's deltaRotation is applied as a
            // local Euler offset.
            placingItem.transform.position = hitItem.transform.position;

            placingItem.transform.rotation = hitItem.transform.rotation * Quaternion.Euler(hitItem.deltaRotation);

            deltaMatrix = hitItem.pointDelta;
            // The matrix root is the first PlaceItem under the hit's top-level root, which can
            // differ from hitItem.
            rootPlaceItem = hit.transform.root.GetComponentInChildren<GameItems.PlaceItem>();
            hitedMatrixId = rootPlaceItem.matrixId;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when a downward ray over the item finds another object whose PlaceItem has the
    /// same buildingType. For example, with a center y of 0.5 and a size y of 1, the ray starts 1.2
    /// × (0.5 + 0.5) = 1.2 above the pivot and runs 1 unit, down to 0.2 above it.
    /// </summary>
    bool CheckCollisions(Vector3 objectSize) {
        return Physics.RaycastAll(placingItem.transform.position + 1.2f * Vector3.up * (_itemPos.y + objectSize.y / 2), Vector3.down, objectSize.y)
            .Where(rhit => rhit.transform != placingItem.transform)
            .Select(rhit => rhit.transform.GetComponent<GameItems.PlaceItem>())
            .Any(plItem => plItem && plItem.buildingType == _placeData.buildingType); ;
    }

    /// <summary>
    /// The loop runs while placingItem is non-null; the snap from CheckCombines replaces the
    /// surface search for that frame.
    /// </summary>
    private IEnumerator Placing(Vector3 objectSize) {
        Transform player = PlayerStats.instance.transform;
        // Waits one frame before the first pose.
        yield return null;

        while (placingItem != null) {
            bool placed = false;
            if (!CheckCombines()) {
                // The first non-trigger hit along the camera ray, in array order, picks the aim
                // point.
                foreach (RaycastHit camHit in Physics.RaycastAll(Camera.main.transform.position, Camera.main.transform.forward, MaxLegth)) {
                    if (!camHit.collider.isTrigger) {
                        float maxY = float.NegativeInfinity;
                        RaycastHit maxRH = new RaycastHit();

                        // The cast starts 3 units above the aim point. Non-normalized items use a
                        // box of their half size, so the highest contact anywhere under the
                        // footprint sets the height. Normalized items use a single ray and tilt to
                        // its surface.
                        if (!_placeData.normalize) {
                            foreach (RaycastHit rhit in Physics.BoxCastAll(camHit.point + 3 * Vector3.up, objectSize / 2, Vector3.down)) {

                                // Triggers and the player's own collider are skipped, so the item
                                // never stacks on the player.
                                if (!rhit.collider.isTrigger && rhit.collider != PlayerStats.instance.GetComponent<Collider>()) {
                                    if (rhit.point.y > maxY) {
                                        maxRH = rhit;
                                    }
                                    maxY = (rhit.point.y > maxY) ? rhit.point.y : maxY;
                                }
                            }
                        } else {
                            foreach (RaycastHit rhit in Physics.RaycastAll(camHit.point + 3 * Vector3.up, Vector3.down)) {
                                if (!rhit.collider.isTrigger && rhit.collider != PlayerStats.instance.GetComponent<Collider>()) {
                                    if (rhit.point.y > maxY) {
                                        maxRH = rhit;
                                    }
                                    maxY = (rhit.point.y > maxY) ? rhit.point.y : maxY;
                                }
                            }
                        }

                        // x and z come from the aim point; y comes from the highest contact found.
                        placingItem.transform.position = new Vector3(camHit.point.x, maxY, camHit.point.z);

                        if (_placeData.normalize) {
                            // The item's up is first aligned with the surface normal, then the
                            // player's rotation is applied on top in that tilted frame.
                            placingItem.transform.up = maxRH.normal;
                            placingItem.transform.rotation = placingItem.transform.rotation * player.rotation;
                        } else {
                            placingItem.transform.rotation = player.rotation;
                        }

                        placed = true;
                        break;
                    }
                }
                // With no solid hit within MaxLegth, the item hangs 10 units in front of the
                // player.
                if (!placed) {
                    placingItem.transform.position = player.position + player.forward * 10;
                }
            }

            // Called only to recolour the item; the result is not used here.
            IsHightDifference();

            yield return null;
        }

        Debug.Log("placingItem == null");
    }

    /// <summary>
    /// Returns true when nothing but the item lies within maxHeightDif along the item's own down
    /// from position + rayOffSet. The material is set to good first and switched to bad only in
    /// that case. Returns false without touching colours when isCheckDif is off.
    /// </summary>
    bool IsHightDifference() {
        if (!_placeData.isCheckDif) {
            return false;
        }

        Vector3 up = placingItem.transform.position + _placeData.rayOffSet;

        if (meshRend) {
            meshRend.material = goodColor;
        }

        if (Physics.RaycastAll(up, -placingItem.transform.up, _placeData.maxHeightDif).Any(minHit => minHit.transform != placingItem.transform)) {
            return false;
        }

        if (meshRend) {
            meshRend.material = badColor;
        }

        return true;
    }

    public void TurnOn(GameObject item) {
        placingItem = item;
        _placeData = item.GetComponent<GameItems.PlaceItem>();
        combined = false;

        // A box collider on the root is preferred; otherwise the first one in its children is
        // used.
        _itemSize = (item.GetComponent<BoxCollider>() != null) ? item.GetComponent<BoxCollider>().size : (item.GetComponentInChildren<BoxCollider>().size);
        _itemPos = (item.GetComponent<BoxCollider>() != null) ? item.GetComponent<BoxCollider>().center : (item.GetComponentInChildren<BoxCollider>().center);

        // Rotates the size about X by the collider's world X angle. At 90°, a size of (1, 2, 3)
        // becomes (1, 3, -2).
        _itemSize = RotateVector3_X(_itemSize, ((item.GetComponent<BoxCollider>() != null) ? item.GetComponent<BoxCollider>() : item.GetComponentInChildren<BoxCollider>()).transform.rotation);

        // Attack input is locked and panel 1 is shown; TurnOff restores panel 0 and unlocks
        // attack.
        InterfaceController.Instance.LockAttack(true);
        InterfaceController.Instance.SetActivePanel(1);

        if (_placeData.isCheckDif) {
            this.meshRend = placingItem.GetComponent<MeshRenderer>();
            if (this.meshRend != null) {
                this.goodColor = this.meshRend.material;
                // The bad material is a copy of the renderer's current material with badShader
                // swapped in.
                this.badColor = new Material(this.goodColor) { shader = this.badShader };
            }
        }

        _placing = Placing(_itemSize);
        StartCoroutine(_placing);
    }

    /// <summary>
    /// Does nothing unless placement is running, else ends it on the game screen. With add true,
    /// the one unit taken by Place or AcceptPlaceItem is given back.
    /// </summary>
    public void TurnOff(bool add = true) {
        if (this._placing == null) {
            return;
        }

        InterfaceController.Instance.LockAttack(false);
        InterfaceController.Instance.SetActivePanel(0);

        // Clearing _placing here makes any later TurnOff call a no-op until TurnOn runs again.
        StopCoroutine(_placing);
        _placing = null;

        if (placingItem != null) {
            SmartPool.Instance.Despawn(placingItem.gameObject);
        }

        if (add) {
            // Gives back items[0] of the place data, using its own id and count.
            InventoryDB.inventoryDB.AddItem(_placeData.items[0].id, _placeData.items[0].count);
        }

        placingItem = null;
    }

    /// <summary>
    /// The height and collision failures only log and keep placement running; a failed combine
    /// shows the CantPlace dialog instead.
    /// </summary>
    public void AcceptPlaceItem() {
        if (_placeData.isCheckDif && IsHightDifference()) {
            Debug.LogWarning("IsHightDifference Too Much");
            return;
        }

        if (_placeData.isCheckCollisions && CheckCollisions(_itemSize)) {
            Debug.LogWarning("CheckCollisions ");
            return;
        }

        if (_placeData.requierCombine && !CheckCombines()) {
            ErrorDialog.Instance.SetError(ErrorDialog.ErrorType.CantPlace, ErrorDialog.ActionType.onlyCansel);
            return;
        }

        _placeData.Place();

        // Matrix parts use the results of the most recent CheckCombines: this call when
        // requierCombine is set, otherwise the one from the coroutine's last frame.
        if (_placeData.isMatrixPart) {
            Debug.LogWarning("DELTA_" + deltaMatrix);
            MatrixManager.instance.NewElement(rootPlaceItem, _placeData, hitedMatrixId, deltaMatrix);
        } else {
            SaveController.instance.objects.Add(placingItem);
        }

        SoundSystem.instance.PlayOneshot(SoundSystem.instance.placeSound, 1);

        // This count is what remains after the unit being placed was already taken.
        int count = InventoryDB.inventoryDB.GetRecord(_placeData.items[0].id).count;

        if (count < 1) {
            // placingItem is cleared before TurnOff, so the placed object is not despawned; add is
            // false, so nothing is returned.
            placingItem = null;
            TurnOff(false);
        } else {
            // Takes the next unit and spawns a fresh copy, loaded from Resources under the name
            // DB_Core gives for the item's id.
            InventoryDB.inventoryDB.RemoveItem(_placeData.items[0].id, 1);
            TurnOn(placingItem = SmartPool.Instance.Spawn(Resources.Load("Items/" + GameItems.DB_Core.IdToName(_placeData.items[0].id)) as GameObject));
            _placeData = placingItem.GetComponent<GameItems.PlaceItem>();
        }
    }

    public void CancelPlaceItem() {
        TurnOff();
    }

    /// <summary>
    /// Rotates y and z by the quaternion's Euler x angle, converted from degrees to radians, and
    /// keeps x unchanged. For 90°, (1, 2, 3) becomes (1, 3, -2).
    /// </summary>
    static Vector3 RotateVector3_X(Vector3 vector, Quaternion rotation) {
        Vector3 res = Vector3.one;
        res.x = vector.x;
        res.y = vector.y * Mathf.Cos(rotation.eulerAngles.x / 180 * Mathf.PI) + vector.z * Mathf.Sin(rotation.eulerAngles.x / 180 * Mathf.PI);
        res.z = -vector.y * Mathf.Sin(rotation.eulerAngles.x / 180 * Mathf.PI) + vector.z * Mathf.Cos(rotation.eulerAngles.x / 180 * Mathf.PI);
        return res;
    }
}

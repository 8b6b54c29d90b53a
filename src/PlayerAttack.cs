/*
 * Turns a screen tap into the equipped item's action. OnClick builds a ray from the GetNPCamera
 * camera, and Attack sphere-casts along it, sorts the hits and starts SetAction if no action is
 * running. SetAction picks a coroutine by weaponType: bow shot, torch toggle, fishing cast, or
 * melee by default. The attack field holds the running action, so taps are dropped until SetAction
 * clears it; after any non-Null weapon, SetAction reports durability/300 to EventManager. Melee
 * and bow find an EnvironmentObject target, wear the equipped item through EquipSystem, and drive
 * Animator floats and FinalIK hand weights. Handlers for fishing end and player updates are added
 * in OnEnable and removed in OnDisable.
 */
using CnControls;
using GameEvents;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerAttack : MonoBehaviour {

    /// <summary>
    /// PlayerUpdate clears isSwipe when this button is released.
    /// </summary>
    public const string attackButtonName = "Pickup";
    private const float DeswipeTime = 0.3f;

    /// <summary>
    /// Set in Start. OnClick reads this field directly, so taps before Start or before any instance
    /// lookup are ignored.
    /// </summary>
    static PlayerAttack _instance;

    /// <summary>
    /// Raised at the start of every melee attempt, before any target is found, so it fires even on
    /// a miss.
    /// </summary>
    public static event Action meleAttack;

    [Header("Animation Helpers")]
    public MonoBehaviour helper;

    /// <summary>
    /// Fishing swaps these two on after a good cast, and FinishFishing swaps them back.
    /// </summary>
    public MonoBehaviour fishingHelper;

    public RootMotion.FinalIK.FullBodyBipedIK attackHelper;

    [SerializeField]
    [Header("Attack  Values")]
    private float _timer;

    public float attackRate = 0.5f;

    /// <summary>
    /// Length of the sphere cast in Attack.
    /// </summary>
    public float attackRange = 3;

    /// <summary>
    /// disDurability - Значения при атаке по объету. 
    /// </summary>
    public int disDurability = 2;

    /// <summary>
    /// Sent with melee damage and compared with the target's type to scale wear.
    /// </summary>
    public GameItems.DamageType damageType;

    [SerializeField]
    private GameItems.WeaponType _weaponType;

    /// <summary>
    /// Added to baseDamage on each melee hit; when it is above 0, hit sounds and the tree serif
    /// also play.
    /// </summary>
    public int addDamage = 0;

    private Animator _anim;

    /// <summary>
    /// Static, so one value is shared by every PlayerAttack.
    /// </summary>
    public static int baseDamage = 1;

    public Transform cameraTransform;

    [SerializeField]
    private Transform arrowBox;

    [Header("Attack Audio Controller")]
    public AudioClip[] HitTree;

    public AudioClip[] HitRock;

    public AudioClip[] BowShoot;

    /// <summary>
    /// RequireComponent adds an AudioSource, but this field is not fetched in code and must be
    /// assigned for the hit and shot sounds.
    /// </summary>
    public AudioSource _audioSource;

    private Collider _collider;

    /// <summary>
    /// Set when a cast begins; FishingDelay clears it five real-time seconds after a cast fails or
    /// there are no hooks.
    /// </summary>
    private bool isFishing = false;

    private GameFire _fire;
    /// <summary>
    /// Non-null while Burning runs; Torch uses it to avoid starting a second drain.
    /// </summary>
    private IEnumerator _burn;

    public static PlayerAttack instance {
        get { return _instance ?? (_instance = UnityEngine.Object.FindObjectOfType<PlayerAttack>()); }
    }

    public GameItems.WeaponType weaponType {
        set {
            this.helper.enabled = value == GameItems.WeaponType.Bow;
            this._weaponType = value; ;
        }

        get {
            return this._weaponType;
        }
    }

    public Animator anim {
        // First Animator among the children, cached after the first lookup.
        get { return _anim ?? (_anim = GetComponentInChildren<Animator>()); }
    }

    Collider _Collider {
        // The player's own collider, used to skip self-hits in target searches.
        get { return _collider ?? (_collider = GetComponent<Collider>()); }
        set { _collider = value; }
    }

    /// <summary>
    /// The action now running; while it is non-null, Attack starts nothing new.
    /// </summary>
    IEnumerator attack = null;

    void Start() {
        _instance = this;
    }

    void OnEnable() {
        EventManager.Instance.onFinishFishing += FinishFishing;
        PlayerStats.playerUpdate += PlayerUpdate;
    }

    void OnDisable() {
        EventManager.Instance.onFinishFishing -= FinishFishing;
        PlayerStats.playerUpdate -= PlayerUpdate;
    }

    public void SetAttackHelper(bool state) {
        this.attackHelper.enabled = state;
    }

    /// <summary>
    /// Restores the attack IK and the animation, and frees the action slot.
    /// </summary>
    void FinishFishing(bool success) {
        this.fishingHelper.enabled = false;
        this.attackHelper.enabled = true;

        attack = null;
        anim.SetFloat("Fishing", 0);
    }

    void RefreshArrows() {
        int arrows = InventoryDB.inventoryDB.GetRecord((int)GameItems.AllItems.MakeshiftWoodenArrows).count;
        InterfaceController.Instance.arrowText.text = arrows.ToString();
        // The counter turns green when any arrows remain and red at zero.
        InterfaceController.Instance.arrowText.color = (arrows != 0) ? Color.green : Color.red;
    }

    /// <summary>
    /// Without arrows only a tip shows and nothing is shot. Only animals can be targeted, and
    /// wear is charged before the draw.
    /// </summary>
    IEnumerator BowAttack(RaycastHit[] hits) {
        RefreshArrows();
        if (InventoryDB.inventoryDB.GetRecord((int)GameItems.AllItems.MakeshiftWoodenArrows).count <= 0) {
            EventManager.Instance.SetTip("Not enough arrows.");
            Debug.Log("Недостаточно стрел");
            yield break;
        }

        Debug.Log("BowAttack");

        EnvironmentObject eo = null;
        RaycastHit hit = new RaycastHit();

        bool isFind = false;

        // Hits arrive nearest first, so the target is the nearest hit that has an
        // EnvironmentObject on it or a parent and is not the player.
        foreach (RaycastHit x in hits) {
            EnvironmentObject env = x.collider.GetComponentInParent<EnvironmentObject>() ?? x.collider.GetComponent<EnvironmentObject>();

            if ((eo = env) == null) {
                continue;
            }

            if (x.collider == this._Collider) {
                continue;
            }

            hit = x;
            isFind = true;

            break;
        }

        if (!isFind) {
            yield break;
        }

        // Non-animal targets end here, before any wear or arrow cost.
        if (eo.objectType != GameItems.DamageType.Animal) {
            yield break;
        }

        EquipSystem.Instance.DisDurability(disDurability);
        anim.SetFloat("Bow", 1f);

        yield return new WaitForSeconds(0.5f);

        // The arrow prefab is loaded by the enum value's name and parented to arrowBox so it
        // follows the draw.
        GameObject currentArrow = Instantiate(Resources.Load("Items/" + GameItems.AllItems.MakeshiftWoodenArrows), arrowBox.position, arrowBox.rotation) as GameObject;
        currentArrow.transform.SetParent(arrowBox);

        int deltaFOW = 0;
        for (int i = 0; i < 35; ++i) {
            SettingsController.Instance.FPCamera.fieldOfView -= 1;
            deltaFOW++;
            yield return new WaitForSeconds(0.0005f);
            if (!CnInputManager.GetButton("Attack")) {
                break;
            }
        }

        // The shot fires only when the button is released.
        while (CnInputManager.GetButton("Attack")) {
            yield return null;
        }

        // The arrow is deducted at release, not when the draw starts.
        InventoryDB.inventoryDB.RemoveItem(GameItems.DB_Core.ItemToId(GameItems.AllItems.MakeshiftWoodenArrows), 1);
        RefreshArrows();

        Vector3 temp = currentArrow.transform.position;
        currentArrow.transform.position = temp;
        currentArrow.transform.SetParent(null);

        currentArrow.transform.up = Camera.main.transform.forward;
        // The arrow points along the camera's forward and is handed the target's transform and
        // object.
        currentArrow.GetComponent<ArrowScript>().LaunchToTarget(eo.transform, eo);

        this._audioSource.PlayOneShot(this.BowShoot[UnityEngine.Random.Range(0, this.BowShoot.Length)], MySingleton.Instance.masterVolume);
        anim.SetFloat("Bow", 0f);

        SettingsController.Instance.FPCamera.fieldOfView += deltaFOW;
    }

    /// <summary>
    /// Melee picks the same nearest non-self EnvironmentObject as the bow, but with no animal
    /// filter.
    /// </summary>
    IEnumerator MeleeAttack(RaycastHit[] hits) {
        if (meleAttack != null) {
            meleAttack();
        }

        EnvironmentObject eo = null;
        RaycastHit hit = new RaycastHit();

        bool isFind = false;

        foreach (RaycastHit x in hits) {
            eo = x.collider.GetComponentInParent<EnvironmentObject>() ?? x.collider.GetComponent<EnvironmentObject>();

            if (eo == null) {
                continue;
            }

            if (x.collider == this._Collider) {
                continue;
            }

            hit = x;
            isFind = true;

            break;
        }

        if (!isFind) {
            yield break;
        }

        // Each frame, all four hand effector weights ease toward 0 at a rate of 5 × deltaTime
        // until the Animator's AttackMarker float reaches 1; damage lands at that moment.
        anim.SetFloat("Attack", 1f);

        while (anim.GetFloat("AttackMarker") < 1.0f) {
            yield return null;

            {
                float actWeightPosRH = this.attackHelper.solver.rightHandEffector.positionWeight;
                this.attackHelper.solver.rightHandEffector.positionWeight = Mathf.Lerp(actWeightPosRH, 0f, 5f * Time.deltaTime);
            }

            {
                float actWeightRotRH = this.attackHelper.solver.rightHandEffector.rotationWeight;
                this.attackHelper.solver.rightHandEffector.rotationWeight = Mathf.Lerp(actWeightRotRH, 0f, 5f * Time.deltaTime);
            }

            {
                float actWeightPosLH = this.attackHelper.solver.leftHandEffector.positionWeight;
                this.attackHelper.solver.leftHandEffector.positionWeight = Mathf.Lerp(actWeightPosLH, 0f, 5f * Time.deltaTime);
            }

            {
                float actWeightRotLH = this.attackHelper.solver.leftHandEffector.rotationWeight;
                this.attackHelper.solver.leftHandEffector.rotationWeight = Mathf.Lerp(actWeightRotLH, 0f, 5f * Time.deltaTime);
            }
        }

        // For example, baseDamage 1 plus addDamage 2 deals 3.
        eo.GetDamage(baseDamage + addDamage, damageType, transform, hit.point);

        if (Interface_TargetInfo.instance != null) {
            Interface_TargetInfo.instance.SetInto(eo.GetHpPersents(), eo.objectType.ToString());
        }

        // With addDamage at 0, hits make no sound and show no serif; other object types are silent
        // either way.
        if (addDamage > 0) {
            switch (eo.objectType) {
                case GameItems.DamageType.Tree: {
                        SerifController.CreateSerif(hit, eo.objectType);
                        this._audioSource.PlayOneShot(this.HitTree[UnityEngine.Random.Range(0, this.HitTree.Length)], MySingleton.Instance.masterVolume);
                    }
                    break;

                case GameItems.DamageType.Rock: {
                        this._audioSource.PlayOneShot(this.HitRock[UnityEngine.Random.Range(0, this.HitRock.Length)], MySingleton.Instance.masterVolume);
                    }
                    break;
            }
        }

        anim.SetFloat("Attack", 0f);
        // Wear is disDurability when the target's type equals damageType and double otherwise:
        // with 2, that is 2 on a match and 4 on a mismatch.
        EquipSystem.Instance.DisDurability(disDurability * ((eo.objectType == damageType) ? 1 : 2));

        float IkWeight = 0;

        // Blending starts from the right hand's position weight, and all four weights get the same
        // value. At a deltaTime of 0.02, each frame closes 4% of the gap to 1, so going from 0 to
        // 0.75 takes about 34 frames.
        IkWeight = attackHelper.solver.rightHandEffector.positionWeight;

        while (IkWeight < 0.75f) {
            yield return null;

            IkWeight = Mathf.Lerp(IkWeight, 1f, 2f * Time.deltaTime);
            this.attackHelper.solver.rightHandEffector.rotationWeight = IkWeight;
            this.attackHelper.solver.leftHandEffector.positionWeight = IkWeight;
            this.attackHelper.solver.rightHandEffector.positionWeight = IkWeight;

            this.attackHelper.solver.leftHandEffector.rotationWeight = IkWeight;
        }

        // Waiting for AttackMarker to fall to 0.9 or below keeps the next tap blocked until the
        // swing ends.
        while (anim.GetFloat("AttackMarker") > 0.9f) {
            yield return null;
        }
    }

    public IEnumerator FishingDelay() {
        // Real-time wait, so time scale does not stretch it.
        yield return new WaitForSecondsRealtime(5);
        isFishing = false;
    }

    IEnumerator Fishing() {
        if (isFishing) {
            yield break;
        }

        isFishing = true;

        // With no hooks, only a tip shows; no wear is charged.
        if (InventoryDB.inventoryDB.GetRecord((int)GameItems.AllItems.Fishhook).count <= 0) {
            EventManager.Instance.SetTip("Not enough hooks.");
            StartCoroutine(FishingDelay());
            yield break;
        }

        // Wear and the cast animation come before the water check, so a failed cast still costs
        // durability.
        EquipSystem.Instance.DisDurability(disDurability);
        anim.SetFloat("Fishing", 1);
        RaycastHit hit;

        // Casts down from a point 4 units ahead and 2 up; no water there, or no hit at all, gives
        // the tip and the delay.
        if (Physics.Raycast(transform.position + transform.forward * 4 + transform.up * 2, -Vector3.up, out hit) && hit.collider.GetComponent<GameWater>()) {
            // After 1.5 s, a random clip from the BowShoot array plays, fishing starts and the IK
            // helpers are swapped.
            yield return new WaitForSeconds(1.5f);
            this._audioSource.PlayOneShot(BowShoot[UnityEngine.Random.Range(0, BowShoot.Length)], MySingleton.Instance.masterVolume);
            EventManager.Instance.OnStartFishing();
            this.fishingHelper.enabled = true;
            this.attackHelper.enabled = false;
        } else {
            EventManager.Instance.SetTip("You cant`t go fishing here");
            anim.SetFloat("Fishing", 0);
            StartCoroutine(FishingDelay());
        }

        yield return null;
    }

    /// <summary>
    /// Flips the equipped item's fire. Burning is started when the item is lit and none is running,
    /// and stopped when the item is put out.
    /// </summary>
    IEnumerator Torch() {
        _fire = EquipSystem.Instance.db_item.GetComponent<GameFire>();
        _fire.SetFire(!_fire.IsFire());
        if (this._burn == null) {
            if (_fire.IsFire()) {
                this._burn = Burning();
                StartCoroutine(_burn);
            }
        } else {
            if (!_fire.IsFire()) {
                StopCoroutine(_burn);
                _burn = null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Drains durability by deltaTime each frame, about 1 per second, while the torch stays
    /// equipped; after a switch, it puts the fire out and clears _burn.
    /// </summary>
    IEnumerator Burning() {
        while (this.weaponType == GameItems.WeaponType.Torch) {
            yield return null;
            EquipSystem.Instance.DisDurability(Time.deltaTime);
        }
        _fire.SetFire(false);
        StopCoroutine(_burn);
        _burn = null;
    }

    private IEnumerator SetAction(RaycastHit[] hits) {
        switch (this.weaponType) {
            case GameItems.WeaponType.Null: {
                    attack = null;
                }
                break;

            case GameItems.WeaponType.Bow: {
                    attack = BowAttack(hits);
                }
                break;

            case GameItems.WeaponType.Torch: {
                    attack = Torch();
                }
                break;

            case GameItems.WeaponType.Fishing: {
                    attack = Fishing();
                }
                break;

            default: {
                    attack = MeleeAttack(hits);
                }
                break;
        }

        // Yielding the enumerator runs the action nested, so SetAction resumes only when it
        // finishes; for Null, this waits one frame.
        yield return this.attack;

        this.attack = null;

        if (this.weaponType != GameItems.WeaponType.Null) {
            // Durability is reported divided by 300; for example, 150 gives 0.5.
            EventManager.Instance.OnAttackComplete(EquipSystem.Instance.equipedItemDurability / 300f);
        }
    }

    public bool isSwipe = false;

    private float blockTime = 0;

    /// <summary>
    /// Runs on PlayerStats.playerUpdate. Once the camera axis passes 0.1, isSwipe stays true until
    /// the Pickup button is released.
    /// </summary>
    private void PlayerUpdate() {
        if (isSwipe) {
            this.isSwipe = !CnInputManager.GetButtonUp(attackButtonName);
        } else {
            this.isSwipe = Mathf.Abs(CnInputManager.GetAxis(Control.ThirdPersonUserControl.instance.horizontalAxisCamera)) > 0.1f;
        }
    }

    /// <summary>
    /// Static entry for taps; the screen point is turned into a ray from the GetNPCamera camera.
    /// </summary>
    public static void OnClick(Vector3 pos) {
        if (_instance) {
            _instance.Attack(SettingsController.Instance.GetNPCamera().ScreenPointToRay(pos));
        }
    }

    public void Attack(Ray ray) {
        // Triggers are ignored and a 0.2 radius lets taps near an edge still hit; the cast's hits
        // come in no order, so they are sorted nearest first.
        RaycastHit[] hits = Physics.SphereCastAll(ray, 0.2f, attackRange, ~0, QueryTriggerInteraction.Ignore);
        Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

        // A tap during a running action is dropped, not queued.
        if (attack == null) {
            StartCoroutine(SetAction(hits));
        }
    }

    /// <summary>
    /// Logs the hit triangle index, looks up its three vertices at triangles[i*3] to
    /// triangles[i*3+2], moves them to world space and draws the triangle's edges. For index 4,
    /// that is entries 12, 13 and 14. Hits that are not on a MeshCollider with a mesh log an error
    /// and stop.
    /// </summary>
    private void CheckMesh2(RaycastHit hit) {
        Debug.Log("asdasd " + hit.triangleIndex);
        MeshCollider col = hit.collider as MeshCollider;

        if ((col == null) || (col.sharedMesh == null)) {
            Debug.LogError("MESH NOT FOUND");
            return;
        }

        Mesh mesh = col.sharedMesh;

        Vector3[] vertices = mesh.vertices;
        int[] triangles = mesh.triangles;
        Vector3 p0 = vertices[triangles[hit.triangleIndex * 3 + 0]];
        Vector3 p1 = vertices[triangles[hit.triangleIndex * 3 + 1]];
        Vector3 p2 = vertices[triangles[hit.triangleIndex * 3 + 2]];
        Transform hitTransform = hit.collider.transform;
        p0 = hitTransform.TransformPoint(p0);
        p1 = hitTransform.TransformPoint(p1);
        p2 = hitTransform.TransformPoint(p2);
        Debug.DrawLine(p0, p1);
        Debug.DrawLine(p1, p2);
        Debug.DrawLine(p2, p0);
    }
}

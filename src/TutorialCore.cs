/*
 * Runs a scripted, step-by-step tutorial by listening to events from many game systems and turning
 * each one into a private flag or copied state. OnEnable wires the handlers and OnDisable removes
 * them. When PlayerStats.playerStart fires, the Scripting coroutine runs its steps in a fixed
 * order. Each step shows a localized tip, highlights a control with the shared `back` panel and
 * `gestureRoot` hint, and polls a flag once per frame until the player acts. Most flags only ever
 * become true, so an action done early makes a later wait pass at once.
 * TutorialTrigger.tutorialEnd triggers END, which records completion and loads the game scene.
 */
#pragma warning disable CS0162
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.MeshMaterializer;

/// <summary>
/// Scene component whose serialized references must all be assigned, because the coroutines
/// dereference them without null checks; pathToCave is the one reference Scripting tests before
/// use.
/// </summary>
public class TutorialCore : MonoBehaviour
{
    /// <summary>
    /// Its position is where the pointer marker spawns in the cooking-pot steps, and that marker is
    /// despawned once the cooking canvas opens.
    /// </summary>
    [SerializeField] private Transform holdest;
    [SerializeField] private GestureManager gestureManager;
    /// <summary>
    /// Hand-gesture hint that HighlightObject places directly above the highlighted control with
    /// priority 1.
    /// </summary>
    [SerializeField] private Transform gestureRoot;
    /// <summary>
    /// Shared panel that HighlightObject places directly below a control with priority -1, and that
    /// Unhightlight hides. END reuses it as the fade-out image.
    /// </summary>
    [SerializeField] private Transform back;
    [SerializeField] private GameObject craftButton;
    [SerializeField] private GameObject craftMenuButton;
    [SerializeField] private GameObject CookingCanvasOpenButton;
    [SerializeField] private GameObject targetInfo;
    [SerializeField] private GameObject statsPanel;
    [SerializeField] private GameObject pauseButton;
    [SerializeField] private GameObject fastButtons;
    /// <summary>
    /// Shown or hidden together with the other HUD parts in SetActiveAll, and shown again when
    /// TeachMeChoping starts.
    /// </summary>
    [SerializeField] private GameObject fasetUsage;
    [SerializeField] private GameObject pointer;
    [SerializeField] private GameObject InventoryCanvas;
    [SerializeField] private GameObject GameCanvas;
    [SerializeField] private GameObject CookingCanvas;
    [SerializeField] private GameObject CraftTab;
    [SerializeField] private GameObject InventoryTab;
    [SerializeField] private GameObject ClosePlayerTabButton;
    [SerializeField] private GameObject InventoryTabButton;
    [SerializeField] private GameObject CrouchButton;
    [SerializeField] private GameObject AgrButton;
    /// <summary>
    /// Guide objects for the path to a location. Each is shown only while its step waits, then
    /// hidden again.
    /// </summary>
    [SerializeField] private GameObject pathtoBananas;
    [SerializeField] private GameObject pathToCave;
    [SerializeField] private GameObject pathToPot;
    [SerializeField] private GameObject leaveTheCavePath;

    /// <summary>
    /// Camera path for the lion intro. An empty array skips the camera move, and the same rule
    /// holds for the next two arrays.
    /// </summary>
    public Transform[] targetsForCam_0;
    public Transform[] islandOverviewPoints;
    public Transform[] targetsForCam_2;
    /// <summary>
    /// Passed to CameraMoveEnum without a length check, unlike the other camera arrays.
    /// </summary>
    public Transform[] targetsForCam_3;
    public TutorialCreep_Scr lionScr;
    /// <summary>
    /// The player is moved to this point once they are no longer parented to the boat.
    /// </summary>
    public Transform DropDot;

    /// <summary>
    /// These strings serve as lookup keys for Localization.GetTutorialLane rather than as text
    /// shown as is.
    /// </summary>
    private const string massage_TapToAttack = "Tap the enemy to attack.";
    private const string messageUse = "Tap the action button to interact with environment.";
    private const string Message_thereIsTheCave = "It seems there is a cave forward!";
    /// <summary>
    /// Set by trigger and description events. Scripting, Crouch and TeachMePiclup wait on these.
    /// </summary>
    private bool lionAgression;
    private bool descriprionClosed;
    private bool cubeEntered;

    /// <summary>
    /// The subscribed events are static or belong to the EventManager singleton, so they keep a
    /// reference to this instance until OnDisable removes it. EventManager.Instance must exist by
    /// the time this runs.
    /// </summary>
    private void OnEnable()
    {
        PlayerStats.playerStart += PlayerStart;
        GameEvents.EventManager.Instance.onItemAdded += EventSharpStoneCrafted;
        GameItems.CraftManager.setInfo += CheckCraftItemChoose;
        GameItems.ContextMenu.onChooseItem += OnInvetoryItemChoose;
        GameEvents.EventManager.Instance.onEquip += LisenItemOnEqiup;
        GameEvents.EventManager.Instance.onEat += LisenItemOnEat;
        GameBoat.OnBoatSeat += IsOnBort;
        TutorialTrigger.tutorialEnd += EndTutorial;
        PlayerAttack.meleAttack += Attacked;
        GameEvents.EventManager.Instance.nextDay += IsNextDay;
        TriggerScript.crouch += EnableCrouch;
        UserControl.onSetCrouch += SetChouched;
        TriggerScript.bucket += BucketFound;
        UserControl.OnSetAgresive += SetAgresive;
        TriggerScript.rockFall += RockFall;
        TriggerScript.cubeEnter += CubeEnter;
        ItemDescription.onDesctiprionClose += DescriprionClosed;
        TriggerScript.lionAgression += LionAgression;
    }

    /// <summary>
    /// Mirrors every subscription in OnEnable. A handler added there without a matching removal
    /// here would keep receiving events after this component is disabled.
    /// </summary>
    private void OnDisable()
    {
        TriggerScript.lionAgression -= LionAgression;
        TutorialTrigger.tutorialEnd -= EndTutorial;
        GameBoat.OnBoatSeat -= IsOnBort;
        PlayerStats.playerStart -= PlayerStart;
        TriggerScript.crouch -= EnableCrouch;
        GameEvents.EventManager.Instance.onItemAdded -= EventSharpStoneCrafted;
        GameItems.CraftManager.setInfo -= CheckCraftItemChoose;
        GameItems.ContextMenu.onChooseItem -= OnInvetoryItemChoose;
        GameEvents.EventManager.Instance.onEquip -= LisenItemOnEqiup;
        GameEvents.EventManager.Instance.onEat -= LisenItemOnEat;
        PlayerAttack.meleAttack -= Attacked;
        GameEvents.EventManager.Instance.nextDay -= IsNextDay;
        UserControl.onSetCrouch -= SetChouched;
        TriggerScript.bucket -= BucketFound;
        UserControl.OnSetAgresive -= SetAgresive;
        TriggerScript.rockFall -= RockFall;
        TriggerScript.cubeEnter -= CubeEnter;
        ItemDescription.onDesctiprionClose -= DescriprionClosed;
    }
    private void LionAgression()
    {
        lionAgression = true;
    }
    void DescriprionClosed()
    {
        UnityEngine.Debug.Log("DescriprionClosed");
        descriprionClosed = true;
    }
    private void CubeEnter()
    {
        cubeEntered = true;
    }
    /// <summary>
    /// RockFall snaps this transform to targetPosition each time it fires.
    /// </summary>
    [SerializeField] private Transform rock;
    [SerializeField] private Transform targetPosition;
    /// <summary>
    /// Cleared after its first Play, so the sound plays only once even if RockFall fires again.
    /// </summary>
    [SerializeField] private AudioSource rockAs;
    private void RockFall()
    {
        rock.position = targetPosition.position;
        if (rockAs != null)
        {
            rockAs.Play();
            rockAs = null;
        }
    }

    /// <summary>
    /// Serialized, so its starting value comes from the inspector until the first OnSetAgresive
    /// event overwrites it.
    /// </summary>
    [SerializeField] private bool isAgressive;
    private void SetAgresive(bool isAgressive)
    {
        this.isAgressive = isAgressive;
    }

    private bool bucketFound;
    private void BucketFound()
    {
        bucketFound = true;
    }

    private bool crouched;
    /// <summary>
    /// Any crouch event sets the flag, whatever state it carries, so a later stand-up does not undo
    /// it.
    /// </summary>
    private void SetChouched(bool state)
    {
        crouched = true;
    }
    void EndTutorial()
    {
        StartCoroutine(END());
    }
    /// <summary>
    /// Stores the completion flag in PlayerPrefs before anything else, so it is already saved when
    /// the scene changes. After one frame, `back` is reparented under GameCanvas. SetParent places
    /// it as the last sibling, so it draws over the game UI. The image starts fully clear, the fade
    /// helper finishes, and then the game scene loads.
    /// </summary>
    IEnumerator END()
    {
        PlayerPrefs.SetFloat("Tutorial", 1f);
        yield return null;
        back.SetParent(GameCanvas.transform);
        back.gameObject.SetActive(true);
        Image img = back.GetComponent<Image>();
        img.color = Color.clear;
        yield return ExclusiveAddingItems.AlphaFade(img, true);
        LevelLoader.Instance.NewGame("GameScene");
    }

    bool crouch;
    /// <summary>
    /// Reveals the crouch button and sets the flag Crouch waits for. Sit is invoked by its string
    /// name after 3 seconds, so renaming Sit stops the automatic toggle without any error.
    /// </summary>
    private void EnableCrouch()
    {
        CrouchButton.SetActive(true);
        crouch = true;
        Invoke("Sit", 3f);
    }
    /// <summary>
    /// Setting Toggle.isOn through code raises the toggle's onValueChanged listeners, just as a tap
    /// would.
    /// </summary>
    void Sit()
    {
        CrouchButton.GetComponent<Toggle>().isOn = true;
    }
    private bool attacked;
    private void Attacked()
    {
        attacked = true;
    }

    private bool nextDay;
    private void IsNextDay()
    {
        nextDay = true;
    }

    private bool isOnBort;
    /// <summary>
    /// Copies the event value rather than latching true, so stepping off the boat clears the flag
    /// again.
    /// </summary>
    private void IsOnBort(bool states)
    {
        isOnBort = states;
    }

    /// <summary>
    /// The id checks are independent ifs, so one event can set every flag whose item id matches.
    /// </summary>
    private void LisenItemOnEqiup(int id)
    {
        if (id == (int)GameItems.AllItems.SharpStone)
        {
            SharpStoneHasBeenEquiped = true;
        }

        if (id == (int)GameItems.AllItems.Axe)
        {
            axeHasBeenEquiped = true;
        }

        if (id == (int)GameItems.AllItems.PrimalStick)
        {
            prStickHasBeenEquiped = true;
        }

        if (id == (int)GameItems.AllItems.Bucket)
        {
            bucketEquiped = true;
        }
    }

    private void LisenItemOnEat(int id)
    {
        if (id == (int)GameItems.AllItems.Banana)
        {
            bananaHasBeenEated = true;
        }

        if (id == (int)GameItems.AllItems.FreshWater)
        {
            freshWaterHasBeenDrinked = true;
        }
    }

    /// <summary>
    /// Records which item the player picked in the inventory context menu. Tutorial steps wait on
    /// these flags before showing the equip or eat tip.
    /// </summary>
    private void OnInvetoryItemChoose(int id)
    {
        if (id == (int)GameItems.AllItems.SharpStone)
        {
            sharpStoneChoosedInventory = true;
        }

        if (id == (int)GameItems.AllItems.Axe)
        {
            axeChoosedInventory = true;
        }

        if (id == (int)GameItems.AllItems.Banana)
        {
            bananaChoosedInventory = true;
        }
    }

    /// <summary>
    /// Records which recipe the player selected in the craft menu. Only Sharp Stone, Axe and Primal
    /// Stick are tracked.
    /// </summary>
    private void CheckCraftItemChoose(int itemId)
    {
        if (itemId == (int)GameItems.AllItems.SharpStone)
        {
            sharpStoneChoosed = true;
        }

        if (itemId == (int)GameItems.AllItems.Axe)
        {
            axeChoosed = true;
        }

        if (itemId == (int)GameItems.AllItems.PrimalStick)
        {
            prStickChoosed = true;
        }
    }

    /// <summary>
    /// Handles every onItemAdded event, not only crafting. The comments below mark the ids that
    /// come from picking up, placing or crafting, and any id not listed is ignored.
    /// </summary>
    private void EventSharpStoneCrafted(int id)
    {
        switch (id)
        {
            case (int)GameItems.AllItems.Stone: //pickup
                pickupStone = true;
                break;
            case (int)GameItems.AllItems.Wood: //pickup
                pickupStick = true;
                break;
            case (int)GameItems.AllItems.Bucket: //pickup
                bucketPickuped = true;
                break;
            case (int)GameItems.AllItems.Meat: //pickup
                meatPickuped = true;
                break;
            case (int)GameItems.AllItems.Water: //pickup
                waterGathered = true;
                break;
            case (int)GameItems.AllItems.FreshWater: //pickup
                freshWaterGained = true;
                break;
            case (int)GameItems.AllItems.RoastedMeat: //pickup
                roastedMeatGained = true;
                break;
            case (int)GameItems.AllItems.Banana: //pickup
                bananaWasTouched = true;
                break;
            case (int)GameItems.AllItems.Tent:  //placed
                tentPlaced = true;
                break;
            case (int)GameItems.AllItems.SharpStone: //craft
                sharpStoneCrafted = true;
                break;
            case (int)GameItems.AllItems.Axe: //craft
                axeCrafted = true;
                break;
            case (int)GameItems.AllItems.PrimalStick: //craft
                prStickCrafted = true;
                break;
            case (int)GameItems.AllItems.Tree: //pickup
                pickupTree = true;
                break;
        }
    }

    private void SetPickupTip()
    {
    }

    private void PlayerStart()
    {
        StartCoroutine(Scripting());
    }

    /// <summary>
    /// The pause button always takes the opposite state, so hiding the HUD for a cutscene shows the
    /// pause button and the reverse.
    /// </summary>
    private void SetActiveAll(bool state)
    {
        InterfaceController.Instance._playerControls.SetAcive(state);

        targetInfo.SetActive(state);
        statsPanel.SetActive(state);
        pauseButton.SetActive(!state);
        fastButtons.SetActive(state);

        fasetUsage.SetActive(state);
    }

    /// <summary>
    /// Moves the sky clock forward by deltaTime × timeSpeed each frame until Hour reaches the
    /// target. It never moves time back, so a target at or below the current hour ends at once. At
    /// speed 0.1, going from hour 12 to 16 takes about 40 real seconds. Clearing timeTick at the
    /// end lets ChangeTime see that no tick is running.
    /// </summary>
    private IEnumerator TimeTick(int time, float timeSpeed)
    {
        while (TOD_Sky.Instance.Cycle.Hour < time)
        {
            yield return null;
            TOD_Sky.Instance.Cycle.Hour += Time.deltaTime * timeSpeed;
        }
        StopCoroutine(timeTick);
        timeTick = null;
    }

    IEnumerator timeTick;
    /// <summary>
    /// Stops any running tick first, so only one coroutine changes Hour at a time. The speed is
    /// fixed at 0.1 hours per real second.
    /// </summary>
    private void ChangeTime(int newTime)
    {
        if (timeTick != null)
        {
            StopCoroutine(timeTick);
            timeTick = null;
        }

        timeTick = TimeTick(newTime, 0.1f);
        StartCoroutine(timeTick);
    }

    /// <summary>
    /// Drives the boat for 5 seconds, counted in seconds of deltaTime. The push is straight along z
    /// at first, and after 3 seconds x 0.5 is added so the boat veers. If no GameBoat is in the
    /// scene, gb is null and the first move throws.
    /// </summary>
    private IEnumerator StartMove()
    {
        GameBoat gb = FindObjectOfType<GameBoat>();

        float i = 0;

        while (i < 5)
        {
            gb.RigidbodyMove(new Vector3(i > 3 ? 0.5f : 0, 0, 1));
            i += Time.deltaTime;
            yield return null;
        }
    }
    /// <summary>
    /// Points the camera rig at the lion and hides the game UI. The camera path and the lion's
    /// IEUpdate run as separate coroutines that this one does not await. It then waits until
    /// timeScale drops to 0.05 or less, which this class never sets itself, before showing the
    /// attack tip and controls. It waits again until timeScale equals exactly 1.
    /// </summary>
    private IEnumerator TeachMeAttackLion()
    {
        InterfaceController.Instance._playerControls.touchPad.SetActive(false);
        // Equips item 1, the wooden axe, so the player holds something before the fight.
        EquipSystem.Instance.EquipItemFromSave((int)GameItems.AllItems.WoodenAxe);
        Camera.main.transform.parent.LookAt(lionScr.transform);
        GameCanvas.SetActive(false);
        // Started without yield, so the camera move overlaps the timeScale wait below.
        if (targetsForCam_0.Length > 0)
        {
            StartCoroutine(CameraMover_Scr.CameraMoveEnum(targetsForCam_0, 5));
        }
        StartCoroutine(lionScr.IEUpdate());
        while (Time.timeScale > 0.05f)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(massage_TapToAttack));
        GameCanvas.SetActive(true);

        InterfaceController.Instance._playerControls.controls.SetActive(true);
        InterfaceController.Instance._playerControls.touchPad.SetActive(true);

        // Waits for battle mode to turn on. This is the same isAgressive flag that Scripting
        // switches on at start through UserControl.
        while (!isAgressive)
        {
            yield return null;
        }

        HighlightObject(InterfaceController.Instance._playerControls.touchPad.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        GameCanvas.SetActive(true);

        while (Time.timeScale != 1)
        {
            yield return null;
        }

        InterfaceController.Instance._playerControls.touchPad.SetActive(true);

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "KillLion", string.Empty);

        gestureManager.SetActiveAll(false);

    }
    /// <summary>
    /// The lambda is stored in a local so the exact same delegate instance can be unsubscribed
    /// after the click. A fresh lambda would not match and would stay attached. The use button is
    /// highlighted twice: `back` goes below it, and the gesture hint goes above it and is parented
    /// to it so it follows the button.
    /// </summary>
    private IEnumerator TeachMeUse()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(messageUse));
        Action action = () => 
        {
            useButtonClicked = true;
        };

        UserControl.onUse += action;
        InterfaceController.Instance._playerControls.use.SetActive(true);
        HighlightObject(InterfaceController.Instance._playerControls.use.transform, back, -1);
        RootMotion.Singleton<EffectController>.instance.CreateMove(InterfaceController.Instance._playerControls.use, new Vector2(-0.5f, 0.5f), (RectTransform)InterfaceController.Instance._playerControls.use.transform);
        HighlightObject(InterfaceController.Instance._playerControls.use.transform, gestureRoot, 1, true);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!useButtonClicked)
        {
            yield return null;
        }
        UserControl.onUse -= action;
        // Hides the panel placed under the use button, since Unhightlight is not called in this
        // step.
        back.gameObject.SetActive(false);
    }
    /// <summary>
    /// Main tutorial sequence. Each yield return runs a step to completion before the next starts,
    /// so the step order here is the order the player experiences.
    /// </summary>
    private IEnumerator Scripting()
    {
        // Waits for the HUD to be active, since the steps below toggle GameCanvas and rely on its
        // child controls.
        while (!GameCanvas.activeSelf)
        {
            yield return null;
        }

        ContentManager.backGroundMode = true;
        UserControl.Instance.SetAgresive(true);
        CrouchButton.SetActive(false);

        yield return null;

        // Stats stop ticking and sit at maximum during the opening, so the player cannot starve or
        // die while being taught.
        PlayerStats.instance.StopStatsTick();
        PlayerStats.instance.SetMaxStats();

        SetActiveAll(false);

        ImidiateToBoat();

        gestureManager.SetActiveAll(false);

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "Start", string.Empty);


        GameCanvas.SetActive(false);
        yield return StartMove();
        GameCanvas.SetActive(true);
        yield return TeachMeUse();
        // Calls FindObjectOfType every frame until the player's parent is no longer the boat,
        // which happens once the use action takes them off it.
        while (PlayerStats.instance.transform.parent == FindObjectOfType<GameBoat>().transform)
        {
            yield return null;
        }

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "TeachMeUse", string.Empty);


        // One frame passes after the teleport before the camera flyover starts.
        PlayerStats.instance.transform.position = DropDot.position;
        yield return null;

        GameCanvas.SetActive(false);
        if (islandOverviewPoints.Length > 0)
        {
            yield return CameraMover_Scr.CameraMoveEnum(islandOverviewPoints, 7);
        }
        GameCanvas.SetActive(true);

        yield return TeachMeMove();

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "TeachMeMove", string.Empty);

        yield return TeachMeRotate();

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "TeachMeRotate", string.Empty);
        // Waits for the lion trigger before the fight step starts.
        while (!lionAgression)
        {
            yield return null;
        }

        yield return TeachMeAttackLion();

        yield return new WaitForSeconds(3);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(Message_thereIsTheCave));
        GameCanvas.SetActive(false);
        if (targetsForCam_2.Length > 0)
        {
            yield return CameraMover_Scr.CameraMoveEnum(targetsForCam_2, 3);
        }
        GameCanvas.SetActive(true);

        // The crouch step is skipped entirely when no cave path is assigned, but the Crouch
        // analytics event is still sent.
        if (pathToCave != null)
        {
            yield return Crouch();
        }

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "Crouch", string.Empty);

        // Not awaited, so the clock runs toward hour 16 while the pickup and boating steps go on.
        ChangeTime(16);

        yield return TeachMePiclup();

        yield return new WaitForSeconds(1);

        // Started without yield, so the camera path plays alongside the boating tip.
        StartCoroutine(CameraMover_Scr.CameraMoveEnum(targetsForCam_3, 3));

        yield return TeachMeBoating();

        MySingleton.Instance.googleAnalytics.SendEvent("Tutorial", "TeachMeBoating", string.Empty);

        // Stops the tick toward 16. Because TimeTick only moves forward, this changes nothing if
        // the hour is already 14 or later.
        ChangeTime(14);
    }
    /// <summary>
    /// Ends when the item description is closed, not when the cube is picked up, so the player must
    /// dismiss the description panel to continue.
    /// </summary>
    private IEnumerator TeachMePiclup()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Take the cube."));

        while (!descriprionClosed)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Takes the first GameBoat in the scene and calls its Use, with no null check.
    /// </summary>
    private static void ImidiateToBoat()
    {
        FindObjectOfType<GameBoat>().Use(); //Imidiate To boat
    }
    /// <summary>
    /// Shows the joystick with `back` beneath it and the slide gesture above it, then finishes only
    /// after MoveCheck has seen enough movement.
    /// </summary>
    private IEnumerator TeachMeMove()
    {
        InterfaceController.Instance._playerControls.joystick.SetActive(true);

        HighlightObject(InterfaceController.Instance._playerControls.joystick.transform, back, -1);
        HighlightObject(InterfaceController.Instance._playerControls.joystick.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.SlideAllAxis);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Slide to move."));
        yield return MoveCheck();
    }

    /// <summary>
    /// Same pattern as TeachMeMove for the camera touch pad. The whole gesture manager object is
    /// switched off afterwards.
    /// </summary>
    private IEnumerator TeachMeRotate()
    {
        InterfaceController.Instance._playerControls.touchPad.SetActive(true);
        HighlightObject(InterfaceController.Instance._playerControls.touchPad.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.SlideHorizontal);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Slide to Rotate."));

        yield return RotateCheck();
        gestureManager.gameObject.SetActive(false);
    }

    private IEnumerator TeachMeTouchingAnyBananas()
    {
        pathtoBananas.SetActive(true);
        PickupTrigger.pickupTriggerEnter += SetPickupTip;

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Take a banana"));

        // Finds pickups whose first item entry is a banana. Each DB_Core must have at least one
        // entry in items. The list is a snapshot, so bananas created later get no pointer.
        List<GameItems.DB_Core> allBananas = FindObjectsOfType<GameItems.DB_Core>().Where(item => item.items[0].id == (int)GameItems.AllItems.Banana).ToList();

        foreach (GameItems.DB_Core item in allBananas)
        {
            // The pointer is parented to the banana so it moves with it. SetPointer lets the item
            // take its pointer down with DespawnPointer.
            var go = SmartPool.Instance.Spawn(pointer, item.transform.position);
            go.transform.parent = item.transform;
            item.SetPointer(go);
        }

        while (!bananaWasTouched)
        {
            yield return null;
        }

        // Runs over the whole snapshot, including the banana that was just picked up.
        foreach (GameItems.DB_Core item in allBananas)
        {
            item.DespawnPointer();
        }
        PickupTrigger.pickupTriggerEnter -= SetPickupTip;

        pathtoBananas.SetActive(false);

        yield return TeachMeOpenPlayerMenu();
        yield return TeachMeOpenInventory();

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on banana to eating it"));

        while (!bananaChoosedInventory)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip("Eat it");

        while (!bananaHasBeenEated)
        {
            yield return null;
        }

        // Stats return to their defaults once the banana is eaten, so the later steps no longer
        // use the maxed values set at the start.
        statsPanel.SetActive(true);
        PlayerStats.instance.SetDefaultStats();

        yield return OpenGameScreen();
    }

    private bool useButtonClicked;
    /// <summary>
    /// Shows the cave path, then waits for the crouch trigger, whose handler reveals the button.
    /// Only after that does it highlight the button with the gesture hint parented to it, and wait
    /// for any crouch event.
    /// </summary>
    private IEnumerator Crouch()
    {
        pathToCave.SetActive(true);

        while (!crouch)
        {
            yield return null;
        }
        RootMotion.Singleton<EffectController>.instance.CreateMove(CrouchButton, new Vector2(-0.5f, 0.5f), (RectTransform)CrouchButton.transform);
        HighlightObject(CrouchButton.transform, gestureRoot, 1, true);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!crouched)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
        pathToCave.SetActive(false);
    }
    /// <summary>
    /// Walks through the bucket chain in order: find it, pick it up, equip it, fill it with water,
    /// cook fresh water at the pot, and drink it. Stats start ticking again once water has been
    /// gathered.
    /// </summary>
    private IEnumerator TeachMeGetBucket()
    {
        while (!bucketFound)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("WOW! Its a bucket!"));

        while (!bucketPickuped)
        {
            yield return null;
        }

        yield return TeachMeOpenPlayerMenu();
        yield return TeachMeOpenInventory();

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Equip bucket"));
        while (!bucketEquiped)
        {
            yield return null;
        }

        InterfaceController.Instance._playerControls.controls.SetActive(true);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on any water."));
        while (!waterGathered)
        {
            yield return null;
        }


        PlayerStats.instance.StartStatsTick();
        PlayerStats.instance.SetDefaultStats();

        pathToPot.SetActive(true);

        GameObject point = SmartPool.Instance.Spawn(pointer, holdest.transform.position);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Come to") + " " + Localization.GetItemName("CookingPot"));

        // nearestPot is non-null when a cooking pot is within reach.
        while (InventoryDB.instance.nearestPot == null)
        {
            yield return null;
        }

        gestureManager.gameObject.SetActive(true);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Open cooking menu"));
        pathToPot.SetActive(false);
        HighlightObject(CookingCanvasOpenButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!CookingCanvas.activeSelf)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
        SmartPool.Instance.Despawn(point);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Choose") + " " + Localization.GetItemName(GameItems.AllItems.FreshWater.ToString()));

        // Waits for a slot to exist before the next loop reads items[0], which would throw on
        // null.
        while (GameCook.CookingSystem.instance.activeCookingSlot == null)
        {
            yield return null;
        }

        while (GameCook.CookingSystem.instance.activeCookingSlot.items[0].id != (int)GameItems.AllItems.FreshWater)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Press cook button"));

        while (!freshWaterGained)
        {
            yield return null;
        }

        yield return TeachMeOpenPlayerMenu();

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Drink pure water"));

        while (!freshWaterHasBeenDrinked)
        {
            yield return null;
        }

        yield return OpenGameScreen();
    }

    /// <summary>
    /// Walks through crafting an axe in order: choose the axe recipe, choose the sharp stone
    /// recipe, pick up a stone, craft the sharp stone, pick up sticks, choose the axe again, craft
    /// it, then equip it from the inventory.
    /// </summary>
    private IEnumerator TeachMeCraftAxe()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("You need axe"));
        yield return new WaitForSeconds(3);
        yield return TeachMeOpenPlayerMenu();
        yield return TeachMeOpenCraft();
        // The craft slots are built before the player is asked to choose a recipe.
        GameItems.CraftManager.instance.CreatSlots(3);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Find axe and tap on it."));
        while (!axeChoosed)
        {
            yield return null;
        }
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Axe need a sharp stown, find it"));
        while (!sharpStoneChoosed)
        {
            yield return null;
        }
        yield return OpenGameScreen();
        PickupTrigger.pickupTriggerEnter += SetPickupTip;
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("You need a stown for assembly"));
        // Unlike the banana and stick lists, this query is not turned into a list. Each foreach
        // re-runs FindObjectsOfType, so the despawn loop below reaches only stones that still
        // exist then.
        IEnumerable<GameItems.DB_Core> allStones = FindObjectsOfType<GameItems.DB_Core>().Where(item => item.items[0].id == (int)GameItems.AllItems.Stone);

        foreach (GameItems.DB_Core item in allStones)
        {
            var go = SmartPool.Instance.Spawn(pointer, item.transform.position);
            go.transform.parent = item.transform;
            item.SetPointer(go);
        }

        while (!pickupStone)
        {
            yield return null;
        }

        foreach (GameItems.DB_Core item in allStones)
        {
            item.DespawnPointer();
        }
        PickupTrigger.pickupTriggerEnter -= SetPickupTip;

        yield return TeachMeOpenPlayerMenu();
        yield return TeachMeOpenCraft();
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Press craft button."));
        HighlightObject(craftButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        while (!sharpStoneCrafted)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);

        PickupTrigger.pickupTriggerEnter += SetPickupTip;
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Find 2 sticks"));
        List<GameItems.DB_Core> allSticks = FindObjectsOfType<GameItems.DB_Core>().Where(item => item.items[0].id == (int)GameItems.AllItems.Wood).ToList();

        foreach (GameItems.DB_Core item in allSticks)
        {
            var go = SmartPool.Instance.Spawn(pointer, item.transform.position);
            go.transform.parent = item.transform;
            item.SetPointer(go);
        }

        while (!pickupStick)
        {
            yield return null;
        }
        foreach (GameItems.DB_Core item in allSticks)
        {
            item.DespawnPointer();
        }
        PickupTrigger.pickupTriggerEnter -= SetPickupTip;

        yield return TeachMeOpenPlayerMenu();
        yield return TeachMeOpenCraft();
        // Cleared because the first axe selection already set it. Without this, the wait below
        // would pass immediately.
        axeChoosed = false;
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Find axe and tap on it."));
        while (!axeChoosed)
        {
            yield return null;
        }
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Press craft button."));
        HighlightObject(craftButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        while (!axeCrafted)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);

        yield return TeachMeOpenInventory();

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on axe to equip it."));

        while (!axeChoosedInventory)
        {
            yield return null;
        }
        GameEvents.EventManager.Instance.SetStaticTip(" equip  ");
        while (!axeHasBeenEquiped)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits for battle mode to turn on, for a Tree item to arrive through onItemAdded, and then
    /// for battle mode to turn off again.
    /// </summary>
    private IEnumerator TeachMeChoping()
    {
        leaveTheCavePath.SetActive(true);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Leave tha cave!"));
        yield return new WaitForSeconds(3);
        fasetUsage.SetActive(true);
        HighlightObject(AgrButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Turn on battle mode"));
        while (!isAgressive)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on tree for chope"));

        while (!pickupTree)
        {
            yield return null;
        }

        leaveTheCavePath.SetActive(false);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Turn off agressive mode."));
        HighlightObject(AgrButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        while (isAgressive)
        {
            yield return null;
        }
    }

    private IEnumerator TeachMePlacing()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Find more stick and craft a tent"));

        while (!tentPlaced)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Build it and sleep"));
        // The day counter is forced to 1, so the wait ends only once the sky cycle moves into day
        // 2.
        TOD_Sky.Instance.Cycle.Day = 1;
        while (TOD_Sky.Instance.Cycle.Day < 2)
        {
            yield return null;
        }
    }

    private IEnumerator TeachMeAttack()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Hunting..."));
        yield return new WaitForSeconds(3);
        HighlightObject(AgrButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Turn on battle mode"));
        while (!isAgressive)
        {
            yield return null;
        }
        // Cleared after battle mode turns on, so melee hits from the lion fight or earlier steps
        // do not end this wait.
        attacked = false;
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on any object to attack."));
        while (!attacked)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits for meat to be picked up, then for the player to leave aggressive mode.
    /// </summary>
    private IEnumerator TeachMeHunt()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Try to find some") + " " + Localization.GetItemName("Meat"));

        while (!meatPickuped)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Turn off agressive mode."));

        while (isAgressive)
        {
            yield return null;
        }
    }

    private IEnumerator TeachMeBoating()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Leave the cave and come to boat."));

        while (!isOnBort)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Leave this island."));
    }

    private bool sharpStoneChoosedInventory;
    private bool sharpStoneChoosed;
    private bool sharpStoneCrafted;
    private bool SharpStoneHasBeenEquiped;
    /// <summary>
    /// Hides the tip panel once the stone is selected, before waiting for the equip event.
    /// </summary>
    private IEnumerator TeachMeEquipSharpStone()
    {
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Tap on sharp stone to equip it."));

        while (!sharpStoneChoosedInventory)
        {
            yield return null;
        }

        TipsController.instance.SetActive(false);

        while (!SharpStoneHasBeenEquiped)
        {
            yield return null;
        }
    }

    private bool pickupStone;
    private bool pickupStick;
    private bool bucketPickuped;
    private bool meatPickuped;
    private bool waterGathered;
    private bool freshWaterGained;
    private bool roastedMeatGained;
    private bool bananaWasTouched;
    private bool bananaChoosedInventory;
    private bool bananaHasBeenEated;
    private bool bucketEquiped;
    private bool freshWaterHasBeenDrinked;
    private bool axeChoosed;
    private bool axeCrafted;
    private bool axeChoosedInventory;
    private bool axeHasBeenEquiped;
    private bool prStickChoosed;
    private bool prStickCrafted;
    private bool prStickChoosedInventory;
    private bool prStickHasBeenEquiped;
    private bool pickupTree;
    private bool tentPlaced;
    /// <summary>
    /// Same pot-and-cook flow as the bucket step, but for roasted meat. It also restarts the stats
    /// tick and shows the stats panel first.
    /// </summary>
    private IEnumerator TeachMeCook()
    {
        statsPanel.SetActive(true);
        PlayerStats.instance.StartStatsTick();
        PlayerStats.instance.SetDefaultStats();

        GameObject point = SmartPool.Instance.Spawn(pointer, holdest.transform.position);
        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Come to") + " " + Localization.GetItemName("CookingPot"));

        while (InventoryDB.instance.nearestPot == null)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Open cooking menu"));
        HighlightObject(CookingCanvasOpenButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!CookingCanvas.activeSelf)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
        SmartPool.Instance.Despawn(point);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Choose") + " " + Localization.GetItemName(GameItems.AllItems.RoastedMeat.ToString()));

        // A slot must exist before the next loop reads items[0].
        while (GameCook.CookingSystem.instance.activeCookingSlot == null)
        {
            yield return null;
        }

        Debug.Log("!!!!!!!!!!");
        while (GameCook.CookingSystem.instance.activeCookingSlot.items[0].id != (int)GameItems.AllItems.RoastedMeat)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Press cook button"));

        while (!roastedMeatGained)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Выпей воду"));

        while (!roastedMeatGained)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Builds three craft slots, then waits for the sharp stone to be selected and crafted.
    /// </summary>
    private IEnumerator TeachMeCraftSHarpStone()
    {
        GameItems.CraftManager.instance.CreatSlots(3);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Find") + " " + Localization.GetItemName((GameItems.AllItems.SharpStone).ToString()) + " " + Localization.GetTutorialLane("and tap on it."));

        while (!sharpStoneChoosed)
        {
            yield return null;
        }

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Press craft button."));
        HighlightObject(craftButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);
        while (!sharpStoneCrafted)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Places pointers on every stone present now and removes them once any stone is picked up.
    /// </summary>
    private IEnumerator TeachMePickup()
    {
        PickupTrigger.pickupTriggerEnter += SetPickupTip;

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Come to stone."));

        List<GameItems.DB_Core> allStones = FindObjectsOfType<GameItems.DB_Core>().Where(item => item.items[0].id == (int)GameItems.AllItems.Stone).ToList();

        foreach (GameItems.DB_Core item in allStones)
        {
            var go = SmartPool.Instance.Spawn(pointer, item.transform.position);
            go.transform.parent = item.transform;
            item.SetPointer(go);
        }

        while (!pickupStone)
        {
            yield return null;
        }

        foreach (GameItems.DB_Core item in allStones)
        {


            item.DespawnPointer();

        }
        PickupTrigger.pickupTriggerEnter -= SetPickupTip;
    }

    /// <summary>
    /// Puts `back` below the quick-menu buttons and the tap hint above them. The step finishes when
    /// the inventory canvas opens, then removes both highlights.
    /// </summary>
    private IEnumerator TeachMeOpenPlayerMenu()
    {
        HighlightObject(fastButtons.transform, back, -1);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Open game menu."));
        fastButtons.SetActive(true);
        HighlightObject(fastButtons.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!InventoryCanvas.activeSelf)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
        Unhightlight();
    }

    /// <summary>
    /// Deactivating the tab first means the wait needs a real tap, even if the tab was already open
    /// from an earlier step.
    /// </summary>
    private IEnumerator TeachMeOpenInventory()
    {
        InventoryTab.SetActive(false);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Open Inventory panel."));
        HighlightObject(InventoryTabButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!InventoryTab.activeSelf)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same reset-then-wait pattern as TeachMeOpenInventory, applied to the craft tab.
    /// </summary>
    private IEnumerator TeachMeOpenCraft()
    {
        CraftTab.SetActive(false);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Open craft menu."));
        HighlightObject(craftMenuButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        while (!CraftTab.activeSelf)
        {
            yield return null;
        }
        gestureManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finishes once GameCanvas is active again after the player closes the player tab.
    /// </summary>
    private IEnumerator OpenGameScreen()
    {
        HighlightObject(ClosePlayerTabButton.transform, gestureRoot, 1);
        gestureManager.StartGesture(GestureManager.GestureType.Tap);

        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane("Go back to Game Screen."));
        while (!GameCanvas.activeSelf)
        {
            yield return null;
        }

        gestureManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// Counts only frames where both move axes are non-zero at once, meaning diagonal input, and
    /// these frames need not be in a row. More than 1 second in total ends the step. At 60 fps that
    /// is just over 60 such frames.
    /// </summary>
    IEnumerator MoveCheck()
    {
        float moveTime = 0;

        while (true)
        {
            if (CnControls.CnInputManager.GetAxis(Control.ThirdPersonUserControl.instance.horizontalAxisMove) != 0 && CnControls.CnInputManager.GetAxis(Control.ThirdPersonUserControl.instance.verticalAxisMove) != 0)
            {
                moveTime += Time.deltaTime;
                Unhightlight();
            }

            if (moveTime > 1)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Same check as MoveCheck on the camera axes, with a threshold of 0.5 seconds.
    /// </summary>
    IEnumerator RotateCheck()
    {
        float moveTime = 0;

        while (true)
        {
            if (CnControls.CnInputManager.GetAxis(Control.ThirdPersonUserControl.instance.horizontalAxisCamera) != 0 && CnControls.CnInputManager.GetAxis(Control.ThirdPersonUserControl.instance.verticalAxisCamera) != 0)
            {
                moveTime += Time.deltaTime;
                Unhightlight();
            }

            if (moveTime > 0.5f)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Makes objTransform a sibling of the target at index target + priority. In UI order, -1 draws
    /// it just beneath the target and 1 just above. For example, a target at index 3 with priority
    /// 1 puts the object at 4, over the target. Only priority 1 also moves it onto the target's
    /// position. With setParent, it is then nested inside the target so it follows it. Scale is
    /// reset afterwards because reparenting keeps world scale by changing localScale.
    /// </summary>
    private void HighlightObject(Transform targetTranform, Transform objTransform, int priority, bool setParent = false)
    {
        objTransform.gameObject.SetActive(true);
        objTransform.SetParent(targetTranform.parent);
        objTransform.SetSiblingIndex(targetTranform.GetSiblingIndex() + priority);
        if (priority == 1)
        {
            objTransform.position = targetTranform.position;
        }
        if (setParent)
        {
            objTransform.SetParent(targetTranform);
        }

        objTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Hides only the `back` panel; the gesture hint stays until its step turns it off.
    /// </summary>
    void Unhightlight()
    {
        back.gameObject.SetActive(false);
    }
}
#pragma warning restore CS0162

/*
 * Runs one fishing session per start event. It casts a cork from the player, waits a random delay
 * for a bite, then has the player hook with a tap and reel with a vertical swipe until the catch
 * is won or lost. SetFishing starts the StartFishing coroutine, which runs Flying alongside it and
 * then runs WaitForFish and CorckOnWater in order. The coroutines share corkTrans, trailCork,
 * pulled and isDeep: Pull sets pulled, and the two end methods make CorckOnWater set isDeep.
 * Tutorial mode adds tips and removes both the bite timeout and the fish's pull on the gauge.
 */
using System.Collections;
using Fishing;
using UnityEngine;

namespace Fishing
{
    public class FishingSystem : MonoBehaviour
    {
        [SerializeField, Header("Панель для подсекания:")] private GameObject panelPull;
        [Header("Панель для свайпа и индикации:"), SerializeField]
        private GameObject panelSwipe;
        [SerializeField, Header("Обучающая панель для подсекания:")]
        private GameObject panelEduPull;
        [Header("Обучающая панель для свайпа:"), SerializeField]
        private GameObject panelEduSwipe;
        [SerializeField, Header("Движущаяся часть индикации:")]
        private RectTransform panelIndicator;

        [Header("Вероятность потери крючка:"), SerializeField, Range(0f, 1f)]
        private float chanseToLoseHook = .3f;
        [SerializeField, Header("Обучающие подсказки")]
        private static readonly string[] eduStrings =
        {
            "Wait for a bite",
            "Biting, hooking",
            "Caught now pull",
            "fish caught"
        };
        /// <summary>
        /// One entry is picked uniformly per session. Mass is how many raw fish a success adds, and
        /// speed is how fast, per second, the fish drags the reel gauge toward losing.
        /// </summary>
        [Header("Варианты рыб:"), SerializeField]
        private FishType[] fishTypes =
        {
            new FishType("Smallest", 1, 4), new FishType("Small", 2, 7),
            new FishType("Middle", 3, 10), new FishType("Big", 4, 16),
            new FishType("Huge", 5, 22)
        };
        /// <summary>
        /// Tutorial flag, fixed at session start from PlayerStats and read by every later stage.
        /// </summary>
        bool isEdu;
        [SerializeField, Header("Префаб поплавка:")]
        private GameObject corkPref;
        [SerializeField, Header("Чувствительность свайпа:")]
        private float swipeSens = 10f;
        [SerializeField, Header("Сегменты удочки (гнущиеся):")]
        private int bendNum = 4;
        [Header("Сила изгиба удочки:"), SerializeField]
        private float bendForce = 1f;

        private Transform corkTrans;
        private Transform player;
        private bool pulled;
        private bool isDeep;
        private LineRenderer trailCork;
        /// <summary>
        /// Handle of the running session. While it is non-null, new start events are ignored, and
        /// StartFishing clears it when the session ends.
        /// </summary>
        IEnumerator startFishing;
        IEnumerator _flying;

        private void OnEnable()
        {
            GameEvents.EventManager.Instance.onStartFishing += SetFishing;
        }
        private void OnDisable()
        {
            GameEvents.EventManager.Instance.onStartFishing -= SetFishing;
        }
        void SetFishing()
        {
            if (startFishing == null)
            {
                // Any positive fishEdu turns on tutorial mode; it is cleared only by a tutorial
                // catch, so the tutorial repeats until then.
                if (PlayerStats.instance.fishEdu > 0f)
                {
                    isEdu = true;
                }
                else
                {
                    isEdu = false;
                }

                player = GameObject.FindGameObjectWithTag("Player").transform;
                startFishing = StartFishing();
                StartCoroutine(startFishing);
            }
        }

        IEnumerator StartFishing()
        {
            var playerContr = player.GetComponent<Control.ThirdPersonUserControl>();
            float oldSens = playerContr.Sensetivity;
            // Zeroing the controller sensitivity freezes look input during fishing; the saved
            // value is restored after the reel stage.
            playerContr.Sensetivity = 0f;
            pulled = false;
            isDeep = false;
            Animator anim = player.GetComponent<Animator>();
            CorkCreating();

            _flying = Flying();
            StartCoroutine(_flying);

            // The bite timer starts only once animator layer 0 has reached the FishingIdle state.
            while (!anim.GetCurrentAnimatorStateInfo(0).IsName("FishingIdle"))
            {
                yield return null;
            }

            yield return WaitForFish();

           if(isEdu==true)
            {
                panelEduPull.SetActive(true);
                panelEduSwipe.SetActive(true);
                panelEduPull.GetComponent<GestureManager>().StartGesture(GestureManager.GestureType.Tap);
                panelEduSwipe.GetComponent<GestureManager>().StartGesture(GestureManager.GestureType.SlideVertical);
            }

            panelPull.SetActive(true);

            yield return CorckOnWater();

            panelPull.SetActive(false);
            panelSwipe.SetActive(false);
            playerContr.Sensetivity = oldSens;

            // Destroying the cork makes Flying's loop condition false, so Flying clears the line
            // and straightens the rod; clearing startFishing then allows the next session.
            Destroy(corkTrans.gameObject);
            startFishing = null;
        }

        IEnumerator CorckOnWater()
        {
            float vertAxis = 0f;
            float poquelinTime = 0f;
            int fishNum = Random.Range(0, fishTypes.Length);
            while (!isDeep)
            {
                yield return null;
                float deltaTime = Time.deltaTime;
                // Reel stage: vertAxis is a gauge that starts at 0, loses below -15 and wins above
                // +15. Each frame the swipe and the fish both move it. For example, a Middle fish
                // (speed 10) with no swipe lowers it by 10 per second and ends the session after
                // 1.5 s.
                if (pulled)
                {
                    panelSwipe.SetActive(true);
                    panelPull.SetActive(false);
                    BendFunc(bendForce * 1.5f + Mathf.Sin(Time.time) * 5f);
                    // A negative axis value raises the gauge, scaled by swipeSens and frame time.
                    vertAxis -= CnControls.CnInputManager.GetAxis("MouseTouchY") * swipeSens * deltaTime;
                    vertAxis -= deltaTime * fishTypes[fishNum].fishSpeed;
                    if(isEdu==true)
                    {
                        GameEvents.EventManager.Instance.SetTipBlock(false);
                        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(eduStrings[2]));
                        GameEvents.EventManager.Instance.SetTipBlock(true);
                        // In the tutorial the fish's drag is added back and the gauge is floored
                        // at 5, so it can only end in a catch.
                        vertAxis += deltaTime * fishTypes[fishNum].fishSpeed;
                        if (vertAxis < 5)
                        {
                            vertAxis = 5;
                        }
                    }
                   
                    if (vertAxis > 15f)
                    {
                        Debug.Log(fishTypes[fishNum].fishName);
                        isDeep = EndOfFishingGood(fishTypes[fishNum].fishMass);
                        if (isEdu == true)
                        {
                            GameEvents.EventManager.Instance.SetTipBlock(false);
                        GameEvents.EventManager.Instance.SetTip(Localization.GetTutorialLane(eduStrings[3]));
                            panelEduPull.SetActive(false);
                            panelEduSwipe.SetActive(false);
                            PlayerStats.instance.fishEdu = 0f;
                        }
                    }
                    else if (vertAxis < -15f)
                    {
                        Debug.Log(fishTypes[fishNum].fishName);
                        isDeep = EndOfFishingBad();
                    }
                    // Maps the gauge to indicator height: -15 gives 0, 0 gives 0.5 and +15 gives
                    // 1.
                    panelIndicator.localScale = new Vector3(1f, (vertAxis + 15f) / 30f, 1f);
                }
                else
                {
                    // Bite stage: the cork bobs, and the player has one second to tap before the
                    // fish escapes. The tutorial subtracts the time again, so it waits
                    // indefinitely.
                    poquelinTime += deltaTime;
                    corkTrans.position += Vector3.up * Mathf.Cos(Time.time * 20f) * 1.5f * deltaTime;
                    BendFunc(bendForce * 1.2f + Mathf.Sin(Time.time * 5f) * 2.5f);
                    if (isEdu == true)
                    {
                        GameEvents.EventManager.Instance.SetTipBlock(false);
                        GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(eduStrings[1]));
                        GameEvents.EventManager.Instance.SetTipBlock(true);
                        poquelinTime -= deltaTime;
                    }

                    if (poquelinTime > 1f)
                    {
                        isDeep = EndOfFishingBad();
                    }
                }
            }
        }

        IEnumerator WaitForFish()
        {
            if(isEdu==true)
            {
                GameEvents.EventManager.Instance.SetStaticTip(Localization.GetTutorialLane(eduStrings[0]));
                GameEvents.EventManager.Instance.SetTipBlock(true);
            }
            // The integer overload of Random.Range excludes its maximum, so the bite comes after 3
            // to 9 whole seconds.
            int waitForFish = Random.Range(3, 10);
            yield return new WaitForSeconds(waitForFish);
        }
        [System.Serializable]
        public struct FishType
        {
            [Header("Имя рыбы:")]
            public string fishName;
            [Header("Масса рыбы:")]
            public int fishMass;
            [Header("Скорость рыбы:")]
            public float fishSpeed;
            public FishType(string fishName, int fishMass, float fishSpeed)
            {
                this.fishName = fishName;
                this.fishMass = fishMass;
                this.fishSpeed = fishSpeed;
            }
        }
        /// <summary>
        /// Once per end of frame, moves the cork 0.75 along its own forward and 0.1 down. LookAt on
        /// the new point tips its forward a little lower each step, so the path arcs.
        /// </summary>
        IEnumerator Flying()
        {
            bool isFlying = true;

            BendFunc(bendForce);
            while (corkTrans)
            {
                yield return new WaitForEndOfFrame();
                if (isFlying && corkTrans)
                {
                    Vector3 deltaPos = corkTrans.forward * .75f + Vector3.down * .1f;

                    Vector3 newPos = corkTrans.position + deltaPos;
                    corkTrans.LookAt(newPos);

                    float speed = Vector3.Distance(corkTrans.position, newPos);
                    // The ray is as long as this frame's step, so only surfaces within the step
                    // stop the cork; hits on anything other than GameWater let it pass through.
                    if (Physics.Raycast(corkTrans.position, corkTrans.forward, out RaycastHit hit, speed))
                    {
                        if (hit.transform.GetComponent<GameWater>())
                        {
                            // Sets the cork's height to 10 at the hit's x and z, whatever the hit
                            // height; for a hit at y 2, the result is 2 − (2 − 10) = 10.
                            corkTrans.position = hit.point - Vector3.up * (hit.point.y - 10f);
                            isFlying = false;
                        }
                        else
                        {
                            corkTrans.position += deltaPos;
                        }
                    }
                    else
                    {
                        corkTrans.position += deltaPos;
                    }
                }
                if (corkTrans)
                {
                    trailCork.SetPosition(1, corkTrans.position);
                    trailCork.SetPosition(0, trailCork.transform.position);
                }
            }

            // Reached once the cork is destroyed: the line collapses to the origin and the rod is
            // straightened.
            trailCork.SetPosition(1, Vector3.zero);
            trailCork.SetPosition(0, Vector3.zero);
            BendFunc(0f);
            StopCoroutine(_flying);
        }

        /// <summary>
        /// Gives each of bendNum transforms the same local Z angle, starting with the line
        /// renderer's parent and walking upward, so larger values curve the rod more and 0
        /// straightens it.
        /// </summary>
        private void BendFunc(float bendForce)
        {
            Transform bendTransform = trailCork.transform.parent;
            for (int i = 0; i < bendNum; i++)
            {

                bendTransform.localEulerAngles = Vector3.forward * bendForce;
                bendTransform = bendTransform.parent;
            }
        }
        private void CorkCreating()
        {
            // Spawns the cork 5 units above the player, facing the same way, so Flying launches it
            // in the player's facing direction. The player's first child LineRenderer becomes the
            // fishing line, drawn in world space.
            corkTrans = Instantiate(corkPref).transform;
            corkTrans.rotation = player.rotation;
            trailCork = player.GetComponentInChildren<LineRenderer>();
            trailCork.useWorldSpace = true;
            corkTrans.position = player.position + Vector3.up * 5f;
        }
        public void Pull()
        {
            // CorckOnWater reads this flag each frame to switch from the bite stage to the reel
            // stage.
            pulled = true;
        }
        private bool EndOfFishingBad()
        {
            GameEvents.EventManager.Instance.OnFinishFishing(false);
            if (chanseToLoseHook > Random.Range(0.0f, 1.0f))
            {
                ErrorDialog.Instance.SetError(ErrorDialog.ErrorType.HookLosed, ErrorDialog.ActionType.onlyCansel);
                InventoryDB.inventoryDB.RemoveItem((int)GameItems.AllItems.Fishhook, 1);
                ItemsLogManager.instance.AddLog((int)GameItems.AllItems.Fishhook, 0);
            }
            StartCoroutine(PlayerAttack.instance.FishingDelay());
            // Always returns true so the caller sets isDeep and the reel loop ends; FishingDelay
            // runs as a coroutine on this component.
            return true;
        }
        private bool EndOfFishingGood(int fishMass)
        {
            GameEvents.EventManager.Instance.OnFinishFishing(true);

            // Adds fishMass raw fish, for example 4 for a Big fish, and logs the same count.
            InventoryDB.inventoryDB.AddItem((int)GameItems.AllItems.Raw_Fish_OLD, fishMass);
            ItemsLogManager.instance.AddLog((int)GameItems.AllItems.Raw_Fish_OLD, fishMass);
            StartCoroutine(PlayerAttack.instance.FishingDelay());
            return true;
        }


    }
}

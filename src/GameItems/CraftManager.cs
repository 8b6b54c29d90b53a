/*
 * Runs the crafting panel and its timed crafts. SetInfo shows the chosen item's ingredient slots,
 * icon and time. CraftItem checks and removes the ingredients, then starts the Craft coroutine.
 * Cancel, Skip and SkipForGold can end that coroutine early, either with a refund or with the
 * finished product. The crafting field holds the running coroutine, and while it is set SetInfo
 * only raises its event and leaves the panel alone. craftingID and craftingMultiplier record what
 * the current craft was charged for. Unlocked workbenches are kept as bits in enabledWorkbenches,
 * which is saved and passed to slot creation as a bit array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using GameEvents;
using System.Text;
namespace GameItems
{
		
		[ExecuteInEditMode]
		public class CraftManager : MonoBehaviour
		{

				/// <summary>
				/// Set in Awake, so the last CraftManager to wake is the one other code reaches.
				/// </summary>
				public static CraftManager instance;

#region Item Info

				[Header ("Item Info")]
				[SerializeField] Text nameRes;
				[SerializeField] Image icon;

				/// <summary>
				/// The item whose recipe is on screen; CraftItem() and ForceCraft act on it.
				/// </summary>
				[SerializeField]
				int lastSlotID;

				[SerializeField] Transform craftRoot, recepieRoot;
#endregion

#region Craft Indicator
				[Header ("Craft Indicators")]
				[SerializeField] Image craftIndicator;
				[SerializeField] Image craftFill;
				[SerializeField] Text craftTextTime;

				[SerializeField] GameObject craftButton;
#endregion

#region Multiplier

				[Header ("Craft Multiplier")]
				[SerializeField] int multiplier;
				[SerializeField] Text multiplierText;
				[SerializeField] Text craftTimeText;

				/// <summary>
				/// Per-unit seconds of the shown item, taken in SetInfo; CraftItem scales it by the
				/// multiplier.
				/// </summary>
				float craftTime;
				int filter = 0;
				public static string workbanckKey = "WORKBENCH";
				/// <summary>
				/// Id and multiplier of the craft in progress, used for its product and any refund
				/// even if the panel later shows another item.
				/// </summary>
				int craftingID;
				int craftingMultiplier;
				public static event System.Action<int> setInfo;
				/// <summary>
				/// The running Craft coroutine, or null when idle.
				/// </summary>
				IEnumerator crafting;

				/// <summary>
				/// Bit mask of unlocked workbenches; Awake also ORs in the bit for Workbench.Null.
				/// </summary>
				public int enabledWorkbenches = 1;


#endregion

				public void SetInfoEvent (int item)
				{
						if (setInfo != null) {
								setInfo (item);
						}
				}

				void Awake ()
				{
						instance = this;
						AddWorkBench (Workbench.Null, 1);
				}

				public void AddWorkBench (Workbench wb, byte level)
				{
						// Each workbench owns bit 2^(int)wb; for example, an enum value of 3 sets
						// bit value 8, and ORing makes repeated calls harmless.
						int value = (int)Mathf.Pow (2, (int)wb);
						enabledWorkbenches |= value;
						// The mask is written only when a SaveController exists; otherwise it
						// changes in memory only.
						if (SaveController.instance) {
								SaveController.instance.WriteKey<int> (workbanckKey, enabledWorkbenches, MySingleton.saveID);
						}
		
				}

				void OnEnable ()
				{
			
				}


				void OnDisable ()
				{
		
				}

				public void AddMultiplier (int value)
				{
						multiplier += value;

						// SetInfo passes -multiplier to reset the count; for example, 4 + (-4) = 0
						// is raised to 1.
						if (multiplier < 1) {
								multiplier = 1;
						}

						multiplierText.text = multiplier.ToString ();
						// Shows the total time; for example, craftTime 2.5 with multiplier 3 shows
						// "Time: 7.5".
						craftTimeText.text = "Time: " + (craftTime * multiplier).ToString ();
				}


				//convert int to byte[]
				public byte[] ToBitArray (int value)
				{
						// BitConverter gives the int's four bytes in machine order, and BitArray
						// expands each byte low bit first, giving 32 entries of 0 or 1. On a
						// little-endian machine, entry n is bit n, so 5 becomes 1,0,1,0,… .
						return new BitArray (System.BitConverter.GetBytes (value)).Cast<bool> ().Select (x => x ? (byte)1 : (byte)0).ToArray ();
				}


				public void CreatSlots (int slotFilter = 0)
				{
						filter = slotFilter;
						// The stored filter is cast to ItemTypes, and the workbench bits decide
						// which recipes get slots.
						InventoryDB.instance.CreatingCraftSlots<CraftSlot> (craftRoot, InventoryDB.new_craftDB, InventoryDB.instance.prefabSlotCraft, (ItemTypes)slotFilter, ToBitArray (enabledWorkbenches));
				}

				public void SetInfo (int itemID)
				{
						// Nothing happens while the player canvas is hidden.
						if (!InterfaceController.Instance.PlayerCanvas.activeInHierarchy)
								return;
		
						SetInfoEvent (itemID);
						// During a craft, listeners still hear of the selection, but the panel is
						// not rebuilt.
						if (crafting != null)
								return;

			
			
						string itemNameRes = DB_Core.IdToName (itemID);
						// Hides the indicator, recipe and button while the panel refills;
						// SetCraft(true) at the end shows the recipe and button again.
						SetActive (false);

				
						lastSlotID = itemID;
						// Clears the previous item's ingredient slots before the new ones are
						// added.
						InventoryDB.instance.RemovingSlots (recepieRoot, true);
			
						craftTime = DataService.GetItemData (lastSlotID).craftTime;
			
						craftTimeText.text = "Time: " + craftTime.ToString ();
		
						// Resets the multiplier to 1, which also refreshes the time text.
						AddMultiplier (-multiplier);
						nameRes.text = Localization.GetItemName (itemNameRes);
						icon.sprite = DB_Core.GetItemSprite (lastSlotID);
						icon.color = Color.white;
			
						// Adds one CraftSlot per recipe ingredient under recepieRoot, each showing
						// its required count.
						foreach (var ingridient in InventoryDB.craftDB.GetTableData(itemNameRes)) {
								GameObject slot = Instantiate (InventoryDB.instance.prefabSlotCraft);
								slot.transform.SetParent (recepieRoot);
								slot.transform.localScale = Vector3.one;
				
								CraftSlot script = slot.GetComponent<CraftSlot> ();
				
								script.InitializeSlot (ingridient.id, ingridient.count);
								script.SetActiveCountText (true);
						}

						SetCraft (true);
				}

				/// <summary>
				/// Fails if a nearest pot exists and its temperature is below the item's craftTime.
				/// Otherwise it needs every ingredient's inventory count to be at least count ×
				/// multi; for example, 3 wood at multi 2 needs 6.
				/// </summary>
				public static bool ChechCraftIngridients (int id, DataService dts, int multi)
				{
						ItemData item = DataService.GetItemData (id);
						if (InventoryDB.instance.nearestPot && InventoryDB.instance.nearestPot.temperature < item.craftTime) {
								return false;
						}
						// Recipes are looked up by the AllItems name of the id.
						foreach (var ingridient in dts.GetTableData(((AllItems)id).ToString())) {
								if (InventoryDB.inventoryDB.GetRecord (ingridient.id).count < ingridient.count * multi) {
										return false;	
								}
						}
						return true;
				}
		


				public void CraftItem ()
				{
						CraftItem (lastSlotID, multiplier);

						// The analytics event is sent after every attempt, whether or not the
						// craft started.
						MySingleton.Instance.googleAnalytics.SendEvent ("Default Category", "craft " + DB_Core.IdToName (lastSlotID), "Crafting", 1);
				}

				public void CraftItem (int id, int multiplier)
				{
						if (id <= 0 || id >= 124) {
								Debug.LogError ("TryCraft() id <= 0");
						}
						// Ingredients are taken before the timer starts, and Cancel gives them
						// back.
						if (ChechCraftIngridients (id, InventoryDB.craftDB, multiplier)) {
								foreach (var ingridient in InventoryDB.craftDB.GetTableData(((AllItems)id).ToString())) {
										InventoryDB.inventoryDB.RemoveItem (DB_Core.NameToId (ingridient.GetName ()), ingridient.count * multiplier);
								}
								craftingMultiplier = multiplier;

								// The duration uses craftTime from the last SetInfo, scaled by the
								// multiplier.
								crafting = Craft (id, craftTime * multiplier);
								StartCoroutine (crafting);
						} else {
					                // When the check fails, the error dialog's action plays a
					                // rewarded video and closes the dialog.
					                ErrorDialog.Instance.SetError(ErrorDialog.ErrorType.CraftFail,delegate {
										AdvertiseService.Instance.ShowRewardedVideo (4);
										ErrorDialog.Instance.SetActive (false);

						});
						}
				}

				public IEnumerator Craft (int id, float craftTime)
				{
						// Progress N runs from 0 to 1, gaining deltaTime/craftTime each frame. For
						// example, with craftTime 10 and N 0.25, the text shows 7 seconds left.
						SetCraft (false);
						craftingID = id;
						float N = 0f;
						while (N < 1) {
								craftFill.fillAmount = N;
								craftTextTime.text = ((int)(craftTime * (1 - N))).ToString ();
								yield return null;
								N += Time.deltaTime / craftTime;
						}

						SetCraft (true);
						// Item 22 yields 10 per unit and every other item yields 1, scaled by the
						// multiplier the craft was charged for.
						InventoryDB.inventoryDB.AddItem (id, (id != (int)AllItems.MakeshiftWoodenArrows ? 1 : 10) * craftingMultiplier);
						// crafting is still set here, so SetInfo only raises its event; the field
						// is cleared one frame later.
						SetInfo (id);
						yield return null;
						crafting = null;
				}

				/// <summary>
				/// Hides the timer, stops the coroutine and refunds the charged ingredients.
				/// </summary>
				public void Cancel ()
				{
						SetCraft (true);
						StopCoroutine (crafting);
						crafting = null;
						foreach (var ingridient in InventoryDB.craftDB.GetTableData(((AllItems)craftingID).ToString())) {
								// Refunds use the multiplier the craft was charged for, so they
								// match what CraftItem took.
								InventoryDB.inventoryDB.AddItem (DB_Core.NameToId (ingridient.GetName ()), ingridient.count * craftingMultiplier);
						}
				}

				public void ForceCraft ()
				{
						// Tries multipliers 1 upward and stops at the first one that cannot be
						// afforded. For example, with multiplier 3 and stock for one unit, i = 2
						// fails: ingredients for 1 unit are removed and 2 units are added. If
						// every multiplier can be afforded, nothing changes.
						for (int i = 1; i <= multiplier; i++) {
								if (!ChechCraftIngridients (lastSlotID, InventoryDB.craftDB, i)) {
										foreach (var ingridient in InventoryDB.craftDB.GetTableData(((AllItems)lastSlotID).ToString())) {
												InventoryDB.inventoryDB.RemoveItem (DB_Core.NameToId (ingridient.GetName ()), ingridient.count * (i - 1));
										}
										InventoryDB.inventoryDB.AddItem (lastSlotID, (lastSlotID != (int)AllItems.MakeshiftWoodenArrows ? 1 : 10) * i);
										break;
								}

						}
				}

				public void Skip ()
				{
						// A craft that has already ended (a late video reward) has nothing to skip.
						if (crafting == null)
								return;
						// Stops the timer and hands over the product at once, using the charged
						// multiplier.
						StopCoroutine (crafting);
						crafting = null;
						SetCraft (true);
						InventoryDB.inventoryDB.AddItem (craftingID, (craftingID != (int)AllItems.MakeshiftWoodenArrows ? 1 : 10) * craftingMultiplier);
				}


				public void SkipForGold ()
				{
						// The check runs when the dialog's action fires, not when SkipForGold is
						// called.
						ErrorDialog.Instance.SetError (ErrorDialog.ErrorType.CraftSkip, delegate {
					
								// A craft that ended while the dialog was open is not charged for.
								if (crafting == null) {
										ErrorDialog.Instance.SetActive (false);
										return;
								}
								// Needs the 5 gold that are charged.
								if (PlayerStats.instance.goldValue >= 5) {

										EventManager.Instance.AddGold (-5);
										Skip ();

										ErrorDialog.Instance.SetActive (false);
								} else {
										ErrorDialog.Instance.SetError (ErrorDialog.ErrorType.NotEnoughtMoney, ErrorDialog.ActionType.onlyCansel);
								}
					
						});

				}




				/// <summary>
				/// Shows or hides the indicator, recipe and button together.
				/// </summary>
				public void SetActive (bool state)
				{
						craftIndicator.gameObject.SetActive (state);
						recepieRoot.gameObject.SetActive (state);
						craftButton.SetActive (state);
				}

				/// <summary>
				/// Shows the indicator only while the recipe and button are hidden, so the two
				/// views alternate.
				/// </summary>
				public void SetCraft (bool state)
				{
						craftIndicator.gameObject.SetActive (!state);
						recepieRoot.gameObject.SetActive (state);
						craftButton.SetActive (state);
				}
		}
		
}

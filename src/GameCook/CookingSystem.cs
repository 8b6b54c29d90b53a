/*
 * Backs the cooking panel. It shows a cooking pot's temperature when the pot's trigger event
 * fires, fills the recipe view when a dish is chosen, and sends the chosen dish to the cook event.
 * SetInfo has to run before CookButton to set activeCookingSlot; otherwise the button shows an
 * empty-recipe error.
 */
using UnityEngine;
using GameItems;
using GALMEZA.Patterns;
using UnityEngine.UI;

namespace GameCook
{
    [ExecuteInEditMode]
    public class CookingSystem : MonoBehaviour
    {
        public static CookingSystem instance;
        [SerializeField] private InventoryDB DB;
        [SerializeField] private Text firetext;
        [SerializeField] private Text itemName;
        [SerializeField] private Image itemImage;
        [SerializeField] private Text temperatureText;
        [SerializeField] private Image temperatureFill;
        [SerializeField] private Transform craftRoot;
        public DB_Core activeCookingSlot;
        public GameObject prefab;


        private void Awake()
        {
            // The most recently awakened component becomes the static instance; with
            // ExecuteInEditMode this also runs in the editor.
            instance = this;
        }
        private void OnEnable()
        {
            CookingPot.onCookingTriggerEnter += SetCookingPotInfo;
        }
        private void OnDisable()
        {
            CookingPot.onCookingTriggerEnter -= SetCookingPotInfo;
        }

        void SetCookingPotInfo(CookingPot e)
        {
            temperatureFill.fillAmount = e.GetTemperatureFill();
            temperatureText.text = e.temperature.ToString();
        }
        public void CookButton()
        {
            // Only the first item of the chosen slot is used as the dish id.
            if (activeCookingSlot != null)
            {
                Debug.LogError(activeCookingSlot.items[0].id);
                GameEvents.EventManager.Instance.OnCookButton(activeCookingSlot.items[0].id);
            }
            else
            {
                ErrorDialog.Instance.SetError(ErrorDialog.ErrorType.EmptyCraftRecepie, ErrorDialog.ActionType.onlyCansel);
            }
        }
        public void SetInfo(DB_Core item)
        {

            activeCookingSlot = item;
            // Clears the previous ingredient slots under craftRoot first, so repeated selections
            // don't stack.
            InventoryDB.instance.RemovingSlots(craftRoot, true);
            itemName.text = Localization.GetItemName(DB_Core.IdToName(item.items[0].id));
            itemImage.sprite = DB_Core.GetItemSprite(DB_Core.IdToName(item.items[0].id));
            itemImage.color = Color.white;
            // The fire text shows the dish's craftTime from DataService.
            firetext.text = DataService.GetItemData(item.items[0].id).craftTime.ToString();
            foreach (var ingr in InventoryDB.cookDB.GetTableData(DB_Core.IdToName(item.items[0].id)))
            {

                GameObject newSlot = Instantiate(prefab);
                newSlot.transform.SetParent(craftRoot);
                // SetParent keeps world scale by default, so the scale is reset to one to fit the
                // layout.
                newSlot.transform.localScale = Vector3.one;

                newSlot.GetComponent<BaseSlot>().InitializeSlot(ingr.name, ingr.count);
                newSlot.GetComponent<BaseSlot>().SetActiveCountText(true);
            }
        }



    }
}

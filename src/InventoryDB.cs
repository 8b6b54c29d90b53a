/*
 * Keeps the database services behind the inventory, craft and cook screens and fills UI containers
 * with pooled slot objects built from their records. Awake opens the craft and cook stores and,
 * only for a tutorial scene or a new game in GameScene, the inventory store; all of them sit in
 * static fields reached through the static instance. CreatingSlots clears a container, then spawns
 * one slot per stored record that passes the type filter, and remembers that filter so the
 * item-added and panel-open handlers redraw with the same one. The cooking part tracks the pot the
 * player stands by, re-raises that pot's enter event every second, and turns a cook request into
 * ingredient removal plus one new item stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameItems;
using GameCook;
using GameEvents;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.UI;
using Error = ErrorDialog.ErrorType;

public class InventoryDB : MonoBehaviour
{
	//Start values
	public static InventoryDB instance;
	[Header("DataBases")]
	[Space(10)]
	public static DataService inventoryDB;
	public static DataService craftDB;
	public static DataService new_craftDB;
	public static DataService cookDB;
	public static DataService equipedDB;
	public static string DatabaseKey = String.Empty;
	public static string inventoryTableName = "InventoryDB_Record";
	public static string itemsDBName = "Items";
	public static InventorySlot activeSlot;
	public const string INVENTORY_DB_KEY = "ForestSurvivior_Inventory";
	public const string DB_COOK_KEY = "ForestSurvivior_Cook";
    public const string DB_CRAFT_KEY = "ForestSurvivior_Craft3";
    public const string DB_NEWCRAFT_KEY = "craft";
	public const string TUTORIAL_INVENTORY = "TutorialInventory";
    /// <summary>
    /// Last type filter passed to CreatingSlots; 0 means no filter, and both refresh handlers reuse
    /// it.
    /// </summary>
    int inventoryFilter;

	//Start
	void Awake()
	{
		// The last InventoryDB to wake is the one other code reaches through instance.
		instance = this;
		craftDB = new DataService(DB_CRAFT_KEY);
		cookDB = new DataService(DB_COOK_KEY);
        new_craftDB = new DataService(DB_NEWCRAFT_KEY);

        // The scene name is matched by substring, so any scene whose name contains Tutorial gets
        // its own inventory store, opened without the file copy a new game makes.
        if (Application.loadedLevelName.Contains("Tutorial"))
            ConnectTutorialDB();
        
		// For a loaded game inventoryDB is not opened here and keeps whatever static value it
		// already holds; OnDestroy checks it for null before closing.
		if (MySingleton.isNewGame && Application.loadedLevelName == "GameScene") {
			ConnectInventoryDB ();
		}
	

	}
    void ConnectTutorialDB()
    {
        inventoryDB = new DataService(TUTORIAL_INVENTORY);
        inventoryDB.CreatDatabase();
    }

	static void ConnectInventoryDB()
	{
        inventoryDB = null;

		// The file at the key's base path is copied to the same path with the save number
		// appended, e.g. saveID 2 gives that path plus 2. An older copy is deleted first because
		// File.Copy without overwrite throws when the target exists.
		string databaseKey = DataService.SetDataBasePath(InventoryDB.INVENTORY_DB_KEY);
		string databaseWay = DataService.SetDataBasePath (InventoryDB.INVENTORY_DB_KEY) + MySingleton.saveID.ToString();

		if (File.Exists (databaseWay))
			File.Delete (databaseWay);

		File.Copy(databaseKey, databaseWay);

		// The store is then opened with the same key and the save number that forms the copy's
		// suffix.
		inventoryDB = new DataService (InventoryDB.INVENTORY_DB_KEY, MySingleton.saveID.ToString());

		inventoryDB.CreatDatabase ();

	}
    /// <summary>
    /// Query over the craft records in new_craftDB, built lazily; the getter builds it again when
    /// it is missing or yields no rows.
    /// </summary>
    TableQuery<CraftRecord> _craftTable;
    TableQuery<CraftRecord> craftTable
    {
        get
        {
            if (_craftTable == null || !_craftTable.Any())
            {
                Debug.LogWarning("Getting craft table");
                _craftTable = new_craftDB._connection.Table<CraftRecord>();
            }
            return _craftTable;
        }
    }
	//GeneratingSlots
	public void CreatingSlots<T>(DataService dts, string tableName, GameObject prafab, Transform parent, int itemTypeFilter) where T : BaseSlot
	{
        Debug.Log("CreatingSlots");
        // Any open context menu is closed because the slots it belongs to are about to be
        // despawned.
        GameItems.ContextMenu.Instance.Disable();
        inventoryFilter = itemTypeFilter;
      
	
        
        // Existing children go back to the pool first, so each call replaces the list instead of
        // appending to it.
        RemovingSlots(parent.gameObject);

		foreach (var record in dts.GetTableData(tableName)) {	
            
            // Records whose count is zero or negative are not shown.
            if (record.count <= 0)
                continue;

            var slotData = DataService.GetItemData(record.id);

            // A filter of 0 shows every item type; any other value is cast to ItemTypes and the
            // item's type must match it.
            if(itemTypeFilter != 0 && !slotData.CompareItemType((ItemTypes)itemTypeFilter))
                continue;

			// Slots are reused from SmartPool, and each gets the record's id and count.
			TempSlot = SmartPool.Instance.Spawn (prafab, parent, Vector3.one);
            TempSlot.GetComponent<BaseSlot>().InitializeSlot(record.id, record.count);
		}
	}
    /// <summary>
    /// Lists the craftable items of the filter's type (0 = all) whose workbench bit is set.
    /// </summary>
    public void CreatingCraftSlots<T>(Transform parent, DataService dts, GameObject prefab, ItemTypes filter, byte[] workbenches) where T : BaseSlot
    {
        RemovingSlots(parent);
        foreach (var record in craftTable)
        {
            // The record's workbench value indexes workbenches, and a 0 there hides the recipe,
            // e.g. workbench 2 with workbenches[2] == 0 is skipped. Every craft slot is shown with
            // a count of 1.
            if (workbenches[record.workbench] == 0 || (filter != 0 && !DataService.GetItemData(record.id).CompareItemType(filter)))
                continue;
            TempSlot = SmartPool.Instance.Spawn(prefab, parent, Vector3.one);
            TempSlot.GetComponent<T>().InitializeSlot(record.id, 1);
        }
    }
    public void CreatingSlots<T>(int itemTypeFilter) where T : BaseSlot
    {
        
        CreatingSlots<T>(inventoryDB, inventoryTableName, prefabSlotInventory, InterfaceController.Instance.containerInventory.transform, itemTypeFilter);
    }

    public void CreatingInventorySlots()
    {
        
        CreatingSlots<InventorySlot>(inventoryDB, inventoryTableName, prefabSlotInventory, InterfaceController.Instance.containerInventory.transform, 0);
    }

    public void CreatingInventorySlots(int itemTypeFilter)
    {
        CreatingSlots<InventorySlot>(inventoryDB, inventoryTableName, prefabSlotInventory, InterfaceController.Instance.containerInventory.transform, itemTypeFilter);
    }




	
	//Remove
	public void RemovingSlots(Transform container, bool force = true)
	{
		// The count is read once and children are despawned from last to first, e.g. 3 children go
		// at indices 2, 1, 0, so the loop stays correct even when despawning detaches each child
		// from the container.
		int childCount = container.childCount;

		for (int i = 0; i < childCount; i++) {
			SmartPool.Instance.Despawn(container.GetChild(childCount - 1 - i).gameObject);
		}
	}

	public void RemovingSlots(GameObject container)
	{
		RemovingSlots(container.transform, true);
	}
  
	public GameObject prefabSlotCook;
	public GameObject prefabSlotCraft;
	public GameObject prefabSlotInventory;
	private GameObject TempSlot;
	#region Cauldron processing 
    
    public CookingPot nearestPot;
	/// <summary>
	/// Each subscription made here is undone in OnDisable, so the shared events keep no handler of
	/// a disabled object.
	/// </summary>
	void OnEnable()
	{
		CookingPot.onCookingTriggerEnter += SetCookingPotTriggerEnter;
		CookingPot.onCookingTriggerExit += SetCookingPotTriggerExit;
		EventManager.Instance.onCookButton += CookButton;
		EventManager.Instance.onItemAdded += RefreshInvetoryFilter;
		InterfaceController.Instance.onSetActiveInterfacePanel += RefreshOnInventoryOpen;

	}

	void OnDisable()
	{
		CookingPot.onCookingTriggerEnter -= SetCookingPotTriggerEnter;
		CookingPot.onCookingTriggerExit -= SetCookingPotTriggerExit;
		EventManager.Instance.onCookButton -= CookButton;
		EventManager.Instance.onItemAdded -= RefreshInvetoryFilter;
		InterfaceController.Instance.onSetActiveInterfacePanel -= RefreshOnInventoryOpen;

	}
    	private void OnDestroy()
	{

		// The craft and cook stores that Awake opened are closed here, and the inventory store.
		craftDB.Close ();
		cookDB.Close ();
		new_craftDB.Close ();
		if(inventoryDB != null)
			inventoryDB.Close ();

	}

    /// <summary>
    /// Redraws with the last filter only when the panel being activated is a player panel.
    /// </summary>
    void RefreshOnInventoryOpen(GameObject go)
    {
        if (InterfaceController.Instance.IsPlayerPanel(go))
        {
            CreatingInventorySlots(inventoryFilter);
        }
    }

    /// <summary>
    /// The added item's id is not used; the whole list is redrawn with the last filter, and only
    /// while the inventory tab is visible.
    /// </summary>
    void RefreshInvetoryFilter(int itemID)
    {
        if (InterfaceController.Instance.InventroyTab.activeInHierarchy)
            CreatingInventorySlots(inventoryFilter);
    }
	   /// <summary>
        /// Обработка запроса изготовления
        /// </summary>
    void CookButton(int value)
    {
        var resulID = value;
        var resulItemData = DataService.GetItemData(resulID);//Получаем данные о результирующем предмете
        if (CraftManager.ChechCraftIngridients(resulID, cookDB, 1))//Проверка достаточности исходных ингридиентов
        {
            nearestPot.temperature -= resulItemData.craftTime;//Уменьшить температуру горшка
            foreach (var _rec in cookDB.GetTableData((AllItems)resulID))//Получает ингридиенты из базы данных
            {
                inventoryDB.RemoveItem(DB_Core.NameToId(_rec.GetName()), _rec.count);//Удалить этот объект из инвенторя
            }
            // Makeshift wooden arrows come out as a stack of 10, every other result as 1.
            inventoryDB.AddItem(resulID, (resulID == (int)AllItems.MakeshiftWoodenArrows ? 10 : 1)); //Добавить новый объект в инвентарь 
        }
        else
        {
            //PopUp Нету всех ингридиентов
            ErrorDialog.Instance.SetError(Error.NoIngredients, () =>//Вызвать сообщение о недостаче
            {//События обработки нажатия кнопки "назад"
                InterfaceController.Instance.SetActiveTab(InterfaceController.Instance.PlayerTabs[3]);
                ErrorDialog.Instance.SetActive(false);
            });
        }
        // The pot's enter event is raised again on both branches, the same call the one-second
        // loop makes.
        CookingPot.OnCookingTriggerEnter(nearestPot);
    }
    IEnumerator _updateCooking;
    /// <summary>
    /// Runs for the object's life, re-raising the enter event once a second while a pot is near;
    /// with no pot a tick just passes.
    /// </summary>
    IEnumerator UpdateCooking()
    {
        while (true)
        {
            if (nearestPot != null)
                CookingPot.OnCookingTriggerEnter(nearestPot);
            yield return new WaitForSeconds(1);
        }
    }

    private void SetCookingPotTriggerEnter(CookingPot pot)
    {
        nearestPot = pot;
        // Only one loop is ever started; later entries just change nearestPot, which the running
        // loop reads on its next tick.
        if (_updateCooking == null)
        {
            _updateCooking = UpdateCooking();
            StartCoroutine(_updateCooking);
        }
    }
    private void SetCookingPotTriggerExit(CookingPot pot)
    {
        // A pot is cleared only while it is still the current one, so leaving an earlier pot after
        // reaching a new one keeps the new pot.
        if (nearestPot == pot)
            nearestPot = null;
    }
	#endregion
}

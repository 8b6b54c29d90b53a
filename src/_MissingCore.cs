// Temporary: missing core/UI/system types (signatures), to be written out into their own files.
// Verification stubs for the missing PROJECT types (shapes inferred from call sites).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace GameEvents
{
    public class EventManager : MonoBehaviour
    {
        public static EventManager Instance { get { return null; } }
        // events
        public event Action<int> addGold;
        public event Action dryLense;
        public event Action nextDay;
        public event EventHandler<GameItems.ItemData> onAddLog;
        public event EventHandler<FloatValue> onAttackComplete;
        public event Action<int> onCookButton;
        public event Action<int> onEat;
        public event Action<int> onEquip;
        public event Action<bool> onFinishFishing;
        public event Action<int> onItemAdded;
        public event Action onStartFishing;
        public event Action<string> setStaticTip;
        public event Action<string> setTip;
        public event Action<bool> setTipBlock;
        public event Action<Material> setWaterMaterial;
        public event Action<bool> setWaterReflection;
        public event Action<GameItems.ItemData> unequipItem;
        public event EventHandler<FloatValue> updateInterfaceEat;
        public event EventHandler<FloatValue> updateInterfaceHealth;
        public event EventHandler<FloatValue> updateInterfaceTemperature;
        public event EventHandler<FloatValue> updateInterfaceWater;
        // raisers / commands
        public void AddFastSlot(int id, int count) { }
        public void AddGold(int value) { }
        public void DryLense() { }
        public void LocationLoaded() { }
        public void OnAddLog(int id, int count) { }
        public void OnAttackComplete(float durability01) { }
        public void OnAttackStart() { }
        public void OnCookButton(int id) { }
        public void OnFinishAddingGold(int goldValue) { }
        public void OnFinishFishing(bool success) { }
        public void OnItemAdded(int id) { }
        public void OnStartFishing() { }
        public void OnUnequip(GameItems.ItemData item) { }
        public void SetStaticTip(string msg) { }
        public void SetTip(string msg) { }
        public void SetTipBlock(bool state) { }
        public void SetWaterMaterial(Material material) { }
        public void UpdateInterfaceEat(float value01) { }
        public void UpdateInterfaceHealth(float value01) { }
        public void UpdateInterfaceTemperature(float value01) { }
        public void UpdateInterfaceWater(float value01) { }
    }
}
namespace GameLogic { }
namespace UI { }
namespace GALMEZA.Patterns.Base { public static class XmlSerial { public static T ReadXml<T>(string path) { return default(T); } } }
namespace PG { }
namespace PG.Common { }
namespace PG.PrefsCore { }
namespace Tools.Extensions { }
public class InterfaceController : MonoBehaviour
{
    public static InterfaceController Instance { get { return null; } }
    public event GameEvents.GameObjectHandler onSetActiveInterfacePanel;
    public PlayerControls _playerControls;
    public GameObject PlayerCanvas;
    public GameObject InventroyTab;
    public GameObject containerInventory;
    public GameObject[] PlayerTabs;
    public Text arrowText;
    public Image damageIndicator;
    public Toggle runToggle;
    public Toggle crouchToggle;
    public bool IsPlayerPanel(GameObject panel) { return false; }
    public void LockAttack(bool state) { }
    public void SetActiveHealButton(bool state) { }
    public void SetActivePanel(int index) { }
    public void SetActiveTab(GameObject tab) { }
}
public class SaveController : MonoBehaviour
{
    public static SaveController instance;
    public List<GameObject> objects;
    public static string GetPath() { return null; }
    public static string GetString(string key, int saveID) { return null; }
    public void GameOver(bool state) { }
    public void WriteKey<T>(string key, T value, int saveID) { }
}
public class ErrorDialog : MonoBehaviour
{
    public enum ErrorType { CraftFail, CraftSkip, NotEnoughtMoney, NoIngredients, CantPlace, EmptyCraftRecepie, HookLosed, RewardNotReady }
    public enum ActionType { onlyCansel }
    public static ErrorDialog Instance { get { return null; } }
    public void SetError(ErrorType type, ActionType action) { }
    public void SetError(ErrorType type, Action onConfirm) { }
    public void SetActive(bool state) { }
}
public class SmartPool : MonoBehaviour
{
    public static SmartPool Instance { get { return null; } }
    public GameObject Spawn(GameObject prefab) { return null; }
    public GameObject Spawn(GameObject prefab, Vector3 position) { return null; }
    public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation) { return null; }
    public GameObject Spawn(GameObject prefab, Transform parent, Vector3 localScale) { return null; }
    public GameObject Spawn(int itemId, Vector3 position, Quaternion rotation) { return null; }
    public void Despawn(GameObject obj) { }
    public void Despawn(GameObject obj, float delay) { }
}
public class UserControl : MonoBehaviour
{
    public static UserControl Instance { get { return null; } }
    public static event Action onUse;
    public static event Action onSetAim;
    public static event Action<bool> onSetSwim;
    public static event Action<bool> onSetRun;
    public static event Action<bool> onSetCrouch;
    public static event Action<bool> OnSetAgresive;
    public static event Action<int> onChangeSensetivity;
    public void SetSwim(bool state) { }
    public void SetAgresive(bool state) { }
}
public class SettingsController : MonoBehaviour
{
    public static SettingsController Instance { get { return null; } }
    public SettingsSerializable ss;
    public Camera FPCamera;
    public Material[] waterMaterials;
    public Camera GetNPCamera() { return null; }
    public void SetCameraFar(float far) { }
    public void SetFog(bool enable, bool underWater) { }
    public void SetSettings(int qualityPreset) { }
    public void SetupSettings(SettingsSerializable settings) { }
}
public class ContentSlot : MonoBehaviour { public void UpdateSlot(string name, string title, string link) { } }
public class ContentDownloadIndicator : MonoBehaviour
{
    public void SetCanvas(bool state) { }
    public void SetPlayable(bool state) { }
    public void SetProgress(float progress) { }
    public void SetMessage(string message) { }
    public void SetTitle(string title) { }
}
[Serializable] public class BundleInfo { public string name; public string link; }
[Serializable] public class Config
{
    public int version;
    public string manifest;
    public BundleInfo[] bundles;
    public string[] baseBundles;
}
public class ItemDescription : MonoBehaviour
{
    public static event Action onDesctiprionClose;
    public static void SetDescriptionm(int id) { }
}
public class TutorialCreep_Scr : MonoBehaviour { public IEnumerator IEUpdate() { return null; } }
public class TutorialTrigger : MonoBehaviour { public static event Action tutorialEnd; }
public class CameraMover_Scr : MonoBehaviour { public static IEnumerator CameraMoveEnum(Transform[] points, float time) { return null; } }
public static class ExclusiveAddingItems { public static IEnumerator AlphaFade(Graphic graphic, bool fadeIn, float duration = 1f) { return null; } }
public class SunController : MonoBehaviour { public static float dayLong; public static bool isNight() { return false; } }
public class RainScript : MonoBehaviour { public static RainScript Instance { get { return null; } } public bool isRain; }
public class SoundSystem : MonoBehaviour { public static SoundSystem instance; public AudioClip placeSound; public void PlayOneshot(AudioClip clip, float volume) { } }
public class StartLevelLoading : MonoBehaviour { public static bool forceLow; }
public class ShopManager : MonoBehaviour { public static bool isConected; }
public static class Base
{
    public enum SaveMode { Rewrite }
    public static void LogError(string message) { }
    public static void SaveFile(byte[] data, string path, SaveMode mode) { }
    public static T StringToEnum<T>(string value) { return default(T); }
    public static IEnumerator WWWLoad(string url, Action<float> onProgress, Action<string> onError, Action<string> onComplete) { return null; }
}
public delegate void BoolHandler(bool state);

// The record type that BalanceManager (global namespace, no 'using GameItems') builds with an object initialiser.


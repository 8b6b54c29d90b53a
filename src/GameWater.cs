/*
 * Tracks whether the first-person camera is below this water object's height. On each
 * PlayerStats.playerUpdate it compares heights, and on a change it flips the water object, toggles
 * the underwater effects, fog and swimming, and starts or stops a countdown that ends the game.
 * EventManager events swap the water material and turn reflection on or off.
 */
using System.Collections;
using UnityStandardAssets.ImageEffects;
using GameEvents;
using UnityEngine;


public class GameWater : MonoBehaviour
{
		public const float WaterLevel = 10f;
		public static GameWater instance;
		[SerializeField]
		private BlurOptimized[] blur;
		public GameObject underwater;
		public GameObject oxygenPanel;
		public UnityEngine.UI.Image oxygenFill;
		AudioSource audioCamera;
		IEnumerator death;
		/// <summary>
		/// Static so other code can read the state without a reference.
		/// </summary>
		public static bool isUnderWater{ get; private set; }
		IEnumerator gatheringWater;
		public AQUAS_Reflection reflect;
		private void Start ()
		{
				instance =this;
		}
		Renderer _waterRend;
		/// <summary>
		/// Fetched once from the instance's Renderer and cached.
		/// </summary>
		private Renderer waterRend {
				get {
						if (_waterRend == null) {
								_waterRend = instance.GetComponent<Renderer> ();
						}
						return _waterRend;
				}
		}

		Transform _cam;
		Transform _camera {
				get {
						// Stays null until FPCamera exists; CheckUnderwater then keeps the
						// previous state.
						if (_cam == null && SettingsController.Instance.FPCamera != null) {
								_cam = SettingsController.Instance.FPCamera.transform;
						}
						return _cam;
				}
		}

		void OnEnable ()
		{
				EventManager.Instance.setWaterMaterial += SetWaterMaterial;
				EventManager.Instance.setWaterReflection += SetWaterReflective;
				PlayerStats.playerUpdate += PlayerUpdate;
		}

		void OnDisable ()
		{
				EventManager.Instance.setWaterMaterial -= SetWaterMaterial;
				EventManager.Instance.setWaterReflection -= SetWaterReflective;
				PlayerStats.playerUpdate -= PlayerUpdate;
		}

		//==============================================================
		#region water material methods
		void SetWaterReflective (bool state)
		{
				reflect.enabled = state;
		}


		void SetWaterMaterial (Material material)
		{

				waterRend.material = material;
		}

		#endregion

		//================================================================
		#region Update methods


		Transform player;

		Transform _player {
				get {
						if (player == null) {
								player = PlayerStats.instance.transform;
						}
						return player;
				}
		}

		void PlayerUpdate ()
		{
				CheckUnderwater ();
		}

		bool oldUnderwater;

		void OnStateChange ()
		{
				if (isUnderWater) {
						// Turns the water object 180° about x while the camera is below it.
						transform.rotation = Quaternion.Euler (180, 0f, 0f);
						// Only one countdown runs, however often the state is re-entered.
						if (death == null) {
								death = Death ();
								StartCoroutine (death);
						}
				} else { 
						transform.rotation = Quaternion.Euler (0f, 0f, 0f);
						EventManager.Instance.DryLense ();
						if (death != null) {
								StopCoroutine (death);
								oxygenPanel.SetActive (false);
								death = null;
						}
				}
		
				underwater.SetActive (isUnderWater);
				SettingsController.Instance.SetFog (true, isUnderWater);
				UserControl.Instance.SetSwim (isUnderWater);
		}
	
		IEnumerator Death ()
		{
		
				oxygenPanel.SetActive (true);
				int secondsToDeath = 25;
		
				// Waits in 0.3 s ticks until i reaches 25, about 84 ticks or 25.2 seconds, while
				// the oxygen bar falls from full.
				for (float tick = .3f, i = 0; i < secondsToDeath; i += tick) {
						yield return new WaitForSeconds (tick);
						oxygenFill.fillAmount = (secondsToDeath - i) / secondsToDeath;
				}
				// Reached only if the player stays underwater until the countdown ends.
				SaveController.instance.GameOver (true);
		}

        

		void CheckUnderwater ()
		{
				if (_camera) {
						var pos = _camera.position;
						isUnderWater = pos.y < transform.position.y;
				}

				// Effects run only when the state flips, not on every update.
				if (oldUnderwater != isUnderWater) {

						oldUnderwater = isUnderWater;
						OnStateChange ();
				}
		}

		#endregion

}

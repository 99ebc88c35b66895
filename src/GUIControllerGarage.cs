/*
 * Drives the menu scene that sits between missions. On start it reads saved progress from
 * PlayerPrefs, rolls the day's missions onto map nodes, restores the equipped vehicle, weapon and
 * special slots, and then opens the map view. Buttons call the To* methods, which change
 * eMenuState, swap the map and garage cameras, and bring panels in through the EZ GUI panel
 * managers. Inspecting an item shows its 3D model through the Activate* and DeactivateAll* helpers
 * and fills the stat and price text; purchases then charge the credit or gem keys and refresh the
 * panels. Static fields carry the chosen loadout, mission type and rewards into the mission scene
 * that BeginMission loads.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Singleton for handling main menu GUI
/// 
/// This script basically handles all the highlighting, clicking and camera following logic
/// </summary>
public class GUIControllerGarage : MonoBehaviour {
	
	/// <summary>
	/// The currency type used for costs
	/// </summary>
	private CostType costType;
	
	/// <summary>
	/// The instance of this class
	/// </summary>
	public static GUIControllerGarage Instance;
	
	/// <summary>
	/// The selected vehicle
	/// </summary>
	public static EVehicle VehicleSelected;
	
	/// <summary>
	/// The equipped vehicle
	/// </summary>
	public static EVehicle VehicleEquipped;
	
	/// <summary>
	/// The selected weapon
	/// </summary>
	public static EWeapon WeaponSelected;
	
	/// <summary>
	/// The equipped weapon
	/// </summary>
	public static EWeapon WeaponEquipped;
	
	
	/// <summary>
	/// The equipped vehicle fuel
	/// </summary>
	public static int EquippedVehicleFuel;
	
	/// <summary>
	/// The equipped vehicle ammo
	/// </summary>
	public static int EquippedVehicleAmmo;
	
	/// <summary>
	/// The equipped vehicle armor
	/// </summary>
	public static int EquippedVehicleArmor;
	
	/// <summary>
	/// The equipped weapon fire rate
	/// </summary>
	public static float EquippedWeaponFireRate;
	
	/// <summary>
	/// The equipped weapon clip count
	/// </summary>
	public static int EquippedWeaponClipCount;
	
	/// <summary>
	/// The equipped weapon damage
	/// </summary>
	public static int EquippedWeaponDamage;
	
	
	/// <summary>
	/// The difficulty of the selected level
	/// </summary>
	public static EDifficulty ELevelDifficulty = EDifficulty.EASY;
	
	/// <summary>
	/// The type of mission selected
	/// </summary>
	public static MissionType GameType = MissionType.NONE;
	
	/// <summary>
	/// Whether the map camera's look point has been computed
	/// </summary>
	public static bool MapCameraPointReady = false;
	
	/// <summary>
	/// The map camera's look point
	/// </summary>
	public static Vector3 MapCameraLookAtPoint = Vector3.zero;
	
	/// <summary>
	/// The selected special
	/// </summary>
	private ESpecial SpecialSelected;

	/// <summary>
	/// The gem reward for the mission being played
	/// </summary>
	public static int GemRewardForMission;

	/// <summary>
	/// The credit reward for the mission being played
	/// </summary>
	public static int RewardForMission;

	// New FPS and Vehicle Specials
	public static int equippedAmmoCount = 0;
	/// <summary>
	/// Each count is how many loadout slots hold that special. InitializeSpecials rebuilds them
	/// from the saved slot codes and EquipSpecial raises and lowers them, so PopulateSpecials can
	/// show owned minus equipped. Ammo has a single count shared by FPS and vehicle slots.
	/// </summary>
	public static int equippedBombCount = 0;
	public static int equippedGasCount = 0;
	public static int equippedMissileCount = 0;
	public static int equippedHeatSeekerCount = 0;
	public static int equippedMedkitCount = 0;
	public static int equippedO2Count = 0;
	/// <summary>
	/// Each component holds a slot code stored as a float: 0 is empty, 1 ammo, 2 bomb, 3 medkit, 4
	/// O2, as decoded in ToEquipment and counted in InitializeSpecials. The codes are saved under
	/// Preferences:SpecialItemF:1 and Preferences:SpecialItemF:2.
	/// </summary>
	public static Vector2 FPSSpecials; // .x is the left slot, .y is the right slot.
	/// <summary>
	/// Vehicle slot codes are 0 empty, 1 ammo, 2 gas, 3 missile, 4 heat seeker, saved under
	/// Preferences:SpecialItemV:1 and Preferences:SpecialItemV:2. The same number means a different
	/// special here than in FPSSpecials.
	/// </summary>
	public static Vector2 VehicleSpecials; // .x is the left slot, .y is the right slot.

	/// <summary>
	/// Current graphics quality setting
	/// </summary>
	public static string Quality;
	
	
	#region Score Board
	/// <summary>
	/// The text mesh of the player level display
	/// </summary>
	[Header("TopBar")]
	public SpriteText textPlayerLevel;

	/// <summary>
	/// This needs to be set with the value of the player prefs "MissionSuccess"
	/// which determines the next day of the campaigns
	/// </summary>
	public SpriteText daysSurvived;
	
	/// <summary>
	/// The text mesh of the wallet display
	/// </summary>
	public SpriteText textWallet;
	
	/// <summary>
	/// The current currency
	/// </summary>
	private int currency;
	
	/// <summary>
	/// The text mesh of the gem display
	/// </summary>
	public SpriteText textGems;
	
	/// <summary>
	/// The current gems collected
	/// </summary>
	private int gemsCollect;
	#endregion
	
	
	
	#region 2D GUI Controls
	#region Panels
	/// <summary>
	/// The UI panel manager for the second tier GUI elements
	/// </summary>
	[Header("PanelManagers")]
	public UIPanelManager panelManager;
	
	/// <summary>
	/// The UI panel for the vehicle Stats
	/// </summary>
	public UIPanelManager vehicleStatsPanelManager;
	
	/// <summary>
	/// The UI panel for the mission details
	/// </summary>
	public UIPanelManager missionPanelManager;
	
	/// <summary>
	/// The Framework 
	/// </summary>
	public GameObject Framework;
	#endregion
	
	#region Cameras
	/// <summary>
	/// Camera for the title screen and garage
	/// </summary>
	[Header("Cameras")]
	public Camera cameraGarage;
	
	/// <summary>
	/// The camera for the map
	/// </summary>
	public Camera cameraMap;
	
	/// <summary>
	/// The camera rendering GUI elements using the 3D system
	/// </summary>
	public Camera cameraGUI3D;
	
	/// <summary>
	/// The camera rendering GUI elements using the 2D system
	/// </summary>
	public Camera cameraGUI2D;
	
	/// <summary>
	/// The scanline effect.
	/// </summary>
	public GameObject ScanlineEffect;
	
	#endregion
	
	#region Audio
	/// <summary>
	/// The soundtrack audio source
	/// </summary>
	[Header("Sounds")]
	public AudioSource audioSoundtrack;
	
	/// <summary>
	/// The sound of selecting a new level
	/// </summary>
	public AudioSource audioSelectMissionSFX;
	
	/// <summary>
	/// The audio source that plays on a successful purchase or upgrade
	/// </summary>
	public AudioSource audioUpgradeSuccessSFX;
	
	/// <summary>
	/// The audio source that plays on a failed purchase or upgrade
	/// </summary>
	public AudioSource audioUpgradeFailSFX;
	
	/// <summary>
	/// The audio source that plays when the player has unlocked a vehicle
	/// </summary>
	public AudioSource audioUnlockVehicle;
	#endregion
	
	#region LoadOut
	/// <summary>
	/// For "Loadout" section of Garage GUI.
	/// Also has array indexs go through it.
	/// </summary>
	[Header("LoadOut")]
	public ItemPictures[] LoadOutItems;

	/// <summary>
	/// Highlight for the vehicle button
	/// </summary>
	public GameObject VehicleHighlight;
	
	/// <summary>
	/// Highlight for the vehicle special button 1
	/// </summary>
	public GameObject VehicleSpecialHighlight1;

	/// <summary>
	/// Highlight for the vehicle special button 2
	/// </summary>
	public GameObject VehicleSpecialHighlight2;

	/// <summary>
	/// Highlight for the weapon button
	/// </summary>
	public GameObject WeaponHighlight;
	
	/// <summary>
	/// Highlight for the weapon special button 1
	/// </summary>
	public GameObject WeaponSpecialHighlight1;

	/// <summary>
	/// Highlight for the weapon special button 2
	/// </summary>
	public GameObject WeaponSpecialHighlight2;

	/// <summary>
	/// The name of the selected special
	/// </summary>
	public string specialselected;
	
	/// <summary>
	/// The text objects indicating where you can select a special item.
	/// </summary>
	public GameObject[] equipText;
	#endregion
	#endregion


	#region Specials

	/// <summary>
	/// Specific special messages
	/// </summary>
	[Header("Prefabs")]
	public SpriteTextOnScreenMsg onScreenMsgPrefab;
	#endregion


	#region Garage
	/// <summary>
	/// The 3D object to hold all the garage vehicles
	/// </summary>
	[Header("Garage")]
	public GameObject garageSection;
	#endregion
	
	#region Specials
	/// <summary>
	/// The index 0 in the garage
	/// </summary>
	[Header("Specials")]
	public GameObject garageVAmmo;
	/// <summary>
	/// Garage models for the specials. DeactivateAllSpecials hides every one, and PopulateSpecials
	/// or ActivateSpecial shows the one being inspected; garageVAmmo is the ammo model for the
	/// vehicle panel and garageAmmo the one for the on-foot panel.
	/// </summary>
	public GameObject garageAmmo;
	public GameObject garageBomb;
	public GameObject garageGas;
	public GameObject garageMedkit;
	public GameObject garageMissile;
	public GameObject garageHeatSeeker;
	public GameObject garageO2;
	/// <summary>
	/// Price of the special on screen, overwritten by PopulateSpecials each time a special is shown
	/// and then read by BuySpecial. The value is in gems for the bomb and both missiles and in
	/// credits for the rest, so any value set in the Inspector is replaced before use.
	/// </summary>
	public int specialPrice;
	#endregion

	#region Weapons
	/// <summary>
	/// The index 1 in the garage
	/// </summary>
	[Header("Weapons")]
	public GameObject garageAssault1;
	
	/// <summary>
	/// The index 2 in the garage
	/// </summary>
	public GameObject garageAssault2;
	
	/// <summary>
	/// The index 3 in the garage
	/// </summary>
	public GameObject garageSMG;
	
	/// <summary>
	/// The index 4 in the garage
	/// </summary>
	public GameObject garagePistol;
	
	/// <summary>
	/// Labels for the vehicle's two special slots. ToInspectVehicle sets them to Missiles, Seekers
	/// or empty text for each vehicle.
	/// </summary>
	public SpriteText special1;
	
	public SpriteText special2;
	
	/// <summary>
	/// The bar showing the power of the weapon
	/// </summary>
	public UISlider barWeapon;
	
	/// <summary>
	/// The bar showing the speed of the vehicle
	/// </summary>
	public UISlider barSpeed;
	
	/// <summary>
	/// The bar showing the the vehicle armor
	/// </summary>
	public UISlider barArmor;
	
	/// <summary>
	/// The bar showing the special of the vehicle
	/// </summary>
	public UISlider barEngine;
	#endregion
	
	#region Vehicles
	/// <summary>
	/// The index 5 in the garage
	/// </summary>
	[Header("Vehicles")]
	public GameObject garageGAV;
	/// <summary>
	/// Each vehicle variant has its own garage model. ActivateVehicle shows exactly one and
	/// DeactivateAllVehicles hides them all, so a new model field must be added to both methods and
	/// to GetVehicleID.
	/// </summary>
	public GameObject garageGAV_BossBreaker;
	public GameObject garageGAV_FrontalAssault;
	public GameObject garageGAV_Gator;
	public GameObject garageGAV_PulsarCarrier;
	public GameObject garageGAV_Raider;
	public GameObject garageGAV_RoadWarrior;
	public GameObject garageGAV_Spacer;
	public GameObject garageGAV_SpaceStinger;
	public GameObject garageGAV_Tortoise;
	
	/// <summary>
	/// The index 6 in the garage
	/// </summary>
	public GameObject garageHovercraft;
	/// <summary>
	/// Hovercraft variants, handled the same way as the GAV models above.
	/// </summary>
	public GameObject garageHovercraft_Buzzard;
	public GameObject garageHovercraft_FloatingFortress;
	public GameObject garageHovercraft_LightSpeeder;
	public GameObject garageHovercraft_Mercury;
	public GameObject garageHovercraft_Needle;
	public GameObject garageHovercraft_OffRoad;
	public GameObject garageHovercraft_Seeker;
	public GameObject garageHovercraft_Spiker;
	public GameObject garageHovercraft_Warrior;
	#endregion
	
	
	
	#region Garage GUI Menus
	/// <summary>
	/// The current menu state
	/// </summary>
	[HideInInspector]
	public EMenuState eMenuState;
	
	#region VehicleMenu
	/// <summary>
	/// The name of the vehicle
	/// </summary>
	[Header("Vehicle Stats")]
	public SpriteText textVehicleName;
	
	/// <summary>
	/// The text mesh of the weapon level
	/// </summary>
	public SpriteText textVehicleWeaponUpgrade;
	
	/// <summary>
	/// The text mesh of the vehicle armor level
	/// </summary>
	public SpriteText textVehicleArmorUpgrade;
	
	/// <summary>
	/// The text mesh of the vehicle fuel level
	/// </summary>
	public SpriteText textVehicleFuelUpgrade;
	
	/// <summary>
	/// The weapons upgrade button in the vehicle panel
	/// </summary>
	public UIButton buttonUpgradeWeapons;
	
	/// <summary>
	/// The armor upgrade button in the vehicle panel
	/// </summary>
	public UIButton buttonUpgradeArmor;
	
	/// <summary>
	/// The fuel upgrade button in the vehicle panel
	/// </summary>
	public UIButton buttonUpgradeFuel;
	
	/// <summary>
	/// The UI button to unlock a currently locked vehicle
	/// </summary>
	public UIButton buttonUnlockVehicle;
	
	/// <summary>
	/// The game object that hols the equipping button
	/// </summary>
	public GameObject equipVehicleButton;

	/// <summary>
	/// the GameObject containing the text and description once a vehicle is unlocked
	/// </summary>
	public GameObject vehicleUnlockedMiddle;
	
	/// <summary>
	/// The middle section of the vehicle panel when it's locked
	/// </summary>
	public GameObject vehicleLockedMiddle;
	
	/// <summary>
	/// The text mesh description to display when there the vehicle is locked
	/// </summary>
	public SpriteText textVehicleUnlockDescription;
	
	/// <summary>
	/// The test mesh showing the cost of unlocking the vehicle
	/// </summary>
	public SpriteText textVehicleUnlockCost;
	#endregion
	
	#region WeaponMenu
	/// <summary>
	/// The name of the weapon
	/// </summary>
	[Header("Weapon Stats")]
	public SpriteText textWeaponName;
	
	/// <summary>
	/// The ammo level of the weapon
	/// </summary>
	public SpriteText textWeaponAmmoUpgrade;
	
	/// <summary>
	/// The fire rate level of the weapon
	/// </summary>
	public SpriteText textWeaponFireRateUpgrade;
	
	/// <summary>
	/// The damage level of the weapon
	/// </summary>
	public SpriteText textWeaponDamageUpgrade;
	
	/// <summary>
	/// The ammo level upgrade button in the weapon panel
	/// </summary>
	public UIButton buttonUpgradeAmmo;

	/// <summary>
	/// The fire rate upgrade button in the weapon panel
	/// </summary>
	public UIButton buttonUpgradeFireRate;
	
	/// <summary>
	/// The damage upgrade button in the weapon panel
	/// </summary>
	public UIButton buttonUpgradeDamage;
	
	/// <summary>
	/// The unlock button when the the weapon is locked in the weapon panel
	/// </summary>
	public UIButton weaponUnlockButton;	
	
	/// <summary>
	/// The game object that hols the equipping button
	/// </summary>
	public GameObject equipWeaponButton;
	
	/// <summary>
	/// The game object holding the text info about the weapon
	/// </summary>
	public GameObject WeaponUnlockedMiddle;
	
	/// <summary>
	/// The middle section of the weapon panel when it's locked
	/// </summary>
	public GameObject WeaponLockedMiddle;
	
	/// <summary>
	/// The text mesh description to display when there the weapon is locked
	/// </summary>
	public SpriteText textWeaponUnlockDescription;
	
	/// <summary>
	/// The test mesh showing the cost of unlocking the weapon
	/// </summary>
	public SpriteText textWeaponUnlockCost;
	#endregion
	#region Specials
	/// <summary>
	/// The specials stats
	/// </summary>
	[Header("Specials Stats")]
	public SpriteText textFPSSpecialName;
	/// <summary>
	/// Controls of the on-foot special panel; PopulateSpecials writes their price, name, owned
	/// count, description and equip state.
	/// </summary>
	public UIButton buyFPSSpecialButton;
	public SpriteText specialFPSDescription;
	public UIButton equipFPSSpecialButton;
	public SpriteText specialFPSCost;

	/// <summary>
	/// Same controls for the vehicle special panel. PopulateSpecials fills both name labels but
	/// only the panel matching eMenuState gets its price and equip button set.
	/// </summary>
	public SpriteText textVSpecialName;
	public UIButton buyVSpecialButton;
	public SpriteText specialVDescription;
	public UIButton equipVSpecialButton;
	public SpriteText specialVCost;
	#endregion
	
	#region OptionsMenu
	/// <summary>
	/// The volume of the music track
	/// </summary>
	[Header("Options")]
	public UISlider sliderMusicVolume;
	
	/// <summary>
	/// The volume of the sound effects
	/// </summary>
	public UISlider sliderSFXVolume;
	#endregion
	#endregion
	
	
	
	#region Map Panels
	/// <summary>
	/// The 3D object holding all the world map meshes
	/// </summary>
	[Header("Map")]
	public GameObject mapSection;
	/// <summary>
	/// Shown only while Quality is the exact string HIGH, checked each time ToMap or ToGarageGirl
	/// opens the map.
	/// </summary>
	public GameObject mapParticleSystems;
	#endregion
	
	#region Mission Details
	/// <summary>
	/// The text mesh handling the level's name
	/// </summary>
	[Header("Mission Details")]
	public SpriteText textLevelName;
	
	/// <summary>
	/// The game object for the text display regarding regular reward
	/// </summary>
	public GameObject RegularRewards;
	
	/// <summary>
	/// The game object for the text display regarding survival rewards
	/// </summary>
	public GameObject SurvivalRewards;
	
	/// <summary>
	/// The text mesh of the mission difficulty
	/// </summary>
	public SpriteText textLevelDifficulty;
	
	/// <summary>
	/// The text mesh of the raid's reward
	/// </summary>
	public SpriteText textLevelCreditReward;

	/// <summary>
	/// The text mesh of the raid's reward
	/// </summary>
	public SpriteText textLevelGemReward;

	/// <summary>
	/// The text mesh of the survival type mission's reward
	/// </summary>
	public SpriteText textSurvivalCreditReward;

	/// <summary>
	/// The text mesh of the survival type missions reward.
	/// </summary>
	public SpriteText textSurvivalGemReward;

	/// <summary>
	/// The description image
	/// </summary>
	public Material missionDetailsMaterial;
	#endregion
	
	#region MissionNodes
	/// <summary>
	/// The surface levels
	/// </summary>
	[Header("Levels")]
	public GameLevelNode[] surfaceLevels;
	
	/// <summary>
	/// The hive levels
	/// </summary>
	public GameLevelNode[] hiveLevels;
	#endregion
	
	/// <summary>
	/// The level the camera is currently highlighting
	/// </summary>
	private GameLevelNode m_currentSelectedLevel;

	/// <summary>
	/// The game level node that isn't active
	/// </summary>
	private bool NonActiveSurface;
	
	#region Recently Active Missions
	/// <summary>
	/// The recently active index #1 
	/// </summary>
	private int recentlyActive1;
	
	/// <summary>
	/// The recently active index #2
	/// </summary>
	private int recentlyActive2;
	
	/// <summary>
	/// The recently active index #3
	/// </summary>
	private int recentlyActive3;
	
	/// <summary>
	/// The recently active index #4
	/// </summary>
	private int recentlyActive4;
	#endregion

	#region Unlockables
	
	/// <summary>
	/// The exit UI Button.
	/// </summary>
	[Header("UnlockableButtons")]
	public UIButton ExitButton;

	/// <summary>
	/// The GAV UI Button.
	/// </summary>
	public UIButton GAVButton;

	/// <summary>
	/// The number of succesful missions
	/// </summary>
	private int succesfullMissions;
	#endregion

	#region Colors
	/// <summary>
	/// All colors
	/// </summary>
	[Header("Colors")]
	public Color colorButtonActive = Color.green;
	/// <summary>
	/// Text colours used for prices and buttons: active when the balance covers the price, inactive
	/// when it does not, unavailable when a stat is maxed or an unlock requirement is unmet.
	/// </summary>
	public Color colorButtonInactive = Color.gray;
	public Color colorTextActive = Color.white;
	public Color colorTextInactive = Color.red;
	public Color colorTextUnavailable = Color.gray;
	#endregion

	#region Equipping specials
	/// <summary>
	/// Slot that the next EquipSpecial writes into, Left meaning the .x component and any other
	/// value the .y component. ToEquipment sets it from the button that opened the panel.
	/// </summary>
	private string FPS_SpecialSlot = "Left";
	private string Vehicle_SpecialSlot = "Left";
	#endregion

	#region FreeVehicles
	/// <summary>
	/// The text that displays the name of the free vehicle that you get.
	/// </summary>
	[Header("FreeVehicles")]
	public SpriteText textFreeVehicleName;
	
	/// <summary>
	/// The three SpriteTexts that have different descriptions based on what vehicle
	/// is unlocked.
	/// </summary>
	public SpriteText textFreeVehicleDescription;
	/// <summary>
	/// Models for the free vehicle awards; CheckFreeVehicleUnlock shows only the one matching the
	/// vehicle just awarded.
	/// </summary>
	public GameObject freeSpiker;
	public GameObject freeWarrior;
	public GameObject freeSpacer;
	#endregion

	#region Debug
	/// <summary>
	/// Use a debug day
	/// </summary>
	public bool useDebugDay;
	
	/// <summary>
	/// Debug day
	/// </summary>
	public int debugDay = 1;
	
	/// <summary>
	/// Use debug credits
	/// </summary>
	public bool useDebugCredits;
	
	/// <summary>
	/// Debug credits
	/// </summary>
	public int debugCredits = 100000;
	#endregion

	/// <summary>
	/// The equip special number
	/// </summary>
	private int equipSpecialNumber = 0;

	/// <summary>
	/// The unlock day.
	/// </summary>
	private int unlockDay = 0;

	/// <summary>
	/// The unlock level.
	/// </summary>
	private int unlockLevel = 0;
	

	/// <summary>
	/// Wake up! Awake!
	/// </summary>
	private void Awake () 
	{
		// Set in Awake so the instance is in place before any Start method runs, which is when
		// other scripts can read it.
		Instance = this;
		// Cleared so the map look point is not used until SetActiveMissions computes it for this
		// visit.
		MapCameraPointReady = false;
		RenderSettings.fog = false;
	}
	
	
	/// <summary>
	/// Called on the first frame
	/// </summary>
	void Start ()
	{
		// Setup is deferred by a tenth of a second; BeginGame then runs every initialization step
		// in a fixed order.
		Invoke("BeginGame", 0.1f);
	}
	
	
	
	/// <summary>
	/// Called by Start to initialize constants
	/// </summary>
	private void BeginGame () 
	{
		// Order matters: InitializeGame creates the player level, InitializeGarage restores the
		// loadout and creates the starting wallet, and SetActiveMissions reads MissionSuccess to
		// pick missions. A missing MissionSuccess key reads 0 here, before it is created below.
		InitializeGame();
		InitializeGarage();
		SetActiveMissions();

		// Read before the key is created further down, so on a fresh save this is 0.
		succesfullMissions = PlayerPrefs.GetInt("MissionSuccess");

		//Rewrote this to take into account all the Loadout items.
		for (int i = 0; i < LoadOutItems.Length; i++)
		{
			// Each loadout slot sets up its own display before the top bar text is filled.
			LoadOutItems[i].InitializeLoadOut();
		}
		
		textPlayerLevel.Text = "Player Level: " + PlayerPrefs.GetInt("Player:Level").ToString();
		textGems.Text = PlayerPrefs.GetInt("UserStats:Gems").ToString();
		textWallet.Text = PlayerPrefs.GetInt("UserStats:Wallet").ToString();

		// Day counting starts at 1. The key is only written when missing, and the missions for
		// this visit were already chosen with the default 0.
		if(!PlayerPrefs.HasKey("MissionSuccess"))
		{
			PlayerPrefs.SetInt("MissionSuccess",1);
		}
		daysSurvived.Text = PlayerPrefs.GetInt("MissionSuccess").ToString();
		
		Framework.SetActive(true);
		AudioListener.volume = 1;

		// After another short delay the map view opens with the day progress panel.
		Invoke("ToGarageGirl", 0.4f);
	}
	

	/// <summary>
	/// Runs every frame
	/// </summary>
	private void Update ()
	{
	}
	
	public int RandomCredit(int survivedDays)
	{
		// From day plus 2, clamped to 1 to 17, times 10 up to 1010, the range the survival panel
		// shows.
		return UnityEngine.Random.Range(UnityEngine.Mathf.Clamp(survivedDays + 2, 1, 17) * 10, 1000 + 10 + 1);
	}
	
	public int RandomGems ()
	{
		return UnityEngine.Random.Range(1, 4);
	}
	
	/// <summary>
	/// Random sets active missions
	/// </summary>
	private void SetActiveMissions ()
	{
		// Every day activates one hive and one surface survival mission. Days divisible by 5,
		// except 0, add a boss on a second surface node; other days add a hive raid and a surface
		// defend, each on a node other than its survival node, except that even days pick only one
		// of the two by coin flip. Each activated node's position is added to
		// MapCameraLookAtPoint, and the sum is divided by numCyclable at the end.
		int dayCount = PlayerPrefs.GetInt("MissionSuccess");

		// The field is static and keeps the previous visit's total, so it is zeroed before
		// summing.
		MapCameraLookAtPoint = Vector3.zero;

		
		// Counts the missions activated; it becomes the divisor for the look point.
		int numCyclable = 0;
		
		// Random.Range with int bounds excludes the upper bound, so the index always falls inside
		// hiveLevels.
		int random1 = UnityEngine.Random.Range (0, this.hiveLevels.Length);
		this.hiveLevels[random1].SurvivalCallout.SetActive(true);
		// The credit reward comes from RandomCredit with the day count and the gem reward from
		// RandomGems; the node stores them for BringInMissionDetails and BeginMission.
		this.hiveLevels[random1].ActivateMission(MissionType.SURVIVE_HIVE, RandomCredit(dayCount), RandomGems());
		MapCameraLookAtPoint += this.hiveLevels[random1].transform.position;
		numCyclable++;
		
		// The surface survival node is remembered in random2 so the boss or defend node can avoid
		// it.
		int random2 = UnityEngine.Random.Range (0, this.surfaceLevels.Length);
		this.surfaceLevels[random2].SurvivalCallout.SetActive(true);
		this.surfaceLevels[random2].ActivateMission(MissionType.SURVIVE_SURFACE, RandomCredit(dayCount), RandomGems());
		MapCameraLookAtPoint += this.surfaceLevels[random2].transform.position;
		numCyclable++;
		
		
		// spawn boss level or regular, defend levels
		if ((dayCount % 5) == 0 && dayCount != 0)
		{
			// boss time, spawn 2 surface levels
			int random4 = UnityEngine.Random.Range (0, this.surfaceLevels.Length);
			// Re-rolls until the boss uses a different surface node than the survival mission,
			// which needs at least two surface nodes or the loop never ends.
			while (random4 == random2)
			{
				random4 = UnityEngine.Random.Range (0, this.surfaceLevels.Length);
			}
			
			this.surfaceLevels[random4].BossCallout.SetActive(true);
			// Boss rewards scale the base values: credits by 2 or 3 and gems by 3, 4 or 5, since
			// the int Range excludes its upper bound.
			this.surfaceLevels[random4].ActivateMission(MissionType.BOSS, 
				RandomCredit(dayCount) * UnityEngine.Random.Range(2,4), 
				RandomGems() * UnityEngine.Random.Range(3,6));
			
			MapCameraLookAtPoint += this.surfaceLevels[random4].transform.position;
			numCyclable++;
		}
		else
		{
			// The raid node is re-rolled until it differs from the hive survival node, which needs
			// at least two hive nodes.
			int random3 = UnityEngine.Random.Range (0, this.hiveLevels.Length);
			while (random3 == random1)
			{
				random3 = UnityEngine.Random.Range (0, this.hiveLevels.Length);
			}
			
			// Only even days that are not multiples of 5 get the coin flip. For example day 4
			// shows either a raid or a defend, while day 3 shows both.
			if ((dayCount % 5) != 0 && (dayCount % 2) == 0)
			{
				// Cleared each time so the surface block below does not act on an earlier day's
				// choice.
				this.NonActiveSurface = false;
				// Range(0, 10) returns 0 to 9, so 0 to 4 chooses defend and 5 to 9 chooses raid.
				int highOrLowChance = UnityEngine.Random.Range (0, 10); // a 50/50 chance of raiding or defending
				if (highOrLowChance < 5)
				{
					// defend the hive
					this.NonActiveSurface = true;
				}
				else
				{
					// activate raid level
					this.hiveLevels[random3].RegularCallout.SetActive(true);
					this.hiveLevels[random3].ActivateMission(MissionType.REGULAR_HIVE, RandomCredit(dayCount), RandomGems());
					MapCameraLookAtPoint += this.hiveLevels[random3].transform.position;
					numCyclable++;
				}
			}
			else 
			{
				// activate raid level
				this.hiveLevels[random3].RegularCallout.SetActive(true);
				this.hiveLevels[random3].ActivateMission(MissionType.REGULAR_HIVE, RandomCredit(dayCount), RandomGems());
				MapCameraLookAtPoint += this.hiveLevels[random3].transform.position;
				numCyclable++;
			}
			
			// The defend node is re-rolled until it differs from the surface survival node.
			int random5 = UnityEngine.Random.Range (0, this.surfaceLevels.Length);
			while (random5 == random2)
			{
				random5 = UnityEngine.Random.Range (0, this.surfaceLevels.Length);
			}
			
			// Same day test as above; on such days a defend appears here only when the coin flip
			// set NonActiveSurface and skipped the raid.
			if ((dayCount % 5) != 0 && (dayCount % 2) == 0)
			{
				if (this.NonActiveSurface)
				{
					// activate defend level
					this.surfaceLevels[random5].RegularCallout.SetActive(true);
					this.surfaceLevels[random5].ActivateMission(MissionType.REGULAR_SURFACE, RandomCredit(dayCount), RandomGems());
					MapCameraLookAtPoint += this.surfaceLevels[random5].transform.position;
					numCyclable++;
				}
			}
			else
			{
				// activate defend level
				this.surfaceLevels[random5].RegularCallout.SetActive(true);
				this.surfaceLevels[random5].ActivateMission(MissionType.REGULAR_SURFACE, RandomCredit(dayCount), RandomGems());
				MapCameraLookAtPoint += this.surfaceLevels[random5].transform.position;
				numCyclable++;
			}
		}
		
		
		// Divides the summed positions. For example on day 3 four nodes at x = 0, 2, 4 and 6 sum
		// to 12 and give a look point at x = 3.
		MapCameraLookAtPoint /= numCyclable;
		// Signals that MapCameraLookAtPoint can be read; BeginMission clears it again before
		// leaving the scene.
		MapCameraPointReady = true;
	}
	
	
	/// <summary>
	/// Starts mission, called by confirm level menu
	/// </summary>
	private void ToMission () 
	{
		// The mission type goes into the static field before the scene changes, so it outlives
		// this object.
		GameType = this.m_currentSelectedLevel.type;
		
		this.BeginMission();
	}
	
	
	/// <summary>
	/// Hides regular game menu and activates avatar select menu
	/// </summary>
	private void ToGarageGirl () 
	{
		// Opens the map at start-up with the day progress panel; it does the same camera swap as
		// ToMap but leaves the menu in CONFIRMLEVEL.
		RenderSettings.fog = false;

		// Map particle effects run only when the Quality string is exactly HIGH.
		if(Quality == "HIGH")
		{
			mapParticleSystems.SetActive(true);
		}
		else 
		{
			mapParticleSystems.SetActive(false);
		}
		
		
		// The garage camera and all garage models are turned off before the map camera comes on,
		// so only one view renders.
		cameraGarage.gameObject.SetActive(false);
		garageSection.SetActive(false);
		DeactivateAllWeapons();
		DeactivateAllHighlights();
		DeactivateAllSpecials();

		cameraMap.gameObject.SetActive(true);
		mapSection.SetActive(true);
		
		// Any vehicle or loadout stats panel is sent out before the day panel comes in.
		vehicleStatsPanelManager.Dismiss();
		
		ChangeState(EMenuState.CONFIRMLEVEL); 
		panelManager.BringIn("DayProgress Panel");
	}
	
	/// <summary>
	/// Takes out the Day so that it can move on to either map or the garage.
	/// </summary>
	private void ToMap () 
	{
		// Same camera and model swap as ToGarageGirl, but it ends in MAIN with the main menu
		// panel.
		RenderSettings.fog = false;
		if(Quality == "HIGH")
		{
			mapParticleSystems.SetActive(true);
		}
		else 
		{
			mapParticleSystems.SetActive(false);
		}
		
		cameraGarage.gameObject.SetActive(false);
		garageSection.SetActive(false);
		DeactivateAllWeapons();
		DeactivateAllHighlights();
		DeactivateAllSpecials();
		
		cameraMap.gameObject.SetActive(true);
		mapSection.SetActive(true);
		
		vehicleStatsPanelManager.Dismiss();
		
		// Entering MAIN also resets the garage input's touch delta inside ChangeState.
		ChangeState(EMenuState.MAIN); 
		panelManager.BringIn("MainMenu Panel");
	}
	
	
	/// <summary>
	/// Brings in the vehicle selection menu from the map menu
	/// </summary>
	private void ToGarage () 
	{
		// Opens the garage on the FPS loadout panel with no slot highlighted.
		ChangeState(EMenuState.GARAGE);
		panelManager.BringIn("Garage Panel"); 
		DeactivateAllHighlights();
		vehicleStatsPanelManager.BringIn("FPSLoadOut Panel");
		
		// Use Fog in city
		if (QualitySettings.GetQualityLevel() == 3)
		{
			// Fog is only turned on at quality level index 3; ToMap and ToGarageGirl switch it off
			// again.
			RenderSettings.fog = true;
		}

		// Shows the equipped vehicle's model; through ActivateVehicle this also makes it
		// VehicleSelected and writes Preferences:Vehicle.
		ActivateVehicle(VehicleEquipped);

		cameraGarage.gameObject.SetActive(true);
		garageSection.SetActive(true);
		cameraMap.gameObject.SetActive(false);
		mapSection.SetActive(false);
		
	}

	/// <summary>
	/// Equips the vehicle.
	/// </summary>
	public void EquipVehicle()
	{
		// Saves the selected vehicle as equipped and caches its fuel, ammo and armor values for
		// the mission, taken from the vehicle's tables at the saved upgrade levels.
		string vehicleSelected = GetVehicleID(VehicleSelected);

		//Stupid cast because you did it wrong.
		Fighter myVehicle = BaseGlobals.GetVehicleInfo(vehicleSelected) as Fighter;
		
		PlayerPrefs.SetInt ("Preferences:EquippedVehicle", (int)VehicleSelected);
		VehicleEquipped = VehicleSelected;
		// LoadOutItems is indexed by slot: 0 vehicle, 1 weapon, 2 and 3 the FPS specials, 4 and 5
		// the vehicle specials, as used throughout this class.
		LoadOutItems[0].CheckEquippedItem();
		
		// Each saved level indexes the matching table, so a Fuel level of 2 reads fuelLevel[2]; a
		// missing key reads 0, the base value.
		EquippedVehicleFuel = myVehicle.fuelLevel[PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Fuel")];
		EquippedVehicleAmmo = myVehicle.weaponLevel[PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Weapons")];
		EquippedVehicleArmor = myVehicle.armorLevel[PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Armor")];
		print ("Fuel = " + EquippedVehicleFuel);
		print ("ammo = " + EquippedVehicleAmmo);
		print ("armor = " + EquippedVehicleArmor);
	}
	
	
	/// <summary>
	/// Equips the weapon.
	/// </summary>
	public void EquipWeapon()
	{
		// Saves the selected weapon as equipped and caches its fire rate, clip count and damage
		// from MissionGlobals' tables at the saved levels.
		string WeaponID = GetWeaponID(WeaponSelected);
		
		PlayerStats Player = MissionGlobals.GetPlayerInfo(WeaponID);
		
		PlayerPrefs.SetInt ("Preferences:EquippedWeapon", (int)WeaponSelected);
		WeaponEquipped = WeaponSelected;
		LoadOutItems[1].CheckEquippedItem();

		// shootingRate holds the time between shots; PopulateWeaponStats shows 1 divided by it as
		// shots per second.
		EquippedWeaponFireRate = Player.shootingRate[PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Rate")];
		EquippedWeaponClipCount = Player.numClips[PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Ammo")];
		EquippedWeaponDamage = Player.shootingDamage[PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Damage")];
		print ("FireRate = " + EquippedWeaponFireRate);
		print ("ClipCount = " + EquippedWeaponClipCount);
		print ("Damage = " + EquippedWeaponDamage);


	}

	/// <summary>
	/// Equips the special.
	/// </summary>
	public void EquipSpecial()
	{
		// The menu state picks which pair of slots changes: SPECIALWEAPON writes FPSSpecials, any
		// other state writes VehicleSpecials. equipSpecialNumber is the slot code PopulateSpecials
		// set for the special on screen.
		if(eMenuState == EMenuState.SPECIALWEAPON)
		{
			// Raises the count of the special being equipped, but only while fewer are equipped
			// than purchased, read from the Special:<name> purchased. key named by
			// specialselected.
			switch(equipSpecialNumber)
			{
				case 1:
					if(equippedAmmoCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedAmmoCount++;
					}
					break;
				case 2:
					if(equippedBombCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedBombCount++;
					}
					break;
				case 3:
					if(equippedMedkitCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedMedkitCount++;
					}
					break;
				case 4:
					if(equippedO2Count < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedO2Count++;
					}
					break;
			}

			// Equipping into a slot first releases what it held: an empty slot hides its equip
			// hint, a filled one lowers that special's count. For example with a bomb (2) in the
			// left slot, equipping a medkit raises the medkit count, lowers the bomb count and
			// stores 3.
			if(FPS_SpecialSlot == "Left")
			{
				if(FPSSpecials.x == 0)
				{
					equipText[0].SetActive(false);
				}
				if(FPSSpecials.x == 1)
				{
					equippedAmmoCount--;
				}
				else if(FPSSpecials.x == 2)
				{
					equippedBombCount--;
				}
				else if(FPSSpecials.x == 3)
				{
					equippedMedkitCount--;
				}
				else if(FPSSpecials.x == 4)
				{
					equippedO2Count--;
				}
				// Kept as a float in the Vector2 and saved as an int so InitializeSpecials can
				// restore it on the next start.
				FPSSpecials.x = equipSpecialNumber;
				PlayerPrefs.SetInt ("Preferences:SpecialItemF:1", equipSpecialNumber);
				// Refreshes the picture of FPS special slot 1.
				LoadOutItems[2].CheckEquippedItem(); 	//FPS Special Item 1
			}
			else 
			{
				// Right-hand FPS slot, same release and store steps as the left one, saved under
				// Preferences:SpecialItemF:2.
				if(FPSSpecials.y == 0)
				{
					equipText[1].SetActive(false);
				}
				if(FPSSpecials.y == 1)
				{
					equippedAmmoCount--;
				}
				else if(FPSSpecials.y == 2)
				{
					equippedBombCount--;
				}
				else if(FPSSpecials.y == 3)
				{
					equippedMedkitCount--;
				}
				else if(FPSSpecials.y == 4)
				{
					equippedO2Count--;
				}
				
				FPSSpecials.y = equipSpecialNumber;
				PlayerPrefs.SetInt ("Preferences:SpecialItemF:2", equipSpecialNumber);
				LoadOutItems[3].CheckEquippedItem(); 	//FPS Special Item 2
			}
			
			Debug.Log("FPSSpecials.x: " + FPSSpecials.x + " FPSSpecials.y: " + FPSSpecials.y);
			
		}
		else
		{
			// Vehicle slot codes differ from the FPS ones: 1 ammo, 2 gas, 3 missile, 4 heat
			// seeker.
			switch(equipSpecialNumber)
			{
				case 1:
					if(equippedAmmoCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedAmmoCount++;
					}
					break;
				case 2:
					if(equippedGasCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedGasCount++;
					}
					break;
				case 3:
					if(equippedMissileCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedMissileCount++;
					}
					break;
				case 4:
					if(equippedHeatSeekerCount < PlayerPrefs.GetInt("Special:" + specialselected + " purchased."))
					{
						equippedHeatSeekerCount++;
					}
					break;
			}
			// Releases the left vehicle slot's previous special before storing the new code, as in
			// the FPS branch.
			if(Vehicle_SpecialSlot == "Left")
			{
				if(VehicleSpecials.x == 0)
				{
					equipText[2].SetActive(false);
				}
				if(VehicleSpecials.x == 1)
				{
					equippedAmmoCount--;
				}
				else if(VehicleSpecials.x == 2)
				{
					equippedGasCount--;
				}
				else if(VehicleSpecials.x == 3)
				{
					equippedMissileCount--;
				}
				else if(VehicleSpecials.x == 4)
				{
					equippedHeatSeekerCount--;
				}
				VehicleSpecials.x = equipSpecialNumber;
				PlayerPrefs.SetInt ("Preferences:SpecialItemV:1", equipSpecialNumber);				
				LoadOutItems[4].CheckEquippedItem();	//Vehicle Special Item 1
			}
			else 
			{
				if(VehicleSpecials.y == 0)
				{
					equipText[3].SetActive(false);
				}
				if(VehicleSpecials.y == 1)
				{
					equippedAmmoCount--;
				}
				else if(VehicleSpecials.y == 2)
				{
					equippedGasCount--;
				}
				else if(VehicleSpecials.y == 3)
				{
					equippedMissileCount--;
				}
				else if(VehicleSpecials.y == 4)
				{
					equippedHeatSeekerCount--;
				}
				
				VehicleSpecials.y = equipSpecialNumber;
				PlayerPrefs.SetInt("Preferences:SpecialItemV:2", equipSpecialNumber);
				LoadOutItems[5].CheckEquippedItem();	//Vehicle Special Item 2
			}
			Debug.Log("VehicleSpecials.x: " + VehicleSpecials.x + " VehicleSpecials.y: " + VehicleSpecials.y);
		}
		
		// Refreshes the owned count and equip button for the special on screen now that counts
		// have changed.
		PopulateSpecials();
	}

	private void InitializeSpecials()
	{
		// Rebuilds the slot codes and equipped counts from saved preferences; a missing key reads
		// 0, an empty slot. The counts are static and outlive a reset or a reload of the scene,
		// so they are zeroed before counting.
		equippedAmmoCount = equippedBombCount = equippedGasCount = equippedMissileCount = 0;
		equippedHeatSeekerCount = equippedMedkitCount = equippedO2Count = 0;
		VehicleSpecials.x = PlayerPrefs.GetInt("Preferences:SpecialItemV:1");
		VehicleSpecials.y = PlayerPrefs.GetInt("Preferences:SpecialItemV:2");
		FPSSpecials.x = PlayerPrefs.GetInt ("Preferences:SpecialItemF:1");
		FPSSpecials.y = PlayerPrefs.GetInt ("Preferences:SpecialItemF:2");
		
		// A filled slot hides its equip hint; equipText 0 and 1 belong to the FPS slots, 2 and 3
		// to the vehicle slots.
		if(FPSSpecials.x != 0)
		{
			equipText[0].SetActive(false);
		}
		if(FPSSpecials.y != 0)
		{
			equipText[1].SetActive(false);
		}
		if(VehicleSpecials.x != 0)
		{
			equipText[2].SetActive(false);
		}
		if(VehicleSpecials.y != 0)
		{
			equipText[3].SetActive(false);
		}


		// Ammo (code 1) is counted in one total for both panels, so an FPS slot and a vehicle slot
		// both holding ammo give equippedAmmoCount 2.
		switch ((int)FPSSpecials.x)
		{
			case 1:
				equippedAmmoCount++;
				break;
			case 2:
				equippedBombCount++;
				break;
			case 3:
				equippedMedkitCount++;
				break;
			case 4:
				equippedO2Count++;
				break;
		}
		switch ((int)FPSSpecials.y)
		{
			case 1:
				equippedAmmoCount++;
		break;
			case 2:
				equippedBombCount++;
				break;
			case 3:
				equippedMedkitCount++;
				break;
			case 4:
				equippedO2Count++;
				break;
		}
		
		// Vehicle slot codes 2 to 4 count gas, missiles and heat seekers instead of the FPS
		// specials.
		switch ((int)VehicleSpecials.x)
		{
			case 1:
				equippedAmmoCount++;
				break;
			case 2:
				equippedGasCount++;
				break;
			case 3:
				equippedMissileCount++;
				break;
			case 4:
				equippedHeatSeekerCount++;
				break;
		}
		switch ((int)VehicleSpecials.y)
		{
			case 1:
				equippedAmmoCount++;
				break;
			case 2:
				equippedGasCount++;
				break;
			case 3:
				equippedMissileCount++;
				break;
			case 4:
				equippedHeatSeekerCount++;
				break;
		}
		// Loadout items from index 2 onward are the four special slots.
		for (int i = 2; i < LoadOutItems.Length; i++)
		{
			
			LoadOutItems[i].CheckEquippedItem();
		}
	}
	
	
	/// <summary>
	/// Traverses the vehicle menu, called by main menu
	/// </summary>
	/// <param name='Selection'>
	/// Selection type
	/// </param>
	public void ToEquipment (string Selection) 
	{
		// Entry point for the loadout buttons. Models and highlights are cleared first; a
		// Selection string matching no case leaves the state unchanged with nothing shown.
		DeactivateAllWeapons();
		DeactivateAllSpecials();
		DeactivateAllHighlights();
		// Defaults for the new panel, ammo code and credit pricing; PopulateSpecials and
		// ToInspectVehicle overwrite them for the item shown.
		equipSpecialNumber = 1;
		costType = CostType.CREDITS;
		switch (Selection)
		{
		case "Weapon":
			ChangeState(EMenuState.WEAPONS);
			WeaponHighlight.SetActive(true);

			// run the cast and highlight
			switch(WeaponEquipped)
			{
				// Opens on the equipped weapon; ToInspectWeapon shows its model and fills its
				// stats.
				case EWeapon.ASSAULT1:
					ToInspectWeapon("Assault1");
					break;
				case EWeapon.ASSAULT2:
					ToInspectWeapon("Assault2");
					break;
				case EWeapon.SMG:
					ToInspectWeapon("SMG");
					break;
				case EWeapon.PISTOL:
					ToInspectWeapon("Pistol");
					break;
			}
			vehicleStatsPanelManager.BringIn("WeaponSelection Panel");
			break;
		case "FPS Special1":
			// Remembered so the next EquipSpecial writes into the left FPS slot.
			FPS_SpecialSlot = "Left";
			ChangeState(EMenuState.SPECIALWEAPON);
			WeaponSpecialHighlight1.SetActive(true);

			// run the cast and highlight
			if(FPSSpecials.x == 1)
			{
				// Maps the slot's saved code back to a special so the panel opens on what the slot
				// holds; an empty slot (0) opens on ammo.
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			else if(FPSSpecials.x == 2)
			{
				SpecialSelected = ESpecial.BOMB;
				specialselected = "Bomb";	
			}
			else if(FPSSpecials.x == 3)
			{
				SpecialSelected = ESpecial.MEDKIT;
				specialselected = "Medkit";	
			}
			else if(FPSSpecials.x == 4)
			{
				SpecialSelected = ESpecial.O2;
				specialselected = "O2";	
			}
			else if(FPSSpecials.x == 0)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			
			// specialselected must be set before this call because PopulateSpecials uses it as the
			// name inside the purchase key.
			BringInSpecialStats();
			vehicleStatsPanelManager.BringIn("FPSSpecialSelection Panel");
			
			break;
		case "FPS Special2":
			// Remembered so the next EquipSpecial writes into the right FPS slot.
			FPS_SpecialSlot = "Right";
			ChangeState(EMenuState.SPECIALWEAPON);
			WeaponSpecialHighlight2.SetActive(true);

			// run the cast and highlight
			if(FPSSpecials.y == 1)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			else if(FPSSpecials.y == 2)
			{
				SpecialSelected = ESpecial.BOMB;
				specialselected = "Bomb";	
			}
			else if(FPSSpecials.y == 3)
			{
				SpecialSelected = ESpecial.MEDKIT;
				specialselected = "Medkit";	
			}
			else if(FPSSpecials.y == 4)
			{
				SpecialSelected = ESpecial.O2;
				specialselected = "O2";	
			}
			else if(FPSSpecials.y == 0)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			BringInSpecialStats();
			vehicleStatsPanelManager.BringIn("FPSSpecialSelection Panel");
			
			break;			
		case "Vehicle":
			// Opens on the equipped vehicle, filling its stat bars and showing its model.
			string vehicleSelected = GetVehicleID(VehicleEquipped);
			ChangeState(EMenuState.VEHICLES);
			VehicleHighlight.SetActive(true);
			ToInspectVehicle(vehicleSelected);
			ActivateVehicle(VehicleEquipped);
			vehicleStatsPanelManager.BringIn("VehicleSelection Panel");
			break;
		case "V Special1":
			// Remembered so the next EquipSpecial writes into the left vehicle slot.
			Vehicle_SpecialSlot = "Left";
			ChangeState(EMenuState.SPECIALVEHICLES);
			VehicleSpecialHighlight1.SetActive(true);
			
			// run the cast and highlight
			if(VehicleSpecials.x == 1)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			else if(VehicleSpecials.x == 2)
			{
				SpecialSelected = ESpecial.GAS;
				specialselected = "Gas";	
			}
			else if(VehicleSpecials.x == 3)
			{
				// Vehicle code 3 maps to MISSILE1 and 4 to MISSILE2, which PopulateSpecials shows
				// as the AIM 240 and R450 missiles.
				SpecialSelected = ESpecial.MISSILE1;
				specialselected = "Missile1";	
			}
			else if(VehicleSpecials.x == 4)
			{
				SpecialSelected = ESpecial.MISSILE2;
				specialselected = "Missile2";	
			}
			else if(VehicleSpecials.x == 0)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			
			BringInSpecialStats();
			vehicleStatsPanelManager.BringIn("VehicleSpecialSelection Panel");
			
			break;
		case "V Special2":
			// Remembered so the next EquipSpecial writes into the right vehicle slot.
			Vehicle_SpecialSlot = "Right";
			ChangeState(EMenuState.SPECIALVEHICLES);
			VehicleSpecialHighlight2.SetActive(true);
			
			// run the cast and highlight
			if(VehicleSpecials.y == 1)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			else if(VehicleSpecials.y == 2)
			{
				SpecialSelected = ESpecial.GAS;
				specialselected = "Gas";	
			}
			else if(VehicleSpecials.y == 3)
			{
				SpecialSelected = ESpecial.MISSILE1;
				specialselected = "Missile1";	
			}
			else if(VehicleSpecials.y == 4)
			{
				SpecialSelected = ESpecial.MISSILE2;
				specialselected = "Missile2";	
			}
			else if(VehicleSpecials.y == 0)
			{
				SpecialSelected = ESpecial.AMMO;
				specialselected = "Ammo";	
			}
			
			BringInSpecialStats();
			vehicleStatsPanelManager.BringIn("VehicleSpecialSelection Panel");
			
			break;
			
		}
	}
	
	
	/// <summary>
	/// Brings back main menu from secondary game menu
	/// </summary>
	private void ToMainMenu () 
	{	
		// Sends out the current panel before the main menu comes in.
		panelManager.Dismiss();
		
		ChangeState(EMenuState.MAIN); 
		panelManager.BringIn("MainMenu Panel");
	}
	
	
	/// <summary>
	/// Brings back the main menu from the mission panel
	/// </summary>
	private void MissionToMainMenu () 
	{	
		// If a free vehicle is due and still locked (Spiker from day 6, Warrior from day 16,
		// Spacer at player level exactly 12), the main menu is skipped and CheckFreeVehicleUnlock
		// shows the award after 0.7 seconds.
		if((PlayerPrefs.GetInt("MissionSuccess") >= 6 && PlayerPrefs.GetInt("Vehicle:Spiker unlocked.") == 0) 
			|| (PlayerPrefs.GetInt("MissionSuccess") >= 16 && PlayerPrefs.GetInt("Vehicle:Warrior unlocked.") == 0)
			|| (PlayerPrefs.GetInt("Player:Level") == 12 && PlayerPrefs.GetInt("Vehicle:Spacer unlocked.") == 0))
		{

			Debug.Log("Unlocking a vehicle.");

			ChangeState(EMenuState.CONFIRMLEVEL); 

			// call to initial unlock game menu
			Invoke("CheckFreeVehicleUnlock", 0.7f);
		

		}
		else
		{

			// Only dismisses when a mission panel is actually showing.
			if(missionPanelManager.CurrentPanel != null)
				missionPanelManager.Dismiss();
			
			ChangeState(EMenuState.MAIN); 


			panelManager.BringIn("MainMenu Panel");

		}
		
	}

	/// <summary>
	/// Brings up the options Menu
	/// </summary>
	private void ToOptions () 
	{
		// Works as a toggle: when options are already up it returns to the map or garage,
		// whichever camera is active.
		if (this.eMenuState == EMenuState.OPTIONS)
		{
			// already up, should never call though
			if (this.cameraMap.active)
			{
				this.ToMap();
			}
			else
			{
				this.ToGarage();
			}
		}
		else
		{
			// bring in options panel
			Debug.Log("Go to options panel.");
			// The sliders are set from SoundManager before the panel appears, so they show the
			// stored volumes.
			this.InitializeOptionsMenu();
			ChangeState(EMenuState.OPTIONS); 
			panelManager.BringIn("Options Panel");
		}
		
	}
	
	
	/// <summary>
	/// Bound to music slider, fires when slider value changes
	/// </summary>
	private void AdjustMusicVolume () 
	{
		// Passes the slider value straight to SoundManager on every change.
		float volume = sliderMusicVolume.Value;
		SoundManager.UpdateMusicVolume(volume);
		
	}
	
	
	/// <summary>
	/// Bound to SFX slider, fires when slider value changes
	/// </summary>
	private void AdjustSFXVolume () 
	{
		float volume = sliderSFXVolume.Value;
		SoundManager.UpdateSFXVolume(volume);
	}
	
	
	/// <summary>
	/// Called when a special type item is moused over, activates the approriate 3d model
	/// </summary>
	/// <param name='special'>
	/// Special type
	/// </param>
	private void ToInspectSpecial (string special) 
	{
		// The name is stored first because ActivateSpecial and PopulateSpecials key models and
		// purchase counts on this string.
		specialselected = special;
		// The model only changes when the special differs from the current one, while the stats
		// refresh every time; an unknown name changes nothing but still refreshes.
		switch (special)
		{
		case "Ammo":
			if (this.SpecialSelected != ESpecial.AMMO)
			{
				SpecialSelected = ESpecial.AMMO;
				ActivateSpecial(ESpecial.AMMO);
			}
			break;
			
		case "Bomb":
			if (this.SpecialSelected != ESpecial.BOMB)
			{
				SpecialSelected = ESpecial.BOMB;
				ActivateSpecial(ESpecial.BOMB);
			}
			break;
			
		case "Gas":
			if (this.SpecialSelected != ESpecial.GAS)
			{
				SpecialSelected = ESpecial.GAS;
				ActivateSpecial(ESpecial.GAS);
			}
			break;
			
		case "Medkit":
			if (this.SpecialSelected != ESpecial.MEDKIT)
			{
				SpecialSelected = ESpecial.MEDKIT;
				ActivateSpecial(ESpecial.MEDKIT);
			}
			break;
			
		case "Missile1":
			if (this.SpecialSelected != ESpecial.MISSILE1)
			{
				SpecialSelected = ESpecial.MISSILE1;
				ActivateSpecial(ESpecial.MISSILE1);
			}
			break;
			
		case "Missile2":
			if (this.SpecialSelected != ESpecial.MISSILE2)
			{
				SpecialSelected = ESpecial.MISSILE2;
				ActivateSpecial(ESpecial.MISSILE2);
			}
			break;
		case "O2":
			if (this.SpecialSelected != ESpecial.O2)
			{
				SpecialSelected = ESpecial.O2;
				ActivateSpecial(ESpecial.O2);
			}
			break;
			
		default:
			break;
		}
		
		BringInSpecialStats();
	}
	
	
	/// <summary>
	/// Called when a weapon type item is moused over, activates the approriate 3d model
	/// </summary>
	/// <param name='weapon'>
	/// Weapon type
	/// </param>
	private void ToInspectWeapon (string weapon) 
	{
		// Shows the model only when the weapon differs from WeaponSelected, which ActivateWeapon
		// then updates; the display name and stats refresh every time.
		switch (weapon)
		{
			case "Assault1":
				if (WeaponSelected != EWeapon.ASSAULT1)
				{
					ActivateWeapon(EWeapon.ASSAULT1);
				}
				textWeaponName.Text = "T24 Assault Rifle";
				break;
				
			case "Assault2":
				if (WeaponSelected != EWeapon.ASSAULT2)
				{
					ActivateWeapon(EWeapon.ASSAULT2);
				}
				textWeaponName.Text = "M60 Assault Shotgun";
				break;
				
			case "SMG":
				if (WeaponSelected != EWeapon.SMG)
				{
					ActivateWeapon(EWeapon.SMG);
				}
				textWeaponName.Text = "SMG 2600";
				break;
				
			case "Pistol":
				if (WeaponSelected != EWeapon.PISTOL)
				{
					ActivateWeapon(EWeapon.PISTOL);
				}
				textWeaponName.Text = "MK 10 Pistol";
				break;
				
			default:
				break;
		}
		
		BringInWeaponStats();
	}
	
	

	
	/// <summary>
	/// Called when a vehicle type item is moused over, activates the approriate 3d model
	/// </summary>
	/// <param name='vehicle'>
	/// Vehicle type
	/// </param>
	private void ToInspectVehicle (string vehicle) 
	{
		Debug.Log("Inspecting a " + vehicle + ".");
		// Unlock gates reset to 0 first, so a vehicle that sets neither needs no day or level.
		// Each case then sets the four bars (0 to 1), the slot labels, the currency and any gate
		// read by BringInVehicleUpgradePanel.
		this.unlockDay = 0;
		this.unlockLevel = 0;
		switch (vehicle)
		{
		case "GAV":
			barWeapon.Value = 0.5f;
			barSpeed.Value = 0.4f;
			barArmor.Value = 0.5f;
			barEngine.Value = 0.4f;
			special1.Text = "Missiles";
			special2.Text = "Missiles";
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.GAV)
			{
				ActivateVehicle(EVehicle.GAV);
			}
			break;
			
		case "Hovercraft":
			Debug.Log("Inspecting the Hovercraft.");
			barSpeed.Value = 0.7f;
			barArmor.Value = 0.2f;
			barWeapon.Value = 0.3f;
			barEngine.Value = 0.6f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			// Needs MissionSuccess of at least 3 before it can be unlocked.
			this.unlockDay = 3;
			if (VehicleSelected != EVehicle.HOVERCRAFT)
			{
				ActivateVehicle(EVehicle.HOVERCRAFT);
			}
			break;
			
		case "Buzzard":
			barSpeed.Value = 0.8f;
			barArmor.Value = 0.4f;
			barWeapon.Value = 0.5f;
			barEngine.Value = 0.5f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			this.unlockDay = 2;
			if (VehicleSelected != EVehicle.BUZZARD)
			{
				ActivateVehicle(EVehicle.BUZZARD);
			}
			break;
			
		case "Floating":
		case "Floating fortress":
			barSpeed.Value = 0.8f;
			barArmor.Value = 0.9f;
			barWeapon.Value = 1f;
			barEngine.Value = 0.9f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			// Priced in gems; BringInVehicleUpgradePanel and Unlock read the gem balance for this
			// vehicle.
			this.costType = CostType.GEMS;
			if (VehicleSelected != EVehicle.FLOATING_FORTRESS)
			{
				ActivateVehicle(EVehicle.FLOATING_FORTRESS);
			}
			break;
			
		case "Boss":
		case "Boss Breaker":
			barSpeed.Value = 0.7f;
			barArmor.Value = 0.3f;
			barWeapon.Value = 1f;
			barEngine.Value = 0.8f;
			special1.Text = "Missiles";
			special2.Text = "Missiles";
			this.costType = CostType.CREDITS;
			this.unlockDay = 7;
			if (VehicleSelected != EVehicle.BOSS_BREAKER)
			{
				ActivateVehicle(EVehicle.BOSS_BREAKER);
			}
			break;
			
		case "Frontal":
		case "Frontal Assault":
			barSpeed.Value = 0.8f;
			barArmor.Value = 0.3f;
			barWeapon.Value = 0.6f;
			barEngine.Value = 0.5f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			// Gated by player level 4 rather than by day.
			this.unlockLevel = 4;
			if (VehicleSelected != EVehicle.FRONTAL_ASSAULT)
			{
				ActivateVehicle(EVehicle.FRONTAL_ASSAULT);
			}
			break;
			
		case "Gator":
			barSpeed.Value = 0.3f;
			barArmor.Value = 0.8f;
			barWeapon.Value = 0.7f;
			barEngine.Value = 0.5f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
            this.costType = CostType.GEMS;
			if (VehicleSelected != EVehicle.GATOR)
			{
				ActivateVehicle(EVehicle.GATOR);
			}
			break;
			
		case "Pulsar":
		case "Pulsar Carrier":
			barSpeed.Value = 0.6f;
			barArmor.Value = 0.8f;
			barWeapon.Value = 1f;
			barEngine.Value = 0.6f;
			special1.Text = "Missiles";
			special2.Text = "Missiles";
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.PULSAR_CARRIER)
			{
				ActivateVehicle(EVehicle.PULSAR_CARRIER);
			}
			break;
			
		case "Raider":
			barSpeed.Value = 0.5f;
			barArmor.Value = 0.9f;
			barWeapon.Value = 0.7f;
			barEngine.Value = 0.3f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.RAIDER)
			{
				ActivateVehicle(EVehicle.RAIDER);
			}
			break;
			
		case "Road warrior":
		case "Road Warrior":
			barSpeed.Value = 0.4f;
			barArmor.Value = 0.3f;
			barWeapon.Value = 0.7f;
			barEngine.Value = 0.4f;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.ROAD_WARRIOR)
			{
				ActivateVehicle(EVehicle.ROAD_WARRIOR);
			}
			break;
			
		case "Spacer":
			barSpeed.Value = 0.9f;
			barArmor.Value = 1;
			barWeapon.Value = 1;
			barEngine.Value = 1;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			// Level 12 matches the level at which CheckFreeVehicleUnlock gives this vehicle away.
			this.unlockLevel = 12;
			if (VehicleSelected != EVehicle.SPACER)
			{
				ActivateVehicle(EVehicle.SPACER);
			}
			break;
			
		case "SpaceStinger":
		case "Space stinger":
			barSpeed.Value = 1f;
			barArmor.Value = 1f;
			barWeapon.Value = 1f;
			barEngine.Value = 1f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
            this.costType = CostType.GEMS;
			if (VehicleSelected != EVehicle.SPACE_STINGER)
			{
				ActivateVehicle(EVehicle.SPACE_STINGER);
			}
			break;
			
		case "Tortoise":
			barSpeed.Value = 0.5f;
			barArmor.Value = 0.7f;
			barWeapon.Value = 0.6f;
			barEngine.Value = 0.3f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
            this.costType = CostType.GEMS;
			if (VehicleSelected != EVehicle.TORTOISE)
			{
				ActivateVehicle(EVehicle.TORTOISE);
			}
			break;
			
		case "LightS":
		case "Light speeder":
			barSpeed.Value = 1f;
			barArmor.Value = 0.3f;
			barWeapon.Value = 0.9f;
			barEngine.Value = 0.5f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.LIGHT_SPEEDER)
			{
				ActivateVehicle(EVehicle.LIGHT_SPEEDER);
			}
			break;
			
		case "Mercury":
			barSpeed.Value = 0.5f;
			barArmor.Value = 0.8f;
			barWeapon.Value = 0.8f;
			barEngine.Value = 0.3f;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			this.unlockLevel = 8;
			if (VehicleSelected != EVehicle.MERCURY)
			{
				ActivateVehicle(EVehicle.MERCURY);
			}
			break;
			
		case "Needle":
			barSpeed.Value = 0.8f;
			barArmor.Value = 0.6f;
			barWeapon.Value = 0.7f;
			barEngine.Value = 0.6f;
			special1.Text = string.Empty;
			special2.Text = string.Empty;
			this.costType = CostType.CREDITS;
			this.unlockDay = 10;
			if (VehicleSelected != EVehicle.NEEDLE)
			{
				ActivateVehicle(EVehicle.NEEDLE);
			}
			break;
			
		case "Off road":
		case "Offroad":
			barSpeed.Value = 0.3f;
			barArmor.Value = 0.7f;
			barWeapon.Value = 0.6f;
			barEngine.Value = 0.3f;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			this.unlockDay = 8;
			// The later assignment wins, so this vehicle is priced in gems.
			this.costType = CostType.GEMS;
			if (VehicleSelected != EVehicle.OFFROAD)
			{
				ActivateVehicle(EVehicle.OFFROAD);
			}
			break;
			
		case "Seeker":
			barSpeed.Value = 0.9f;
			barArmor.Value = 0.4f;
			barWeapon.Value = 0.9f;
			barEngine.Value = 0.8f;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			if (VehicleSelected != EVehicle.SEEKER)
			{
				ActivateVehicle(EVehicle.SEEKER);
			}
			break;
			
		case "Spiker":
			barSpeed.Value = 0.7f;
			barArmor.Value = 0.3f;
			barWeapon.Value = 0.7f;
			barEngine.Value = 0.2f;
			special1.Text = "Missiles";
			special2.Text = "Missiles";
			this.costType = CostType.CREDITS;
			// Day 6 matches the day from which the free Spiker award can trigger.
			this.unlockDay = 6;
			if (VehicleSelected != EVehicle.SPIKER)
			{
				ActivateVehicle(EVehicle.SPIKER);
			}
			break;

		case "Warrior":
			barSpeed.Value = 0.8f;
			barArmor.Value = 0.8f;
			barWeapon.Value = 0.8f;
			barEngine.Value = 0.7f;
			special1.Text = "Seekers";
			special2.Text = "Seekers";
			this.costType = CostType.CREDITS;
			// Day 16 matches the day from which the free Warrior award can trigger.
			this.unlockDay = 16;
			if (VehicleSelected != EVehicle.WARRIOR)
			{
				ActivateVehicle(EVehicle.WARRIOR);
			}
			break;
			
		default:
			break;
		}
		
		// Stats refresh even for an unknown name, using whichever vehicle is still selected.
		BringInVehicleStats();
	}
	
	
	/// <summary>
	/// Upgrade stat with string of stat name as param, called by upgrade buttons
	/// </summary>
	/// <param name='stat'>
	/// Stat type
	/// </param>
	private void ToUpgradeWeaponStat (string stat) 
	{	
		// check price
		int price = 0;
		// The price is read back from the button text that BringInWeaponUpgradePanel wrote. A
		// maxed stat shows N/A, which fails to parse, so the method returns without a sound or
		// message.
		switch (stat)
		{
		case "Ammo":
			if (!int.TryParse(this.buttonUpgradeAmmo.Text, out price))
			{
				return;
			}
			break;

		case "Rate":
			if (!int.TryParse(this.buttonUpgradeFireRate.Text, out price))
			{
				return;
			}
			break;

		case "Damage":
			if (!int.TryParse(this.buttonUpgradeDamage.Text, out price))
			{
				return;
			}
			break;

		default:
			return;
		}
			

			
		// The wallet is re-read from PlayerPrefs instead of relying on the cached field.
		this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
		if (this.currency >= price)
		{
			// confirm modifications and buy the item
			string WeaponID = GetWeaponID(WeaponSelected);
			
			// make sure this stat isn't maxed
			int level = PlayerPrefs.GetInt("Weapon:" + WeaponID + ":" + stat);
			// Levels of 10 and above are refused here even if the button showed a price.
			if (level < 10)
			{
				// Max with 0 keeps the wallet from going below zero; for example 500 less a 120
				// price saves and shows 380.
				this.currency = UnityEngine.Mathf.Max(this.currency - price, 0);
				this.textWallet.Text = this.currency.ToString();
				PlayerPrefs.SetInt("UserStats:Wallet", this.currency);
				// Raising the level, saving and refreshing the panels happen in the success
				// handler.
				UpgradeWeaponStat_Success(stat);
			}
			else
			{
				// shouldn't ever land in this else, because
				// maxxed stats also mean unavailable buttons
				// but still do the sound and annimation anyway in case I'm wrong
				UpgradeWeaponStat_Fail();
			}
		}
		else
		{
			UpgradeWeaponStat_Fail();
		}
	}
	
	
	/// <summary>
	/// Upgrade stat with string of stat name as param, called by upgrade buttons
	/// </summary>
	/// <param name='stat'>
	/// Stat type
	/// </param>
	private void ToUpgradeVehicleStat (string stat) 
	{	
		// check price
		int price = 0;
		// Same price-from-button scheme as the weapon version, with N/A on a maxed stat failing
		// the parse; there is no separate level cap here.
		switch (stat)
		{
		case "Weapons":
			if (!int.TryParse(this.buttonUpgradeWeapons.Text, out price))
			{
				return;
			}
			break;
			
		case "Armor":
			if (!int.TryParse(this.buttonUpgradeArmor.Text, out price))
			{
				return;
			}
			break;

		case "Fuel":
			if (!int.TryParse(this.buttonUpgradeFuel.Text, out price))
			{
				return;
			}
			break;

		default:
			return;
		}
		
		// The charge is taken from the credit wallet key.
		this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
		if (this.currency >= price)
		{
			// confirm modifications and buy the item
			this.currency = UnityEngine.Mathf.Max(this.currency - price, 0);
			this.textWallet.Text = this.currency.ToString();
			PlayerPrefs.SetInt("UserStats:Wallet", this.currency);
			UpgradeVehicleStat_Success(stat);
		}
		else
		{
			UpgradeVehicleStat_Fail();
		}
	}
		

	/// <summary>
	/// Fires on game reset confirmation
	/// </summary>
	private void ToConfirmReset () 
	{	
		// Only opens the confirmation panel; nothing is deleted until ConfirmReset runs.
		ChangeState(EMenuState.CONFIRM_RESET); 
		panelManager.BringIn("ConfirmReset Panel");
	}
	
	
	/// <summary>
	/// Resets the game
	/// </summary>
	private void ConfirmReset () 
	{
		// Deletes every saved key, including progress, purchases and preferences, and writes the
		// emptied store to disk.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		SoundManager.Reinitialize();
		// With every key gone the labels fall back to the supplied defaults of 0.
		this.textWallet.Text = PlayerPrefs.GetInt("UserStats:Wallet", 0).ToString();
		this.textGems.Text = PlayerPrefs.GetInt("UserStats:Gems", 0).ToString();
		this.daysSurvived.Text = PlayerPrefs.GetInt("MissionSuccess", 0).ToString();
		//Back to the options menu now
		this.ToOptions();
		// Recreates the starter loadout, the starter unlocks and the 1000-credit wallet (or the
		// debug amount), and updates the wallet label there.
		this.InitializeGarage();
		
		// Viewport point (0.5, 0.525) is just above screen centre, placed 10 units in front of the
		// 3D GUI camera.
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 10));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Game Progress Reset", Color.red, new Color(0.5f, 0.1f, 0.1f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
	}



	/// <summary>
	/// Fires on exit game confirmation
	/// </summary>
	private void ToExit () 
	{	
		ChangeState(EMenuState.CONFIRM_EXIT); 
		
		panelManager.BringIn("ConfirmExit Panel");
	}
	
	
	/// <summary>
	/// Fires on exit game confirmation
	/// </summary>
	private void ToQuitApplication () 
	{	
		Application.Quit();
	}
	
	
	
	/// <summary>
	/// Centralized state changer, handles state unique logic
	/// </summary>
	/// <param name='newState'>
	/// New menu state
	/// </param>
	private void ChangeState (EMenuState newState) 
	{
		// Resets the garage input's touch delta whenever MAIN is entered or left; other
		// transitions only store the new state.
		if (newState == EMenuState.MAIN || this.eMenuState == EMenuState.MAIN)
		{
			InputManagerGarage.ResetTouchDelta();
		}
		
		this.eMenuState = newState;
	}
	
	
	/// <summary>
	/// Called by Start to initialize constants
	/// </summary>
	private void InitializeGame () 
	{
		// The player level starts at 1 when no save exists.
		if (!PlayerPrefs.HasKey("Player:Level"))
		{
			PlayerPrefs.SetInt("Player:Level", 1);
		}
		
		this.textWallet.Text = PlayerPrefs.GetInt("UserStats:Wallet").ToString();
		this.textPlayerLevel.Text = PlayerPrefs.GetInt("Player:Level").ToString();
		// The soundtrack starts here, once per load of this scene.
		audioSoundtrack.Play();
	}
	
	
	/// <summary>
	/// Calls a function to transition into displaying Vehicle stats
	/// </summary>
	private void BringInVehicleStats () 
	{
		// When a stats panel is already showing, the values are filled now and filled again after
		// 0.2 seconds by DelayBringInVehicleStatsPanel; otherwise they are filled once.
		if (vehicleStatsPanelManager.CurrentPanel != null) // is im the middle of transition
		{		
			PopulateVehicleStats(); 	// 1st, populate vehicle specs offscreen before even beginning transition
			// Started by name, so renaming the coroutine method breaks this call without a compile
			// error.
			StartCoroutine("DelayBringInVehicleStatsPanel"); // 2nd, delay matching the dismiss lerp-time from UIPanelManagerGarage
		}
		else
		{
			PopulateVehicleStats();
		}
	}
	
	
	/// <summary>
	/// Calls a function to transition into displaying Weapon stats
	/// </summary>
	private void BringInWeaponStats () 
	{
		// Same immediate fill plus delayed refill as the vehicle version, for the weapon panel.
		if (vehicleStatsPanelManager.CurrentPanel != null) // is im the middle of transition
		{		
			PopulateWeaponStats(); 	// 1st, populate weapon specs offscreen before even beginning transition
			StartCoroutine("DelayBringInWeaponStatsPanel"); // 2nd, delay matching the dismiss lerp-time from UIPanelManagerGarage
		}
		else
		{
			PopulateWeaponStats();
		}
	}
	
	/// <summary>
	/// Specials refresh at once, with no delay.
	/// </summary>
	private void BringInSpecialStats () 
	{
		PopulateSpecials();
	}

	/// <summary>
	/// Delays the bring in vehicle stats panel, to match the existing lerp
	/// </summary>
	/// <returns>
	/// The IEnumerator to wait
	/// </returns>
	private IEnumerator DelayBringInVehicleStatsPanel () 
	{
		yield return new WaitForSeconds(0.2f);
		this.PopulateVehicleStats();
	}
	
	
	/// <summary>
	/// Delays the bring in weapon stats panel, to match the existing lerp
	/// </summary>
	/// <returns>
	/// The IEnumerator to wait
	/// </returns>
	private IEnumerator DelayBringInWeaponStatsPanel () 
	{
		yield return new WaitForSeconds(0.2f);
		this.PopulateWeaponStats();
	}
	
	
	/// <summary>
	/// Delays the bring in special stats panel, to match the existing lerp
	/// </summary>
	/// <returns>
	/// The IEnumerator to wait
	/// </returns>
	private IEnumerator DelayBringInSpecialStatsPanel () 
	{
		yield return new WaitForSeconds(0.2f);
		this.PopulateSpecials();
	}
	
	/// <summary>
	/// Populates the specials.
	/// </summary>
	private void PopulateSpecials () 
	{
		// Shows the model, price, name, owned count, description and equip button for
		// SpecialSelected. The switch sets specialPrice and equipSpecialNumber, the code
		// EquipSpecial will store; eMenuState picks whether the FPS or the vehicle controls are
		// filled.
		int ownedSpecialCount = 0;
		int currentSpecialCount = 0;
		
		string special = string.Empty;
		
		// Hides every special model before the chosen one is shown.
		DeactivateAllSpecials();
		//Find out the real price of the special
		switch (SpecialSelected)
		{
		// Prices: ammo 200, gas 250, medkit 150 and O2 100 credits; bomb 2, AIM 240 missile 2 and
		// R450 missile 4 gems, matching the currency BuySpecial charges.
		case ESpecial.AMMO:
			garageAmmo.SetActive(true);
			
			currentSpecialCount = equippedAmmoCount;
			specialPrice = 200;
			equipSpecialNumber = 1;
			special = "Refill Ammo";
			break;
			
		case ESpecial.BOMB:
			garageBomb.SetActive(true);
			currentSpecialCount = equippedBombCount;
			specialPrice = 2;
			equipSpecialNumber = 2;
			special = "Micro Atomic Bomb";
			break;

		case ESpecial.GAS:
			garageGas.SetActive(true);
			currentSpecialCount = equippedGasCount;
			specialPrice = 250;
			// Codes overlap across panels: gas is 2 among vehicle slots as bomb is 2 among FPS
			// slots, and the menu state decides which list a code belongs to.
			equipSpecialNumber = 2;
			special = "Refill Gas Tank";
			break;
			
		case ESpecial.MEDKIT:
			garageMedkit.SetActive(true);
			currentSpecialCount = equippedMedkitCount;
			specialPrice = 150;
			equipSpecialNumber = 3;
			special = "Med Kit";
			break;

		case ESpecial.MISSILE1:
			garageMissile.SetActive(true);
			currentSpecialCount = equippedMissileCount;
			specialPrice = 2;
			equipSpecialNumber = 3;
			special = "AIM 240 Missile";
			break;

		case ESpecial.MISSILE2:
			garageHeatSeeker.SetActive(true);
			currentSpecialCount = equippedHeatSeekerCount;
			specialPrice = 4;
			equipSpecialNumber = 4;
			special = "R450 Guided Missile";
			break;

		case ESpecial.O2:
			garageO2.SetActive(true);
			currentSpecialCount = equippedO2Count;
			specialPrice = 100;
			equipSpecialNumber = 4;
			special = "Refill Oxygen Tank";
			break;
		}
		
		if(eMenuState == EMenuState.SPECIALWEAPON)
		{

			buyFPSSpecialButton.Text = specialPrice.ToString();
			int currency;
			// The bomb is the only FPS special priced in gems; for example with 1 gem the 2-gem
			// bomb price shows in the inactive colour.
			if(SpecialSelected != ESpecial.BOMB) // This is where you need to determine whether you use gems or credits.
			{
				Debug.Log("Buying a supply pack of some sort.");
				currency = PlayerPrefs.GetInt("UserStats:Wallet");
				buyFPSSpecialButton.Text = specialPrice.ToString();
			}
			else
			{
				Debug.Log("Buying an explosive.");
				currency = PlayerPrefs.GetInt("UserStats:Gems");
				buyFPSSpecialButton.Text = specialPrice.ToString() + " Gems";
			}

			// Only the colour changes; the button stays usable and BuySpecial checks the balance
			// again.
			if(specialPrice > currency)
			{
				buyFPSSpecialButton.spriteText.Color = colorTextInactive;
			}
			else
			{
				buyFPSSpecialButton.spriteText.Color = colorTextActive;
			}

		}
		else if(eMenuState == EMenuState.SPECIALVEHICLES)
		{

			buyVSpecialButton.Text = specialPrice.ToString();
			int currency;
			// Both missiles are priced in gems on the vehicle panel; ammo and gas use credits.
			if(SpecialSelected != ESpecial.MISSILE1 && SpecialSelected != ESpecial.MISSILE2) // This is where you need to determine whether you use gems or credits.
			{
				Debug.Log("Buying a supply pack of some sort.");
				currency = PlayerPrefs.GetInt("UserStats:Wallet");
				buyVSpecialButton.Text = specialPrice.ToString();
			}
			else
			{
				Debug.Log("Buying an explosive.");
				currency = PlayerPrefs.GetInt("UserStats:Gems");
				buyVSpecialButton.Text = specialPrice.ToString() + " Gems";
			}
			
			if(specialPrice > currency)
			{
				buyVSpecialButton.spriteText.Color = colorTextInactive;
			}
			else
			{
				buyVSpecialButton.spriteText.Color = colorTextActive;
			}

		}
		//Gets the actual fields in your Garage GUI
		string SpecialSelectedID = specialselected;
		// Both panels get the same name; only the one on screen is visible.
		textFPSSpecialName.Text = special;
		textVSpecialName.Text = special;

		
		//Highlight the active special, 3D editing
		ActivateSpecial(SpecialSelected);
		
		//Get Current Special quantity.
		if(PlayerPrefs.HasKey("Special:" + SpecialSelectedID + " purchased."))
		{
			// The count shown is owned minus equipped; for example 5 bought with 2 equipped shows
			// You have 3.
			ownedSpecialCount = PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased.");
			if(ownedSpecialCount == 0) //No specials owned
			{
				specialFPSCost.Text = "You currently have 0";
				specialVCost.Text = "You currently have 0";
			}
			else
			{
				specialFPSCost.Text = "You have " + (ownedSpecialCount - currentSpecialCount).ToString();
				specialVCost.Text = "You have " + (ownedSpecialCount - currentSpecialCount).ToString();
				
			}
		}
		else 
		{
			// The first look at a special creates its key with 0 so later reads find it.
			PlayerPrefs.SetInt("Special:" + SpecialSelectedID + " purchased.", 0);
			specialFPSCost.Text = "You currently have 0";
			specialVCost.Text = "You currently have 0";
		}

		// The description follows the slot code; in the FPS panel 1 is ammo, 2 bomb, 3 medkit and
		// 4 O2.
		if(eMenuState == EMenuState.SPECIALWEAPON)
		{
			if(equipSpecialNumber == 1)
			{
				specialFPSDescription.Text = "Buy an ammo refill and use it in a mission to completely refill your gun.";
			}
			else if(equipSpecialNumber == 2)
			{
				specialFPSDescription.Text = "Buy a bomb to cover your back while on foot.";
			}
			else if(equipSpecialNumber == 3)
			{
				specialFPSDescription.Text = "Buying a health pack will give you a second wind when you're on foot.";
			}
			else if(equipSpecialNumber == 4)
			{
				specialFPSDescription.Text = "Oxygen tanks will give extra time while on foot to kill more bugs.";
			}

			// The equip button is hidden once every purchased unit is already equipped; for
			// example 2 owned and 2 equipped hides it, 2 owned and 1 equipped shows it.
			if(SpecialSelected == ESpecial.AMMO)
			{
				if(equippedAmmoCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipFPSSpecialButton.spriteText.Color = colorTextInactive;
					equipFPSSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipFPSSpecialButton.spriteText.Color = colorTextActive;
					equipFPSSpecialButton.Text = "Equip";
					equipFPSSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.BOMB)
			{
				if(equippedBombCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipFPSSpecialButton.spriteText.Color = colorTextInactive;
					equipFPSSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipFPSSpecialButton.spriteText.Color = colorTextActive;
					equipFPSSpecialButton.Text = "Equip";
					equipFPSSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.MEDKIT)
			{
				if(equippedMedkitCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipFPSSpecialButton.spriteText.Color = colorTextInactive;
					equipFPSSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipFPSSpecialButton.spriteText.Color = colorTextActive;
					equipFPSSpecialButton.Text = "Equip";
					equipFPSSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.O2)
			{
				if(equippedO2Count >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipFPSSpecialButton.spriteText.Color = colorTextInactive;
					equipFPSSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipFPSSpecialButton.spriteText.Color = colorTextActive;
					equipFPSSpecialButton.Text = "Equip";
					equipFPSSpecialButton.gameObject.SetActive(true);
				}
			}
		}
		else if(eMenuState == EMenuState.SPECIALVEHICLES)
		{
			// Vehicle panel descriptions follow the vehicle codes: 1 ammo, 2 gas, 3 missile, 4
			// heat seeker.
			if(equipSpecialNumber == 1)
			{
				specialVDescription.Text = "Buy an ammo refill and use it in a mission to completely refill your gun.";
			}
			else if(equipSpecialNumber == 2)
			{
				specialVDescription.Text = "Pick up some extra gas to help avoid getting stranded out in the field. Delivery will cost you extra out there.";
			}
			else if(equipSpecialNumber == 3)
			{
				specialVDescription.Text = "Powerful straight forward missile that prefers brute force to solve its problems.";
			}
			else if(equipSpecialNumber == 4)
			{
				specialVDescription.Text = "Heat seekers will take the guess work out of aiming and hit your target for you.";
			}

			// Same rule as the FPS panel: the vehicle equip button hides when equipped reaches
			// purchased.
			if(SpecialSelected == ESpecial.AMMO)
			{
				if(equippedAmmoCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipVSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipVSpecialButton.spriteText.Color = colorTextActive;
					equipVSpecialButton.Text = "Equip";
					equipVSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.GAS)
			{
				if(equippedGasCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipVSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipVSpecialButton.spriteText.Color = colorTextActive;
					equipVSpecialButton.Text = "Equip";
					equipVSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.MISSILE1)
			{
				if(equippedMissileCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipVSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipVSpecialButton.spriteText.Color = colorTextActive;
					equipVSpecialButton.Text = "Equip";
					equipVSpecialButton.gameObject.SetActive(true);
				}
			}
			else if(SpecialSelected == ESpecial.MISSILE2)
			{
				if(equippedHeatSeekerCount >= PlayerPrefs.GetInt ("Special:" + SpecialSelectedID + " purchased."))
				{
					equipVSpecialButton.spriteText.Color = colorTextInactive;
					equipVSpecialButton.Text = "Buy more";
					equipVSpecialButton.gameObject.SetActive(false);
				}
				else
				{
					equipVSpecialButton.spriteText.Color = colorTextActive;
					equipVSpecialButton.Text = "Equip";
					equipVSpecialButton.gameObject.SetActive(true);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Populates the weapon stats.
	/// </summary>
	private void PopulateWeaponStats () 
	{
		// Fills each upgrade line as current >>> next, or Maxed at when no next level exists, then
		// sets the locked or unlocked view and refreshes the upgrade prices. Nothing happens while
		// WeaponSelected is NONE or the weapon has no data.
		if (WeaponSelected != EWeapon.NONE)
		{
			string weaponSelected = GetWeaponID(WeaponSelected);
			ActivateWeapon(WeaponSelected);
			PlayerStats player = MissionGlobals.GetPlayerInfo(weaponSelected);
			if (player == null)
			{
				Debug.Log("player is null so now returning.");
				return;
			}
			
			// compute the prices of the part upgrade choice
			bool maxed = false;
			int ammoLevel = 0;
			int rateLevel = 0;
			int damageLevel = 0;
			
			// A missing key is created at level 0 so the price lookups and later upgrades find it.
			if (!PlayerPrefs.HasKey("Weapon:" + weaponSelected + ":Ammo"))
			{
				print("No Player Pref Ammo!");
				maxed = true;
				PlayerPrefs.SetInt("Weapon:" + weaponSelected + ":Ammo", ammoLevel);
			}
			else
			{
				ammoLevel = PlayerPrefs.GetInt("Weapon:" + weaponSelected + ":Ammo");
			}
			
			// A level is maxed when the next index would be past the table; for example numClips
			// of length 5 is maxed at level 4.
			if ((ammoLevel + 1) >= player.numClips.Length)
			{
				this.textWeaponAmmoUpgrade.Text = "Maxed at " + player.numClips[ammoLevel] + " clips/mission.";
			}
			else
			{
				this.textWeaponAmmoUpgrade.Text = player.numClips[ammoLevel] + " >>> " + player.numClips[(ammoLevel + 1)] + " clips/mission.";
			}
			if (ammoLevel >= player.numClips.Length)
			{
				maxed = true;
			}
			
			if (!PlayerPrefs.HasKey("Weapon:" + weaponSelected + ":Rate"))
			{
				PlayerPrefs.SetInt("Weapon:" + weaponSelected + ":Rate", rateLevel);
				maxed = true;
			}
			else
			{
				rateLevel = PlayerPrefs.GetInt("Weapon:" + weaponSelected + ":Rate");
			}
			if ((rateLevel + 1) >= player.shootingRate.Length)
			{
				// Rate values are times between shots, so 1 divided by the value gives shots per
				// second; for example 0.25 is shown as 4.00.
				this.textWeaponFireRateUpgrade.Text = "Maxed at " + (1.0f / player.shootingRate[rateLevel]).ToString("F2") + " shots/sec.";
			}
			else
			{
				this.textWeaponFireRateUpgrade.Text = (1.0f / player.shootingRate[rateLevel]).ToString("F2") + "  >>> " + (1.0f / player.shootingRate[(rateLevel + 1)]).ToString("F2") + " shots/sec.";
			}
			if (rateLevel < player.shootingRate.Length)
			{
				maxed = true;
			}
			
			if (!PlayerPrefs.HasKey("Weapon:" + weaponSelected + ":Damage"))
			{
				PlayerPrefs.SetInt("Weapon:" + weaponSelected + ":Damage", damageLevel);
				print("No Player Pref Weapon Damage!");
				maxed = true;
			}
			else
			{
				damageLevel = PlayerPrefs.GetInt("Weapon:" + weaponSelected + ":Damage");
			}
			if ((damageLevel + 1) >= player.shootingDamage.Length)
			{
				this.textWeaponDamageUpgrade.Text = "Maxed at " + player.shootingDamage[damageLevel] + " damage/bullet.";
			}
			else
			{
				this.textWeaponDamageUpgrade.Text = player.shootingDamage[damageLevel] + " >>> " + player.shootingDamage[(damageLevel + 1)] + "  damage/bullet.";
			}
			if (damageLevel < player.shootingDamage.Length)
			{
				maxed = true;
			}
			
			
			// set lock/unlock and middle text section, depending on whether the item is owned yet
			if (PlayerPrefs.GetInt("Weapon:" + weaponSelected + " unlocked.") == 0)
			{
				WeaponLockedMiddle.SetActive(true);
				equipWeaponButton.SetActive(false);
				WeaponUnlockedMiddle.SetActive(false);
			}
			else
			{
				WeaponLockedMiddle.SetActive(false);
				equipWeaponButton.SetActive(true);
				WeaponUnlockedMiddle.SetActive(true);
			}
			// Passing true refreshes the upgrade button prices without bringing in another panel.
			this.BringInWeaponUpgradePanel(true);
		}
	}
	
	
	/// <summary>
	/// Populates the vehicle stats.
	/// </summary>
	private void PopulateVehicleStats () 
	{
		// Fills the vehicle name and the weapon, armor and fuel upgrade lines from the vehicle's
		// tables at the saved levels, then sets the locked or unlocked view and refreshes prices.
		if (VehicleSelected != EVehicle.NONE)
		{
			string vehicleSelected = GetVehicleID(VehicleSelected);
			//Stupid cast because you did it wrong.
			Fighter vehicle = BaseGlobals.GetVehicleInfo(vehicleSelected) as Fighter;
			ActivateVehicle(VehicleSelected);
			
			if (vehicle == null)
			{
				return;
			}
			
			// enter the name of the vehicle
			this.textVehicleName.Text = vehicle.name;
			// next, compute the prices of the part upgrade choice
			bool maxed = false;
			int weaponsLevel = 0;
			int armorLevel = 0;
			int fuelLevel = 0;
			
			// A missing key is created at level 0, the same as for weapons.
			if (!PlayerPrefs.HasKey("Stat:" + vehicleSelected + ":Weapons"))
			{
				print("No Player Pref Weapons!");
				maxed = true;
				PlayerPrefs.SetInt("Stat:" + vehicleSelected + ":Weapons", weaponsLevel);
			}
			else
			{
				weaponsLevel = PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Weapons");
			}
			
			if ((weaponsLevel + 1) >= vehicle.weaponLevel.Length)
			{
				// The vehicle's weaponLevel values are shown to the player as ammo.
				this.textVehicleWeaponUpgrade.Text = "Maxed at " + vehicle.weaponLevel[weaponsLevel] + " ammo.";
			}
			else
			{
				this.textVehicleWeaponUpgrade.Text = vehicle.weaponLevel[weaponsLevel] + " ammo >>> " + vehicle.weaponLevel[(weaponsLevel + 1)] + " ammo.";
			}
			if (weaponsLevel < vehicle.weaponLevel.Length)
			{
				maxed = true;
			}
			
			if (!PlayerPrefs.HasKey("Stat:" + vehicleSelected + ":Armor"))
			{
				PlayerPrefs.SetInt("Stat:" + vehicleSelected + ":Armor", armorLevel);
				maxed = true;
			}
			else
			{
				armorLevel = PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Armor");
			}
			
			if ((armorLevel + 1) >= vehicle.armorLevel.Length)
			{
				this.textVehicleArmorUpgrade.Text = "Maxed at " + vehicle.armorLevel[armorLevel] + " hit points.";
			}
			else
			{
				this.textVehicleArmorUpgrade.Text = vehicle.armorLevel[armorLevel] + "  hit points >>> " + vehicle.armorLevel[(armorLevel + 1)] + ".";
			}
			if (armorLevel < vehicle.armorLevel.Length)
			{
				maxed = true;
			}
			
			if (!PlayerPrefs.HasKey("Stat:" + vehicleSelected + ":Fuel"))
			{
				PlayerPrefs.SetInt("Stat:" + vehicleSelected + ":Fuel", fuelLevel);
				print("No Player Pref Fuel!");
				maxed = true;
			}
			else
			{
				fuelLevel = PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":Fuel");
			}
			
			if ((fuelLevel + 1) >= vehicle.fuelLevel.Length)
			{
				this.textVehicleFuelUpgrade.Text = "Maxed at " + vehicle.fuelLevel[fuelLevel] + " liters.";
			}
			else
			{
				this.textVehicleFuelUpgrade.Text = vehicle.fuelLevel[fuelLevel] + "  liters >>> " + vehicle.fuelLevel[(fuelLevel + 1)] + " liters.";
			}
			if (fuelLevel < vehicle.fuelLevel.Length)
			{
				maxed = true;
			}
			
			// set lock/unlock and middle text section, depending on whether the item is owned yet
			if (PlayerPrefs.GetInt("Vehicle:" + vehicleSelected + " unlocked.") == 0)
			{
				// Locked vehicles show the unlock cost section and hide the equip button.
				vehicleLockedMiddle.SetActive(true);
				equipVehicleButton.SetActive(false);
				vehicleUnlockedMiddle.SetActive(false);
			}
			else
			{
				vehicleLockedMiddle.SetActive(false);
				equipVehicleButton.SetActive(true);
				vehicleUnlockedMiddle.SetActive(true);
			}
			
			// Refreshes the upgrade button prices and unlock line without bringing in another
			// panel.
			this.BringInVehicleUpgradePanel(true);
		}
		
	}
	
	
	/// <summary>
	/// Converts EWeapon to the string required for storage and API calls
	/// </summary>
	/// <param name='eWeapon'>
	/// Original enum value
	/// </param>
	/// <returns>
	/// Modified string value
	/// </returns>
	public static string GetWeaponID (EWeapon eWeapon) 
	{
		// These strings form PlayerPrefs keys such as Weapon:Shotgun:Ammo and are passed to
		// MissionGlobals.GetPlayerInfo, so changing one stops old saved keys from being read. NONE
		// and unknown values fall back to Assault.
		switch (eWeapon)
		{
			case EWeapon.ASSAULT1:
				return "Assault";
				
			case EWeapon.ASSAULT2:
				return "Shotgun";
				
			case EWeapon.PISTOL:
				return "Pistol";
				
			case EWeapon.SMG:
				return "SMG";
                
            default:
                return "Assault";
		}
	}
	
	
	/// <summary>
	/// Converts EVehicle to the string required for storage and API calls
	/// </summary>
	/// <param name='eVehicle'>
	/// Original enum value
	/// </param>
	/// <returns>
	/// Modified string value
	/// </returns>
	public static string GetVehicleID (EVehicle eVehicle) 
	{
		// These strings, with their exact spacing and case, form keys such as Stat:Boss
		// Breaker:Fuel and Vehicle:Spiker unlocked., and are passed to BaseGlobals.GetVehicleInfo.
		// NONE and unknown values fall back to Hovercraft.
		switch (eVehicle)
		{
			case EVehicle.GAV:
				return "GAV";
			
			case EVehicle.HOVERCRAFT:
				return "Hovercraft";
		
			case EVehicle.BOSS_BREAKER:
				return "Boss Breaker";
			
			case EVehicle.FRONTAL_ASSAULT:
				return "Frontal Assault";
			
			case EVehicle.BUZZARD:
				return "Buzzard";
			
			case EVehicle.GATOR:
				return "Gator";
			
			case EVehicle.PULSAR_CARRIER:
				return "Pulsar Carrier";
			
			case EVehicle.RAIDER:
				return "Raider";
			
			case EVehicle.ROAD_WARRIOR:
				return "Road Warrior";
			
			case EVehicle.SPACER:
				return "Spacer";
			
			case EVehicle.SPACE_STINGER:
				return "Space stinger";
			
			case EVehicle.TORTOISE:
				return "Tortoise";
			
			case EVehicle.FLOATING_FORTRESS:
				return "Floating fortress";
			
			case EVehicle.LIGHT_SPEEDER:
				return "Light speeder";
			
			case EVehicle.MERCURY:
				return "Mercury";
			
			case EVehicle.NEEDLE:
				return "Needle";
			
			case EVehicle.OFFROAD:
				return "Offroad";
			
			case EVehicle.SEEKER:
				return "Seeker";
			
			case EVehicle.SPIKER:
				return "Spiker";

		case EVehicle.WARRIOR:
			return "Warrior";

		default:
				return "Hovercraft";
		}
		
	}
	
	
	/// <summary>
	/// Enables specified special on Garage screen, disables others, caches selected special for later reference.
	/// </summary>
	/// <param name='special'>
	/// Special selected.
	/// </param>
	private void ActivateSpecial (ESpecial special) 
	{
		// Hides vehicle and weapon models and shows the special model named by specialselected,
		// not by the parameter; the parameter is then stored as SpecialSelected and in
		// Preferences:Special. A name matching no case returns before anything is stored.
		DeactivateAllVehicles();
		DeactivateAllWeapons();
		
		switch (specialselected)
		{
		case "Ammo":
			// Ammo has two models, and the menu state picks the vehicle one or the on-foot one.
			if(eMenuState == EMenuState.SPECIALVEHICLES)
			{
				garageAmmo.SetActive(false);
				garageVAmmo.SetActive(true);
			}
			else if(eMenuState == EMenuState.SPECIALWEAPON)
			{
				garageVAmmo.SetActive(false);
				garageAmmo.SetActive(true);
			}
			break;

		case "Bomb":
			garageBomb.SetActive(true);
			break;

		case "Gas":
			garageGas.SetActive(true);
			break;

		case "Medkit":
			garageMedkit.SetActive(true);
			break;

		case "Missile1":
			garageMissile.SetActive(true);
			break;

		case "Missile2":
			garageHeatSeeker.SetActive(true);
			break;

		case "O2":
			garageO2.SetActive(true);
			break;

		default:
			return;
		}
		
		this.SpecialSelected = special;
		PlayerPrefs.SetInt ("Preferences:Special", (int)this.SpecialSelected);
	}
	
	
	/// <summary>
	/// Enables specified weapon on Garage screen, disables others, caches selected weapon for later reference.
	/// </summary>
	/// <param name='newActiveWeapon'>
	/// Weapon selected.
	/// </param>
	private void ActivateWeapon (EWeapon newActiveWeapon) 
	{
		// Exactly one weapon model is visible afterwards; NONE or an unknown value leaves all
		// hidden and keeps the old WeaponSelected.
		DeactivateAllVehicles();
		DeactivateAllWeapons();
		DeactivateAllSpecials();
		
		switch (newActiveWeapon)
		{
		case EWeapon.ASSAULT1:
			garageAssault1.SetActive(true);
			break;
			
		case EWeapon.ASSAULT2:
			garageAssault2.SetActive(true);
			break;
			
		case EWeapon.SMG:
			garageSMG.SetActive(true);
			break;
			
		case EWeapon.PISTOL:
			garagePistol.SetActive(true);
			break;
		
		default:
			return;
		}
		
		WeaponSelected = newActiveWeapon;
		PlayerPrefs.SetInt ("Preferences:Weapon", (int)WeaponSelected);
	}
	
	
	/// <summary>
	/// Enables specified vehicle on Garage screen, disables others, caches selected vehicle for later reference.
	/// </summary>
	/// <param name='newActiveVehicle'>
	/// Vehicle selected.
	/// </param>
	private void ActivateVehicle (EVehicle newActiveVehicle)
	{
		// Exactly one vehicle model is visible afterwards; NONE or an unknown value leaves all
		// hidden and keeps the old VehicleSelected and saved preference.
		DeactivateAllWeapons();
		DeactivateAllVehicles();
		DeactivateAllSpecials();
		
		switch (newActiveVehicle)
		{
		case EVehicle.GAV:
			garageGAV.SetActive(true);
			break;
		case EVehicle.BOSS_BREAKER:
			garageGAV_BossBreaker.SetActive(true);
			break;
		case EVehicle.FRONTAL_ASSAULT:
			garageGAV_FrontalAssault.SetActive(true);
			break;
		case EVehicle.HOVERCRAFT:
			garageHovercraft.SetActive(true);
			break;
		case EVehicle.BUZZARD:
			garageHovercraft_Buzzard.SetActive(true);
			break;
		case EVehicle.FLOATING_FORTRESS:
			garageHovercraft_FloatingFortress.SetActive(true);
			break;
		case EVehicle.LIGHT_SPEEDER:
			garageHovercraft_LightSpeeder.SetActive(true);
			break;
		case EVehicle.MERCURY:
			garageHovercraft_Mercury.SetActive(true);
			break;
		case EVehicle.NEEDLE:
			garageHovercraft_Needle.SetActive(true);
			break;
		case EVehicle.OFFROAD:
			garageHovercraft_OffRoad.SetActive(true);
			break;
		case EVehicle.SEEKER:
			garageHovercraft_Seeker.SetActive(true);
			break;
		case EVehicle.SPIKER:
			garageHovercraft_Spiker.SetActive(true);
			break;
            case EVehicle.WARRIOR:
                garageHovercraft_Warrior.SetActive(true);
                break;
		case EVehicle.GATOR:
			garageGAV_Gator.SetActive(true);
			break;
		case EVehicle.PULSAR_CARRIER:
			garageGAV_PulsarCarrier.SetActive(true);
			break;
		case EVehicle.RAIDER:
			garageGAV_Raider.SetActive(true);
			break;
		case EVehicle.ROAD_WARRIOR:
			garageGAV_RoadWarrior.SetActive(true);
			break;
		case EVehicle.SPACER:
			garageGAV_Spacer.SetActive(true);
			break;
		case EVehicle.SPACE_STINGER:
			garageGAV_SpaceStinger.SetActive(true);
			break;
		case EVehicle.TORTOISE:
			garageGAV_Tortoise.SetActive(true);
			break;
		default:
			return;
		}
		
		VehicleSelected = newActiveVehicle;
		PlayerPrefs.SetInt ("Preferences:Vehicle", (int)VehicleSelected);
	}
	
	
	/// <summary>
	/// Disables all highlight GameObjects
	/// </summary>
	private void DeactivateAllHighlights() 
	{
		// Clears all six loadout slot highlights so at most one is turned back on by ToEquipment.
		VehicleHighlight.SetActive(false);
		VehicleSpecialHighlight1.SetActive(false);
		VehicleSpecialHighlight2.SetActive(false);

		WeaponHighlight.SetActive(false);
		WeaponSpecialHighlight1.SetActive(false);
		WeaponSpecialHighlight2.SetActive(false);
	}
	
	/// <summary>
	/// Disables all weapon GameObjects
	/// </summary>
	private void DeactivateAllWeapons () 
	{
		garageAssault1.SetActive(false);
		garageAssault2.SetActive(false);
		garageSMG.SetActive(false);
		garagePistol.SetActive(false);
	}
	
	/// <summary>
	/// Disables all special GameObjects
	/// </summary>
	private void DeactivateAllSpecials () 
	{
		garageVAmmo.SetActive(false);
		garageAmmo.SetActive(false);
		garageBomb.SetActive(false);
		garageGas.SetActive(false);
		garageMedkit.SetActive(false);
		garageMissile.SetActive(false);
		garageHeatSeeker.SetActive(false);
		garageO2.SetActive(false);
	}
	
	/// <summary>
	/// Disables all vehicle GameObjects.
	/// </summary>
	private void DeactivateAllVehicles () 
	{
		garageGAV.SetActive(false);
		garageGAV_BossBreaker.SetActive(false);
		garageGAV_FrontalAssault.SetActive(false);
		garageGAV_Gator.SetActive(false);
		garageGAV_PulsarCarrier.SetActive(false);
		garageGAV_Raider.SetActive(false);
		garageGAV_RoadWarrior.SetActive(false);
		garageGAV_SpaceStinger.SetActive(false);
		garageGAV_Spacer.SetActive(false);
		garageGAV_Tortoise.SetActive(false);
		garageHovercraft.SetActive(false);
		garageHovercraft_Buzzard.SetActive(false);
		garageHovercraft_FloatingFortress.SetActive(false);
		garageHovercraft_LightSpeeder.SetActive(false);
		garageHovercraft_Mercury.SetActive(false);
		garageHovercraft_Needle.SetActive(false);
		garageHovercraft_OffRoad.SetActive(false);
		garageHovercraft_Seeker.SetActive(false);
		garageHovercraft_Spiker.SetActive(false);
        garageHovercraft_Warrior.SetActive(false);
	}

	/// <summary>
	/// Brings in the vehicle upgrade panel.
	/// </summary>
	/// <param name='onlyResetValues'>
	/// Only reset values.
	/// </param>
	private void BringInVehicleUpgradePanel (bool onlyResetValues = false) 
	{
		// Prices each upgrade from the vehicle's prices table scaled per stat (weapons 1.3, armor
		// 1.55, fuel 1.75), rounded, and colours it against the credit wallet it is charged from.
		// It then sets the unlock line from the day and level gates that ToInspectVehicle stored.
		int price = 0;
		int wallet = PlayerPrefs.GetInt("UserStats:Wallet", 0);
		string selectedVehicleID = GetVehicleID(VehicleSelected);
	
		//Stupid cast because you did it wrong.
		Fighter vehicle = BaseGlobals.GetVehicleInfo(selectedVehicleID) as Fighter;
		
		if (this.costType == CostType.CREDITS)
		{
			// costType comes from the last ToInspectVehicle call and picks the credit or gem
			// balance for the unlock line.
			this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
		}
		else
		{
			this.currency = PlayerPrefs.GetInt("UserStats:Gems", 0);
		}

		if (vehicle != null)
		{
			// Two reads of the same key: the one defaulting to 1 indexes prices, the one
			// defaulting to 0 decides whether a next level exists. Once the key exists both are
			// equal; for example level 2 with prices[2] = 100 shows 130.
			int weaponLevel = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Weapons", 1);
			int weaponpointer = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Weapons");
			// At the last level the button shows N/A and is disabled, and that text also makes
			// ToUpgradeVehicleStat's parse fail.
			if (weaponpointer + 1 < vehicle.weaponLevel.Length)
			{
            	price = vehicle.prices[weaponLevel];
				price = UnityEngine.Mathf.RoundToInt(price * 1.3f);

				if (wallet < price)
				{
					this.buttonUpgradeWeapons.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeWeapons.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeWeapons.controlIsEnabled = true;
				this.buttonUpgradeWeapons.Text = price.ToString();
			}
			else
			{
				this.buttonUpgradeWeapons.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeWeapons.controlIsEnabled = false;
				this.buttonUpgradeWeapons.Text = "N/A";
			}
			

			int armorLevel = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Armor", 1);
			int armorpointer = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Armor");
			if (armorpointer + 1 < vehicle.armorLevel.Length)
			{
            	price = vehicle.prices[armorLevel];
				// For example a base price of 100 becomes 155.
				price = UnityEngine.Mathf.RoundToInt(price * 1.55f);
				if (wallet < price)
				{
					this.buttonUpgradeArmor.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeArmor.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeArmor.controlIsEnabled = true;
				this.buttonUpgradeArmor.Text = price.ToString();
			}
			else
			{
				this.buttonUpgradeArmor.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeArmor.controlIsEnabled = false;
				this.buttonUpgradeArmor.Text = "N/A";
			}

			int fuelLevel = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Fuel", 1);
			int fuelpointer = PlayerPrefs.GetInt("Stat:" + selectedVehicleID + ":Fuel");
			if (fuelpointer + 1 < vehicle.fuelLevel.Length)
			{
            	price = vehicle.prices[fuelLevel];
				// For example a base price of 100 becomes 175.
				price = UnityEngine.Mathf.RoundToInt(price * 1.75f);
				if (wallet < price)
				{
					this.buttonUpgradeFuel.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeFuel.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeFuel.controlIsEnabled = true;
				this.buttonUpgradeFuel.Text = price.ToString();
			}
			else
			{
				this.buttonUpgradeFuel.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeFuel.controlIsEnabled = false;
				this.buttonUpgradeFuel.Text = "N/A";
			}
			
			// The unlock cost is labelled in gems or credits by costType.
			if (this.costType != CostType.CREDITS)
			{
                this.textVehicleUnlockCost.Text = vehicle.unlockPrice.ToString() + " : Gems";
			}
			else
			{
                this.textVehicleUnlockCost.Text = vehicle.unlockPrice.ToString() + " : Credits";
			}
			
			// Three outcomes: free with every gate met; day met, then either the level gate fails
			// or the cost is compared with the balance; or day not met. For example Needle (day
			// 10) on day 7 shows Reach day 10 and disables the button.
			if (vehicle.unlockPrice == 0 && this.unlockDay <= PlayerPrefs.GetInt("MissionSuccess") && this.unlockLevel <= PlayerPrefs.GetInt("Player:Level"))
			{
				this.buttonUnlockVehicle.controlIsEnabled = true;
				this.buttonUnlockVehicle.spriteText.Color = this.colorTextActive;
				this.textVehicleUnlockCost.Color = this.colorTextActive;
				this.textVehicleUnlockCost.Text = " All requirements met.";
			}
			else if (this.unlockDay <= PlayerPrefs.GetInt("MissionSuccess"))
			{
				if (this.unlockLevel <= PlayerPrefs.GetInt("Player:Level"))
				{
					if (vehicle.unlockPrice > this.currency)
					{
						// Stays clickable even when the price is too high; Unlock compares the
						// balance again and plays the failure feedback.
						this.buttonUnlockVehicle.controlIsEnabled = true;
						this.buttonUnlockVehicle.spriteText.Color = this.colorTextInactive;
						this.textVehicleUnlockCost.Color = this.colorTextInactive;
					}
					else
					{
						this.buttonUnlockVehicle.controlIsEnabled = true;
						this.buttonUnlockVehicle.spriteText.Color = this.colorTextActive;
						this.textVehicleUnlockCost.Color = this.colorTextActive;
					}
				}
				else
				{
					this.buttonUnlockVehicle.controlIsEnabled = false;
					this.buttonUnlockVehicle.spriteText.Color = this.colorTextUnavailable;
					this.textVehicleUnlockCost.Color = this.colorTextInactive;
					this.textVehicleUnlockCost.Text = "Get to level " + this.unlockLevel;
				}
			}
			else
			{
				this.buttonUnlockVehicle.controlIsEnabled = false;
				this.buttonUnlockVehicle.spriteText.Color = this.colorTextUnavailable;
				this.textVehicleUnlockCost.Color = this.colorTextInactive;
				this.textVehicleUnlockCost.Text = "Reach day " + this.unlockDay;
			}
			
			this.textVehicleUnlockDescription.Text = vehicle.info;
		}
		
		// Every call in this class passes true, so here only values are refreshed.
		if (!onlyResetValues)
		{
			this.panelManager.BringIn("Upgrade Vehicle Panel");
		}
	}
	
	
	/// <summary>
	/// Brings in the weapon upgrade panel.
	/// </summary>
	/// <param name='onlyResetValues'>
	/// Only reset values.
	/// </param>
	private void BringInWeaponUpgradePanel (bool onlyResetValues = false) 
	{
		// Weapon upgrades and unlocks are priced against the credit wallet.
		this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
		int price = 0;
		string selectedWeaponID = GetWeaponID(WeaponSelected);
		
		PlayerStats selectedWeapon = MissionGlobals.GetPlayerInfo(selectedWeaponID);
		
		if (selectedWeapon != null)
		{
			// Same two-read scheme as the vehicle panel, scaled by 1.2 for ammo, 1.25 for rate and
			// 1.5 for damage; for example a base of 100 shows 120 for ammo.
			int ammoLevel = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Ammo", 1);
			int ammopointer = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Ammo");
			if (ammopointer + 1 < selectedWeapon.numClips.Length)
			{
            	price = selectedWeapon.prices[ammoLevel];
				price = UnityEngine.Mathf.RoundToInt(price * 1.2f);
				if (this.currency < price)
				{
					this.buttonUpgradeAmmo.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeAmmo.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeAmmo.controlIsEnabled = true;
				this.buttonUpgradeAmmo.Text = price.ToString();
			}
			else
			{
				this.buttonUpgradeAmmo.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeAmmo.controlIsEnabled = false;
				this.buttonUpgradeAmmo.Text = "N/A";
			}

			int rateLevel = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Rate", 1);
			int ratepointer = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Rate");
			if (ratepointer + 1 < selectedWeapon.shootingRate.Length)
			{
            	price = selectedWeapon.prices[rateLevel];
				price = UnityEngine.Mathf.RoundToInt(price * 1.25f);
				if (this.currency < price)
				{
					this.buttonUpgradeFireRate.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeFireRate.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeFireRate.controlIsEnabled = true;
				this.buttonUpgradeFireRate.Text = price.ToString();
			}
			else
			{
				this.buttonUpgradeFireRate.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeFireRate.controlIsEnabled = false;
				this.buttonUpgradeFireRate.Text = "N/A";
			}

			int damageLevel = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Damage", 1);
			int damagepointer = PlayerPrefs.GetInt("Weapon:" + selectedWeaponID + ":Damage");
			if (damagepointer + 1 < selectedWeapon.shootingDamage.Length)
			{
            	price = selectedWeapon.prices[damageLevel];
				
				price = UnityEngine.Mathf.RoundToInt(price * 1.5f);
				if (this.currency < price)
				{
					this.buttonUpgradeDamage.spriteText.Color = this.colorTextInactive;
				}
				else
				{
					this.buttonUpgradeDamage.spriteText.Color = this.colorTextActive;
				}
				this.buttonUpgradeDamage.controlIsEnabled = true;
				this.buttonUpgradeDamage.Text = price.ToString(); 
			}
			else
			{
				this.buttonUpgradeDamage.spriteText.Color = this.colorTextUnavailable;
				this.buttonUpgradeDamage.controlIsEnabled = false;
				this.buttonUpgradeDamage.Text = "N/A";
			}
			
			// refresh unlocking components
			this.textWeaponUnlockCost.Text = selectedWeapon.unlockPrice.ToString() + " : Credits";
			if (selectedWeapon.unlockPrice > this.currency)
			{
				this.weaponUnlockButton.spriteText.Color = this.colorTextInactive;
				this.textWeaponUnlockCost.Color = this.colorTextInactive;
			}
			else
			{
				this.weaponUnlockButton.spriteText.Color = this.colorTextActive;
				this.textWeaponUnlockCost.Color = this.colorTextActive;
			}
			
			this.textWeaponUnlockDescription.Text = selectedWeapon.description;
		}
		
		if (!onlyResetValues)
		{
			this.panelManager.BringIn("Upgrade Vehicle Panel");
		}
	}
	
	
	/// <summary>
	/// Fires when a weapon stat upgrade succeeds
	/// </summary>
	/// <param name='stat'>
	/// Stat type.
	/// </param>
	private void UpgradeWeaponStat_Success (string stat) 
	{
		// A missing key reads 0, so the first upgrade saves level 1.
		string weaponSelected = GetWeaponID(WeaponSelected);
		int curLevel = PlayerPrefs.GetInt("Weapon:" + weaponSelected + ":" + stat);
		PlayerPrefs.SetInt("Weapon:" + weaponSelected + ":" + stat, curLevel+1);
		// Written to disk at once instead of waiting for the application to quit.
		PlayerPrefs.Save();
		
		// Prices refresh before the stat lines so both show the new level.
		BringInWeaponUpgradePanel(true);
		PopulateWeaponStats();
		
		// Placed 4.5 units in front of the 3D GUI camera, just above screen centre.
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 4.5f));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Level Up!", new Color(1, 0.392f, 0), new Color(0.5f, 0.15f, 0.075f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		
		this.audioUpgradeSuccessSFX.Play();
	}
	
	/// <summary>
	/// Fires when a vehicle stat upgrade succeeds
	/// </summary>
	/// <param name='stat'>
	/// Stat type.
	/// </param>
	private void UpgradeVehicleStat_Success (string stat) 
	{
		string vehicleSelected = GetVehicleID(VehicleSelected);
		// Here a missing key defaults to 1, so a stat never shown before saves 2;
		// PopulateVehicleStats normally creates the key at 0 first.
		int curLevel = PlayerPrefs.GetInt("Stat:" + vehicleSelected + ":" + stat, 1);
		PlayerPrefs.SetInt("Stat:" + vehicleSelected + ":" + stat, curLevel+1);
		PlayerPrefs.Save();
		
		BringInVehicleUpgradePanel(true);
		PopulateVehicleStats();
		
		
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 4.5f));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Level Up!", new Color(1, 0.392f, 0), new Color(0.5f, 0.15f, 0.075f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		
		this.audioUpgradeSuccessSFX.Play();
	}

	private void BuySpecial_Success(string special)
	{
		// Adds one unit to the Special:<name> purchased. count, which PopulateSpecials then shows.
		PlayerPrefs.SetInt ("Special:" + special + " purchased.", PlayerPrefs.GetInt ("Special:" + special + " purchased.") + 1);

		PopulateSpecials();

		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 4.5f));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Item Purchased!", new Color(0, 1, 0, 1), new Color(0, 1, 0, 0), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		
		this.audioUpgradeSuccessSFX.Play();
	}
	
	/// <summary>
	/// Fires when a weapon unlock succeeds
	/// </summary>
	private void UnlockWeapon_Success () 
	{
		string weaponSelected = GetWeaponID(WeaponSelected);
		// Marks the weapon owned with 1; PopulateWeaponStats treats any non-zero value as
		// unlocked.
		PlayerPrefs.SetInt("Weapon:" + weaponSelected + " unlocked.", 1);
		
		WeaponLockedMiddle.SetActive(false);
		WeaponUnlockedMiddle.SetActive(true);
		equipWeaponButton.SetActive(true);
		
		
		BringInWeaponUpgradePanel(true);
		PopulateWeaponStats();
		
		
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 4.5f));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;

		// The message text depends on whether the weapon panel or the FPS special panel is open.
		if (this.eMenuState == EMenuState.WEAPONS)
		{
			msg.Setup("Weapon Unlocked!", new Color(1, 0.392f, 0), new Color(0.5f, 0.15f, 0.075f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		}
		else if ( this.eMenuState == EMenuState.SPECIALWEAPON)
		{
			msg.Setup(this.specialselected + " Purchased!", new Color(1, 0.392f, 0), new Color(0.5f, 0.15f, 0.075f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		}
		
		
		this.audioUpgradeSuccessSFX.Play();
	}
	
	
	/// <summary>
	/// Fires when a vehicle unlock succeeds
	/// </summary>
	private void UnlockVehicle_Success () 
	{
		string vehicleSelected = GetVehicleID(VehicleSelected);
		// Marks the vehicle owned with 1 under its GetVehicleID key.
		PlayerPrefs.SetInt("Vehicle:" + vehicleSelected + " unlocked.", 1);
		
		vehicleLockedMiddle.SetActive(false);
		vehicleUnlockedMiddle.SetActive(true);
		equipVehicleButton.SetActive(true);
		
		BringInVehicleUpgradePanel(true);
		PopulateVehicleStats();
		ToInspectVehicle(vehicleSelected);
		
		
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 4.5f));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Vehicle Unlocked!", new Color(1, 0.392f, 0), new Color(0.5f, 0.15f, 0.075f, 0.0f), 2f, -Vector3.forward * 1.5f, cameraGUI3D);
		
		this.audioUpgradeSuccessSFX.Play();
	}
	
	
	/// <summary>
	/// Fires when a weapon purchase fails for lack of funds
	/// </summary>
	private void UpgradeWeaponStat_Fail () 
	{
		// Shared failure feedback; BuySpecial and the weapon branch of Unlock use it too.
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 2));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Insufficient Funds", Color.red, new Color(0.5f, 0.1f, 0.1f, 0.0f), 2f, Vector3.up * 1.5f, cameraGUI3D);
		
		this.audioUpgradeFailSFX.Play();
	}
	
	/// <summary>
	/// Fires when a vehicle purchase fails for lack of funds
	/// </summary>
	private void UpgradeVehicleStat_Fail () 
	{
		Vector3 msgPoint = cameraGUI3D.ViewportToWorldPoint(new Vector3(0.5f,0.525f, 2));
		SpriteTextOnScreenMsg msg = Instantiate(onScreenMsgPrefab, msgPoint, Quaternion.identity) as SpriteTextOnScreenMsg;
		msg.Setup("Insufficient Funds", Color.red, new Color(0.5f, 0.1f, 0.1f, 0.0f), 2f, Vector3.up * 1.5f, cameraGUI3D);
		
		this.audioUpgradeFailSFX.Play();

	}

	/// <summary>
	/// This is what we need to set up to allow special item purchase.
	/// </summary>
	public void BuySpecial()
	{
		// The bomb and both missiles cost gems and everything else costs credits, matching the
		// labels PopulateSpecials shows.
		bool payWithGems = SpecialSelected == ESpecial.BOMB || SpecialSelected == ESpecial.MISSILE1 || SpecialSelected == ESpecial.MISSILE2;
		if(payWithGems)
		{
			this.currency = PlayerPrefs.GetInt("UserStats:Gems");
		}
		else
		{
			this.currency = PlayerPrefs.GetInt("UserStats:Wallet");
		}
		
		// Uses the price PopulateSpecials set for the special on screen, so that must have run for
		// the current selection.
		int price = this.specialPrice;
		
		if (this.currency >= price)
		{
			// For example 5 gems less the 4-gem R450 missile saves and shows 1.
			this.currency = UnityEngine.Mathf.Max(this.currency - price, 0);
			if (payWithGems)
			{
				this.textGems.Text = this.currency.ToString();
				PlayerPrefs.SetInt("UserStats:Gems", this.currency);
			}
			else
			{
				this.textWallet.Text = this.currency.ToString();
				PlayerPrefs.SetInt("UserStats:Wallet", this.currency);
			}
			// specialselected names the purchase key that is incremented.
			BuySpecial_Success(specialselected);
		}
		else
		{
			this.UpgradeWeaponStat_Fail();
		}
		
	}
	
	/// <summary>
	/// Unlocks the weapon or vehicle.
	/// </summary>
	/// <param name='itemType'>
	/// Item type.
	/// </param>
	public void Unlock (string itemType) 
	{
		// Any itemType other than Weapon or Vehicle does nothing.
		if (itemType == "Weapon")
		{
			string weaponSelected = GetWeaponID(WeaponSelected);
			PlayerStats selectedWeapon = MissionGlobals.GetPlayerInfo(weaponSelected);
			
			if (selectedWeapon == null)
			{
				return;
			}
			int price = selectedWeapon.unlockPrice;
			
			// Weapon unlocks are paid from the credit wallet, re-read from PlayerPrefs.
			this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
			if (this.currency >= price)
			{
				// confirm modifications and buy the item
				this.currency = UnityEngine.Mathf.Max(this.currency - price, 0);
				this.textWallet.Text = this.currency.ToString();
				PlayerPrefs.SetInt("UserStats:Wallet", this.currency);
				this.UnlockWeapon_Success();
			}
			else
			{
				this.UpgradeWeaponStat_Fail();
			}
		}
		else if (itemType == "Vehicle")
		{
			string vehicleSelected = GetVehicleID(VehicleSelected);
			//Stupid cast because you did it wrong.
			Fighter vehicle = BaseGlobals.GetVehicleInfo(vehicleSelected) as Fighter;
			if (vehicle == null)
			{
				Debug.Log("vehicle is null.");
				return;
			}
			int price = vehicle.unlockPrice;
			
			// The currency follows costType from the last ToInspectVehicle call, so the vehicle
			// must be inspected before unlocking.
			if (this.costType != CostType.GEMS)
			{
				this.currency = PlayerPrefs.GetInt("UserStats:Wallet", 0);
			}
			else
			{
				this.currency = PlayerPrefs.GetInt("UserStats:Gems", 0);
			}
			
			if (this.currency >= price)
			{
				// confirm modifications and buy the item
				this.currency = UnityEngine.Mathf.Max(this.currency - price, 0);
				
				if (this.costType != CostType.GEMS)
				{
					this.textWallet.Text = this.currency.ToString();
					PlayerPrefs.SetInt("UserStats:Wallet", this.currency);
				}
				else
				{
					this.textGems.Text = this.currency.ToString();
					PlayerPrefs.SetInt("UserStats:Gems", this.currency);
				}
				
				this.UnlockVehicle_Success();
			}
			else
			{
				this.UpgradeVehicleStat_Fail();
			}
		}
	}
	
	
	/// <summary>
	/// Converts a string to EVehicleStat
	/// </summary>
	/// <returns>
	/// The EVehicleStat.
	/// </returns>
	/// <param name='stat'>
	/// Stat.
	/// </param>
	public static EVehicleStat ToEVehicleStat (string stat) 
	{
		// Any name other than Weapons, Armor or Fuel maps to NONE.
		switch (stat)
		{
		case "Weapons":
			return EVehicleStat.WEAPONS;
			
		case "Armor":
			return EVehicleStat.ARMOR;

		case "Fuel":
			return EVehicleStat.FUEL;

		default:
			return EVehicleStat.NONE;
		}
	}
	
	
	/// <summary>
	/// Initializes the options menu.
	/// </summary>
	private void InitializeOptionsMenu () 
	{
		// Copies the stored volumes into the sliders before the options panel shows.
		this.sliderMusicVolume.Value = SoundManager.GetMusicVolume();
		this.sliderSFXVolume.Value = SoundManager.GetSFXVolume();
	}


	/// <summary>
	/// Initializes the garage by setting the selected items to the items in garage.
	/// </summary>
	private void InitializeGarage () 
	{
		// Restores the equipped vehicle and weapon as both selected and equipped; a save without
		// an equipped vehicle starts on the Hovercraft.
		if (PlayerPrefs.HasKey("Preferences:EquippedVehicle"))
		{
			VehicleEquipped = (EVehicle)PlayerPrefs.GetInt ("Preferences:EquippedVehicle");
			VehicleSelected = VehicleEquipped;
		}
		else
		{
			VehicleSelected = EVehicle.HOVERCRAFT;
			VehicleEquipped = EVehicle.HOVERCRAFT;
		}
		
		// The starter unlock only runs when no weapon was ever equipped; a fresh save then gets
		// Assault and Hovercraft marked unlocked.
		if (PlayerPrefs.HasKey("Preferences:EquippedWeapon"))
		{
			WeaponEquipped = (EWeapon)PlayerPrefs.GetInt ("Preferences:EquippedWeapon");
			WeaponSelected = WeaponEquipped;
		}
		else
		{
			WeaponSelected = EWeapon.ASSAULT1;
			WeaponEquipped = EWeapon.ASSAULT1;
			
			string weaponSelected = GetWeaponID(WeaponSelected);
			string vehicleSelected = GetVehicleID(VehicleSelected);

			if(PlayerPrefs.GetInt("Weapon:" + weaponSelected + " unlocked.") == 0)
			{
				PlayerPrefs.SetInt("Weapon:" + weaponSelected + " unlocked.", 1);
			}
			
			if(PlayerPrefs.GetInt("Vehicle:" + vehicleSelected + " unlocked.") == 0)
			{
				PlayerPrefs.SetInt("Vehicle:" + vehicleSelected + " unlocked.", 1);
			}
		}
		
		// Specials are restored before the loadout pictures refresh so the slots match the saved
		// codes.
		InitializeSpecials();
		
		for (int i = 0; i < LoadOutItems.Length; i++)
		{
			
			LoadOutItems[i].CheckEquippedItem();
		}

		// The specials panel state starts on ammo, code 1.
		equipSpecialNumber = 1;
		SpecialSelected = ESpecial.AMMO;
		// Shows the model and writes Preferences:Vehicle through ActivateVehicle.
		ActivateVehicle(VehicleSelected);
		string vehicleSelectedID = GetVehicleID(VehicleSelected);
		//Stupid cast because you did it wrong.
		Fighter selectedVehicle = BaseGlobals.GetVehicleInfo(vehicleSelectedID) as Fighter;

		//// Save the equipped vehicle
		int weaponpointer = PlayerPrefs.GetInt("Stat:" + vehicleSelectedID + ":Weapons");
		int fuelpointer = PlayerPrefs.GetInt("Stat:" + vehicleSelectedID + ":Fuel");
		int armorpointer = PlayerPrefs.GetInt("Stat:" + vehicleSelectedID + ":Armor");
		
		
		// The equipped stats are cached as in EquipVehicle and EquipWeapon, so the static values
		// are set even if the garage is never opened.
		PlayerPrefs.SetInt ("Preferences:EquippedVehicle", (int)VehicleSelected);
		EquippedVehicleFuel = selectedVehicle.fuelLevel[fuelpointer];
		EquippedVehicleAmmo = selectedVehicle.weaponLevel[weaponpointer];
		EquippedVehicleArmor = selectedVehicle.armorLevel[armorpointer];
		
		string WeaponID = GetWeaponID(WeaponSelected);
		
		PlayerStats Player = MissionGlobals.GetPlayerInfo(WeaponID);
		
		PlayerPrefs.SetInt ("Preferences:EquippedWeapon", (int)WeaponSelected);
		int ratepointer = PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Rate");
		int ammopointer = PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Ammo");
		int damagepointer = PlayerPrefs.GetInt("Weapon:" + WeaponID + ":Damage");
		EquippedWeaponFireRate = Player.shootingRate[ratepointer];
		EquippedWeaponClipCount = Player.numClips[ammopointer];
		EquippedWeaponDamage = Player.shootingDamage[damagepointer];
		
		// A first run gets 1000 credits, or debugCredits when useDebugCredits is set; an existing
		// wallet is left as it is.
		if (!PlayerPrefs.HasKey("UserStats:Wallet"))
		{
			if (this.useDebugCredits)
			{
				PlayerPrefs.SetInt("UserStats:Wallet", debugCredits);
			}
			else
			{
				PlayerPrefs.SetInt("UserStats:Wallet", 1000);
			}
			
			this.textWallet.Text = PlayerPrefs.GetInt("UserStats:Wallet").ToString();
		}
	}


	/// <summary>
	/// A delay and populator
	/// </summary>
	/// <returns>
	/// The IEnumerator to wait
	/// </returns>
	/// <param name='level'>
	/// The level to list
	/// </param>
	private IEnumerator DelayBringInMissionDetails (GameLevelNode level) 
	{
		// Waits 0.2 seconds before filling the mission panel.
		yield return new WaitForSeconds(0.2f);
		this.BringInMissionDetails(level);
	}
	
	private void BringInMissionDetails (GameLevelNode level) 
	{
		// Fills the mission panel for the given node, brings it in and moves to CONFIRMLEVEL.
		this.textLevelName.Text = level.name;
		if (level.type == MissionType.REGULAR_SURFACE)
		{
			this.textLevelDifficulty.Text = "Clear the surface for the mining crew to come in.";
		}
		else if (level.type == MissionType.SURVIVE_SURFACE)
		{
			this.textLevelDifficulty.Text = "Survive as long as you can!";
		}	
		else if (level.type == MissionType.REGULAR_HIVE)
		{
			this.textLevelDifficulty.Text = "Clear the Hive or else the bugs will borrow into a colony.";
		}
		else if (level.type == MissionType.SURVIVE_HIVE)
		{
			this.textLevelDifficulty.Text = "Survive if you can!";
		}
		else if (level.type == MissionType.BOSS)
		{
			this.textLevelDifficulty.Text = "Destroy the giant thing!.";
		}
		
		
		// display rewards accordingly
		if (level.type == MissionType.REGULAR_SURFACE || level.type == MissionType.REGULAR_HIVE || level.type == MissionType.BOSS)
		{
			// Raids, defends and bosses show the node's fixed credit and gem rewards; survival
			// missions show a per-wave range instead.
			this.RegularRewards.SetActive(true);
			this.SurvivalRewards.SetActive(false);
			this.textLevelCreditReward.Text = level.rewardCredit + "\nCredits";
			this.textLevelGemReward.Text = level.rewardGem + "\nGems";
		}
		else
		{
			this.RegularRewards.SetActive(false);
			this.SurvivalRewards.SetActive(true);

			// The minimum per wave is day plus 2, clamped to 1 to 17, times 10; for example day 3
			// gives 50 and day 20 gives 170. The maximum shown is fixed at 1010.
			int min = UnityEngine.Mathf.Clamp(PlayerPrefs.GetInt("MissionSuccess") + 2, 1, 17) * 10;
			int max = 1000 + 10;
			this.textSurvivalCreditReward.Text = min + "-" + max + " credits per wave.";
			this.textSurvivalGemReward.Text = "Increasing Gem reward per wave.";
		}
		
		// Reads m_currentSelectedLevel rather than the parameter, so HighlightLevel sets it before
		// calling this.
		GameType = this.m_currentSelectedLevel.type;
		this.panelManager.Dismiss();
		this.missionPanelManager.BringIn("MissionDetails Panel");
		// Changes the texture on the shared material, which affects every renderer that uses it.
		this.missionDetailsMaterial.SetTexture("_MainTex", level.descriptionImage);
		
		this.ChangeState(EMenuState.CONFIRMLEVEL);
	}
	
	
	/// <summary>
	/// Starts the mission
	/// </summary>
	private void BeginMission () 
	{
		/////// last chance to set up any global data before mission begin
		int levelToLoad = 1;
		
		//Holds the wave Data for the mission being played/
		LoadingSceneController.LevelToLoad = m_currentSelectedLevel.levelToLoad;
		// SetCurrentLevel receives 1, while the node's own levelToLoad goes to
		// LoadingSceneController.
		MissionGlobals.SetCurrentLevel(levelToLoad);
		//Now holds the reward data for the mission being played.
		GUIControllerGarage.RewardForMission = m_currentSelectedLevel.rewardCredit;
		// The rewards are copied into statics so they are still available after this scene
		// unloads.
		GUIControllerGarage.GemRewardForMission = m_currentSelectedLevel.rewardGem;
		// Cleared so the next map visit waits for SetActiveMissions to compute a new look point.
		GUIControllerGarage.MapCameraPointReady = false;
		
		// load mission scene async
		Application.LoadLevel("UI_LoadLevel");
	}
	
	private void CheckFreeVehicleUnlock()
	{
		// Awards each due free vehicle by setting its unlocked flag, showing its model and the
		// unlock panel, and typing out its description. The checks run Spiker, Warrior, Spacer;
		// when more than one is due in a call, each flag is set and the later award's name and
		// model replace the earlier one's.
		this.textFreeVehicleDescription.Text = string.Empty;

		Debug.Log("Checking what vehicle to unlock.");
		if(PlayerPrefs.GetInt("MissionSuccess")
		   >= 6 && PlayerPrefs.GetInt("Vehicle:Spiker unlocked.") == 0)
		{
			string spikerVehicle = GetVehicleID(EVehicle.SPIKER);
			// GetVehicleID returns the same Spiker key as the outer test, so this repeats that
			// check.
			if(PlayerPrefs.GetInt("Vehicle:" + spikerVehicle + " unlocked.") == 0)
			{
				Debug.Log ("Unlocked Spiker");
				PlayerPrefs.SetInt("Vehicle:" + spikerVehicle + " unlocked.", 1);
				
				textFreeVehicleName.Text = "Spiker Unlocked!";
				string textDescription = "Congratulations you've just unlocked the Spiker hovercraft for defeating your first giant beetle.";
				freeSpiker.SetActive(true);
				freeWarrior.SetActive(false);
				freeSpacer.SetActive(false);
				StartCoroutine("TypeMessage", textDescription);

				this.panelManager.BringIn("VehicleUnlock Panel");
				this.audioUnlockVehicle.Play();
			}
		}
		
		if(PlayerPrefs.GetInt("MissionSuccess")
		   >= 16 && PlayerPrefs.GetInt("Vehicle:Warrior unlocked.") == 0)
		{
			string warriorVehicle = GetVehicleID(EVehicle.WARRIOR);
			if(PlayerPrefs.GetInt("Vehicle:" + warriorVehicle + " unlocked.") == 0)
			{
				Debug.Log ("Unlocked Warrior");
				PlayerPrefs.SetInt("Vehicle:" + warriorVehicle + " unlocked.", 1);
				
				textFreeVehicleName.Text = "Warrior Unlocked!";
				string textDescription = "Congratulations you've just unlocked the Warrior hovercraft for defeating your third giant beetle.";
				freeSpiker.SetActive(false);
				freeWarrior.SetActive(true);
				freeSpacer.SetActive(false);
				StartCoroutine("TypeMessage", textDescription);

				this.panelManager.BringIn("VehicleUnlock Panel");
				this.audioUnlockVehicle.Play();
			}
		}
		
		// Level 12 or above qualifies here, while MissionToMainMenu routes here only when the
		// level is exactly 12.
		if(PlayerPrefs.GetInt("Player:Level") >= 12 && PlayerPrefs.GetInt("Vehicle:Spacer unlocked.") == 0)
		{
			string spacerVehicle = GetVehicleID(EVehicle.SPACER);
			if(PlayerPrefs.GetInt("Vehicle:" + spacerVehicle + " unlocked.") == 0)
			{
				Debug.Log ("Unlocked Spacer");
				PlayerPrefs.SetInt("Vehicle:" + spacerVehicle + " unlocked.", 1);
				
				textFreeVehicleName.Text = "Spacer Unlocked!";
				string textDescription = "Congratulations you've just unlocked the Spacer for reaching level 12.";
				freeSpiker.SetActive(false);
				freeWarrior.SetActive(false);
				freeSpacer.SetActive(true);
				StartCoroutine("TypeMessage", textDescription);

				this.panelManager.BringIn("VehicleUnlock Panel");
				this.audioUnlockVehicle.Play();
			}
		}
	}

	/// <summary>
	/// Types the text in in a loop
	/// </summary>
	/// <param name="messageText">
	/// The text to type.
	/// </param>
	private IEnumerator TypeMessage(string messageText)
	{
		// Reveals one more character per step, from 0 to the full length, waiting 1 divided by the
		// length each time, so the whole message takes about one second; for example 100
		// characters wait 0.01 seconds each.
		this.textFreeVehicleDescription.Text = string.Empty;

		float length = messageText.Length;
		float waitTime = 1.0f / length;

		for(int i = 0; i <= messageText.Length; i++)
		{
			this.textFreeVehicleDescription.Text = messageText.Substring(0, i);
			yield return new WaitForSeconds(waitTime);
		}

	}
	
	/// <summary>
	/// Called when a level is highlighted, call the appropriate mission detail panel
	/// </summary>
	/// <param name='level'>
	/// the mission that's being highlighted
	/// </param>
	public void HighlightLevel (GameLevelNode level) 
	{
		// Nodes that cannot be selected are ignored; otherwise the node becomes current before
		// BringInMissionDetails, which reads it for GameType.
		if (level.CanSelect)
		{
			this.m_currentSelectedLevel = level;
			this.m_currentSelectedLevel.SelectMission();
			this.BringInMissionDetails(level);
			this.audioSelectMissionSFX.Play();
		}
	}


}

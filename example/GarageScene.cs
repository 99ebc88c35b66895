// Console host of the garage scene. It builds the scene as the scene file would, runs it on the
// engine stand-in's clock and plays typed commands on it as the GUI kit's buttons and the map's
// clicks would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class GarageScene
{
	/// <summary>
	/// How many elements each array field of the scene holds.
	/// </summary>
	private static readonly string[] ArraySizes = { "LoadOutItems:6", "equipText:4", "hiveLevels:3", "surfaceLevels:3" };

	private static readonly string[] FPSSpecialPictures = { "Empty", "Ammo", "Bomb", "Medkit", "O2" };
	private static readonly string[] VehicleSpecialPictures = { "Empty", "Ammo", "Gas", "Missile", "HeatSeeker" };

	/// <summary>
	/// The pictures of each loadout slot: vehicles, weapons, two FPS specials, two vehicle specials.
	/// </summary>
	private static readonly string[][] SlotPictures =
	{
		Enum.GetNames(typeof(EVehicle)),
		Enum.GetNames(typeof(EWeapon)),
		FPSSpecialPictures,
		FPSSpecialPictures,
		VehicleSpecialPictures,
		VehicleSpecialPictures
	};

	/// <summary>
	/// The garage's buttons, by the command each sends: the command, the panel of
	/// vehicleStatsPanelManager it sits on (any if empty), then the garage's fields of the button
	/// and of the section it sits in. A button sends nothing while disabled or hidden.
	/// </summary>
	private static readonly string[] Buttons =
	{
		"Unlock Vehicle||buttonUnlockVehicle|vehicleLockedMiddle",
		"Unlock Weapon||weaponUnlockButton|WeaponLockedMiddle",
		"EquipVehicle||equipVehicleButton",
		"EquipWeapon||equipWeaponButton",
		"ToUpgradeVehicleStat Weapons||buttonUpgradeWeapons",
		"ToUpgradeVehicleStat Armor||buttonUpgradeArmor",
		"ToUpgradeVehicleStat Fuel||buttonUpgradeFuel",
		"ToUpgradeWeaponStat Ammo||buttonUpgradeAmmo",
		"ToUpgradeWeaponStat Rate||buttonUpgradeFireRate",
		"ToUpgradeWeaponStat Damage||buttonUpgradeDamage",
		"EquipSpecial|FPSSpecialSelection Panel|equipFPSSpecialButton",
		"EquipSpecial|VehicleSpecialSelection Panel|equipVSpecialButton"
	};

	/// <summary>
	/// Builds the scene on a fresh clock, starting from the save at savePath (none if null), and
	/// runs it for a second, so the garage has started and opened the map.
	/// </summary>
	public static GUIControllerGarage Build(string savePath)
	{
		SceneClock.Reset();
		Application.quitting = false;
		Application.loadedLevelName = null;
		PlayerPrefs.Open(savePath);
		GUIControllerGarage garage = new GameObject("Garage").AddComponent<GUIControllerGarage>();
		Fill(garage, "");
		for (int i = 0; i < garage.LoadOutItems.Length; i++)
		{
			ItemPictures slot = garage.LoadOutItems[i];
			slot.slot = i;
			slot.pictures = SlotPictures[i].Select(p => new GameObject(slot.name + " " + p)).ToArray();
		}
		// Each node stands at its own place on the map, two units apart.
		int place = 0;
		foreach (GameLevelNode node in garage.hiveLevels.Concat(garage.surfaceLevels))
		{
			node.levelToLoad = node.name;
			node.transform.position = new Vector3(2 * place++, 0, 0);
		}
		// The prefab carries the label its message is shown on.
		garage.onScreenMsgPrefab.gameObject.AddComponent<SpriteText>();
		SceneClock.Advance(1);
		return garage;
	}

	/// <summary>
	/// Fills each empty public field of the behaviour with an object of its type named after the
	/// field after the prefix, and the fields of each behaviour made so in turn. A plain object of
	/// a field, such as a model or a callout, starts hidden until the garage shows it.
	/// </summary>
	private static void Fill(MonoBehaviour behaviour, string prefix)
	{
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(behaviour) != null) { continue; }
			if (field.FieldType.IsArray)
			{
				string size = ArraySizes.FirstOrDefault(s => s.StartsWith(field.Name + ":"));
				if (size == null) { continue; }
				Array array = Array.CreateInstance(field.FieldType.GetElementType(), int.Parse(size.Split(':')[1]));
				for (int i = 0; i < array.Length; i++) { array.SetValue(Make(field.FieldType.GetElementType(), prefix + field.Name + " " + (i + 1)), i); }
				field.SetValue(behaviour, array);
			}
			else
			{
				object made = Make(field.FieldType, prefix + field.Name);
				field.SetValue(behaviour, made);
				if (made is GameObject) { ((GameObject)made).SetActive(false); }
			}
		}
	}

	private static object Make(Type type, string name)
	{
		if (type == typeof(GameObject)) { return new GameObject(name); }
		if (typeof(Component).IsAssignableFrom(type))
		{
			Component component = new GameObject(name).AddComponent(type);
			if (component is MonoBehaviour) { Fill((MonoBehaviour)component, name + " "); }
			return component;
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
		{
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		return null;
	}

	/// <summary>
	/// Plays one command: "wait SECONDS" runs the clock, "click hive|surface N" clicks a map node,
	/// "slide music|sfx VALUE" moves an options slider, and anything else is a handler of the
	/// garage with its optional argument, sent by name as a button sends it.
	/// </summary>
	public static void Play(GUIControllerGarage garage, string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0])
		{
		case "":
			break;
		case "wait":
			SceneClock.Advance(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "click":
			string[] node = argument.Split(' ');
			GameLevelNode[] nodes = node[0] == "hive" ? garage.hiveLevels : garage.surfaceLevels;
			nodes[int.Parse(node[1]) - 1].SendMessage("OnMouseUpAsButton");
			break;
		case "slide":
			string[] slide = argument.Split(' ');
			bool music = slide[0] == "music";
			(music ? garage.sliderMusicVolume : garage.sliderSFXVolume).Value = float.Parse(slide[1], System.Globalization.CultureInfo.InvariantCulture);
			garage.SendMessage(music ? "AdjustMusicVolume" : "AdjustSFXVolume");
			break;
		default:
			string command = argument == null ? words[0] : words[0] + " " + argument;
			if (!Available(garage, command))
			{
				Console.Out.WriteLine("the button of " + command + " is not available");
				break;
			}
			garage.SendMessage(words[0], argument);
			break;
		}
	}

	/// <summary>
	/// True unless a garage button sends the command and none that does is on its panel, shown
	/// and enabled.
	/// </summary>
	private static bool Available(GUIControllerGarage garage, string command)
	{
		string[][] buttons = Buttons.Select(b => b.Split('|')).Where(b => b[0] == command).ToArray();
		return buttons.Length == 0 || buttons.Any(b => (b[1] == "" || b[1] == garage.vehicleStatsPanelManager.CurrentPanel) && b.Skip(2).All(f => Shown(garage.GetType().GetField(f).GetValue(garage))));
	}

	private static bool Shown(object part)
	{
		UIButton button = part as UIButton;
		return button != null ? button.controlIsEnabled && button.gameObject.activeSelf : ((GameObject)part).activeSelf;
	}

	/// <summary>
	/// True once the garage has quit or loaded another level.
	/// </summary>
	public static bool Ended
	{
		get { return Application.quitting || Application.loadedLevelName != null; }
	}
}

/*
 * Exercises the main menu, options, reset, exit and the post-mission flow through the same command
 * interface, checking panels, volumes, saved keys and the static end flag. Options work as a
 * toggle that leaves the menu state alone, reset clears progress back to starting values, and
 * returning from a mission can award a free vehicle after a delay, depending on day, level and
 * what is already unlocked.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void OptionVolumesAreShownChangedAndKept()
	{
		GUIControllerGarage garage = Scene.Start("Options:MusicVolume=0.3");
		garage.Play("ToMainMenu", "ToOptions");
		Assert.Equal("Options Panel", garage.panelManager.CurrentPanel);
		// Music volume comes from the save; SFX volume, absent from the save, reads 1.
		Assert.Equal(0.3f, garage.sliderMusicVolume.Value);
		Assert.Equal(1f, garage.sliderSFXVolume.Value);

		// A second ToOptions while the Options panel is open closes it back to the main menu,
		// keeping the slider values.
		garage.Play("slide music 0.6", "slide sfx 0.2", "ToOptions");
		Assert.Equal(0.6f, SoundManager.GetMusicVolume());
		Assert.Equal(0.2f, SoundManager.GetSFXVolume());
		Assert.Equal("MainMenu Panel", garage.panelManager.CurrentPanel);

		// Opening and closing options from the garage leaves the menu state at GARAGE.
		garage.Play("ToGarage", "ToOptions", "ToOptions");
		Assert.Equal(EMenuState.GARAGE, garage.eMenuState);
	}

	[Fact]
	public void ResetStartsTheGameOver()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=9", "UserStats:Wallet=50", "UserStats:Gems=4", "Options:MusicVolume=0.3",
			"Preferences:SpecialItemF:1=1", "Special:Ammo purchased.=1", "Vehicle:Buzzard unlocked.=1");
		garage.Play("ToOptions", "ToConfirmReset");
		Assert.Equal("ConfirmReset Panel", garage.panelManager.CurrentPanel);

		// Reset sets the wallet to 1000, gems and days to 0 and music volume to 1, clears unlock
		// flags and stays on the Options panel.
		string reset = garage.Play("ConfirmReset");
		Assert.Contains("Game Progress Reset", reset);
		Assert.Equal("1000", garage.textWallet.Text);
		Assert.Equal("0", garage.textGems.Text);
		Assert.Equal("0", garage.daysSurvived.Text);
		Assert.Equal(1f, SoundManager.GetMusicVolume());
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle:Buzzard unlocked."));
		Assert.Equal("Options Panel", garage.panelManager.CurrentPanel);

		// The first purchase after reset shows a count of 1.
		garage.Play("ToGarage", "ToEquipment FPS Special1", "BuySpecial");
		Assert.Equal("You have 1", garage.specialFPSCost.Text);
	}

	[Fact]
	public void ExitAsksThenQuits()
	{
		GUIControllerGarage garage = Scene.Start();
		garage.Play("ToExit");
		Assert.Equal("ConfirmExit Panel", garage.panelManager.CurrentPanel);
		// Asking to exit only shows the confirmation; the scene ends only on ToQuitApplication,
		// which prints a quit line.
		Assert.False(GarageScene.Ended);

		Assert.Contains("quit", garage.Play("ToQuitApplication"));
		Assert.True(GarageScene.Ended);
	}

	[Theory]
	[InlineData("MissionSuccess=6", "Spiker")]
	[InlineData("MissionSuccess=16\nVehicle:Spiker unlocked.=1", "Warrior")]
	[InlineData("Player:Level=12", "Spacer")]
	public void FreeVehicleIsAwardedOnReturnFromAMission(string progress, string vehicle)
	{
		// Theory data joins several save lines with newlines, so they are split back into separate
		// keys here.
		GUIControllerGarage garage = Scene.Start(progress.Split('\n'));
		// The award is not granted at once; only after five seconds of waiting does the unlock
		// flag appear.
		garage.Play("MissionToMainMenu");
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle:" + vehicle + " unlocked."));

		garage.Play("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:" + vehicle + " unlocked."));
		Assert.Equal(vehicle + " Unlocked!", garage.textFreeVehicleName.Text);
		Assert.Equal("VehicleUnlock Panel", garage.panelManager.CurrentPanel);
		Assert.EndsWith(".", garage.textFreeVehicleDescription.Text);
		// Day 6 awards Spiker; day 16 with Spiker owned awards Warrior; level 12 awards Spacer,
		// and the Spiker model shows only for Spiker.
		Assert.True(garage.freeSpiker.activeSelf == (vehicle == "Spiker"));
	}

	[Fact]
	public void NoAwardDueReturnsToTheMainMenu()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=6", "Vehicle:Spiker unlocked.=1", "Player:Level=13");
		// With Spiker owned and level 13 no award is due, so after the wait the main menu returns
		// and the mission panel opened by the hive clicks is closed.
		garage.Play("click hive 1", "click hive 2", "click hive 3", "MissionToMainMenu", "wait 2");

		Assert.Equal("MainMenu Panel", garage.panelManager.CurrentPanel);
		Assert.Null(garage.missionPanelManager.CurrentPanel);
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle:Spacer unlocked."));
	}

	[Fact]
	public void IdsNameEveryItemAndFallBack()
	{
		Assert.Equal("Shotgun", GUIControllerGarage.GetWeaponID(EWeapon.ASSAULT2));
		// Unknown or NONE values fall back to Assault and Hovercraft, so every enum value resolves
		// to an info entry.
		Assert.Equal("Assault", GUIControllerGarage.GetWeaponID(EWeapon.NONE));
		Assert.Equal("Road Warrior", GUIControllerGarage.GetVehicleID(EVehicle.ROAD_WARRIOR));
		Assert.Equal("Hovercraft", GUIControllerGarage.GetVehicleID(EVehicle.NONE));
		foreach (EVehicle vehicle in System.Enum.GetValues(typeof(EVehicle)))
		{
			Assert.IsType<Fighter>(BaseGlobals.GetVehicleInfo(GUIControllerGarage.GetVehicleID(vehicle)));
		}
		foreach (EWeapon weapon in System.Enum.GetValues(typeof(EWeapon)))
		{
			Assert.NotNull(MissionGlobals.GetPlayerInfo(GUIControllerGarage.GetWeaponID(weapon)));
		}
		Assert.Equal(EVehicleStat.ARMOR, GUIControllerGarage.ToEVehicleStat("Armor"));
		// A stat name with no match maps to NONE.
		Assert.Equal(EVehicleStat.NONE, GUIControllerGarage.ToEVehicleStat("Speed"));
	}
}

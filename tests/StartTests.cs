/*
 * Checks how the garage starts from a missing or saved game and how the day sets up the mission
 * map, rewards and menu moves. Tests share PlayerPrefs, one temporary save path and static fields
 * of GUIControllerGarage, so the assembly turns off parallel runs. A missing save yields day 1,
 * 1000 credits and the starter Hovercraft with Assault1; saved keys restore wallet, gems, loadout
 * and specials.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void FreshSaveStartsOnDayOneWithStarterLoadout()
	{
		// A temporary name is created and deleted so Build sees a path with no save file.
		string save = Path.GetTempFileName();
		File.Delete(save);
		GUIControllerGarage garage = GarageScene.Build(save);

		Assert.Equal("1000", garage.textWallet.Text);
		Assert.Equal("1", garage.daysSurvived.Text);
		Assert.Equal(EVehicle.HOVERCRAFT, GUIControllerGarage.VehicleEquipped);
		Assert.Equal(EWeapon.ASSAULT1, GUIControllerGarage.WeaponEquipped);
		Assert.Equal("DayProgress Panel", garage.panelManager.CurrentPanel);
		Assert.True(garage.LoadOutItems[0].pictures[(int)EVehicle.HOVERCRAFT].activeSelf);

		// Saving and rebuilding shows that the first start writes the starter vehicle's unlock
		// flag.
		PlayerPrefs.Save();
		GarageScene.Build(save);
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:Hovercraft unlocked."));
		File.Delete(save);
	}

	[Fact]
	public void SavedGameRestoresWalletLoadoutAndSpecials()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=4", "UserStats:Wallet=500", "UserStats:Gems=7",
			"Preferences:EquippedVehicle=" + (int)EVehicle.BUZZARD, "Preferences:EquippedWeapon=" + (int)EWeapon.SMG,
			"Preferences:SpecialItemF:1=2", "Special:Bomb purchased.=1");

		Assert.Equal("500", garage.textWallet.Text);
		Assert.Equal("7", garage.textGems.Text);
		Assert.Equal("4", garage.daysSurvived.Text);
		Assert.Equal(EVehicle.BUZZARD, GUIControllerGarage.VehicleEquipped);
		// Fuel and clip counts come from the first entry of each info array; the Buzzard check
		// yields -1 if the entry is not a Fighter.
		Assert.Equal(BaseGlobals.GetVehicleInfo("Buzzard") is Fighter f ? f.fuelLevel[0] : -1, GUIControllerGarage.EquippedVehicleFuel);
		Assert.Equal(MissionGlobals.GetPlayerInfo("SMG").numClips[0], GUIControllerGarage.EquippedWeaponClipCount);
		Assert.True(garage.LoadOutItems[2].pictures[2].activeSelf);
		Assert.False(garage.equipText[0].activeSelf);
		// Slot 1 holding value 2 with Bomb purchased shows loadout picture 2, hides equip text 0
		// and counts one bomb.
		Assert.Equal(1, GUIControllerGarage.equippedBombCount);
	}

	[Theory]
	[InlineData(3, 2, 2, 0)]
	[InlineData(5, 2, 0, 1)]
	[InlineData(4, 2, 1, 0)]
	public void DayDecidesTheMissions(int day, int survival, int regular, int boss)
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=" + day);
		GameLevelNode[] nodes = garage.hiveLevels.Concat(garage.surfaceLevels).ToArray();

		Assert.Equal(survival, Scene.Shown(nodes, n => n.SurvivalCallout));
		Assert.Equal(regular, Scene.Shown(nodes, n => n.RegularCallout));
		Assert.Equal(boss, Scene.Shown(nodes, n => n.BossCallout));
		// Selectable nodes are exactly those with a shown callout, and one survival mission is
		// always among the hive nodes.
		Assert.Equal(survival + regular + boss, nodes.Count(n => n.CanSelect));
		Assert.Equal(1, Scene.Shown(garage.hiveLevels, n => n.SurvivalCallout));
		Assert.True(GUIControllerGarage.MapCameraPointReady);
		Vector3 sum = nodes.Where(n => n.CanSelect).Aggregate(Vector3.zero, (s, n) => s + n.transform.position);
		// The map camera looks at the mean position of the selectable nodes: on day 5 the x of
		// three nodes is summed and divided by 3.
		Assert.Equal((sum / (survival + regular + boss)).x, GUIControllerGarage.MapCameraLookAtPoint.x, 3);
	}

	[Fact]
	public void RewardsFallInTheRangesTheMissionPanelShows()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=5");
		// Two hundred draws sample the random ranges; credits for day 5 stay within 70 to 1010 and
		// gems within 1 to 3.
		for (int i = 0; i < 200; i++)
		{
			int credits = garage.RandomCredit(5);
			Assert.InRange(credits, 70, 1010);
			Assert.InRange(garage.RandomGems(), 1, 3);
		}
		GameLevelNode bossNode = garage.surfaceLevels.Single(n => n.type == MissionType.BOSS);
		// The boss credit bounds are twice the low and three times the high bound of a regular
		// draw.
		Assert.InRange(bossNode.rewardCredit, 140, 3030);
		Assert.InRange(bossNode.rewardGem, 3, 15);
	}

	[Fact]
	public void MenusMoveBetweenMapGarageAndMainMenu()
	{
		GUIControllerGarage garage = Scene.Start();

		garage.Play("ToMainMenu");
		Assert.Equal(EMenuState.MAIN, garage.eMenuState);
		Assert.Equal("MainMenu Panel", garage.panelManager.CurrentPanel);

		garage.Play("ToGarage");
		Assert.Equal(EMenuState.GARAGE, garage.eMenuState);
		Assert.Equal("FPSLoadOut Panel", garage.vehicleStatsPanelManager.CurrentPanel);
		Assert.True(garage.cameraGarage.gameObject.activeSelf);
		Assert.False(garage.mapSection.activeSelf);

		// Going to the map shows the main menu panel, clears the stats panel and swaps the garage
		// section for the map section.
		garage.Play("ToMap");
		Assert.Equal("MainMenu Panel", garage.panelManager.CurrentPanel);
		Assert.Null(garage.vehicleStatsPanelManager.CurrentPanel);
		Assert.True(garage.mapSection.activeSelf);
		Assert.False(garage.garageSection.activeSelf);
	}

	[Fact]
	public void ClickingAMissionShowsItsDetailsAndIdleNodesAreIgnored()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=3");
		GameLevelNode raid = garage.hiveLevels.Single(n => n.type == MissionType.REGULAR_HIVE);
		GameLevelNode idle = garage.hiveLevels.Single(n => !n.CanSelect);
		GameLevelNode survival = garage.surfaceLevels.Single(n => n.type == MissionType.SURVIVE_SURFACE);

		// Click commands take 1-based node positions; an unselectable node prints nothing and
		// opens no panel.
		Assert.Equal("", garage.Play("click hive " + (System.Array.IndexOf(garage.hiveLevels, idle) + 1)));

		string shown = garage.Play("click hive " + (System.Array.IndexOf(garage.hiveLevels, raid) + 1));
		Assert.Equal(raid.name, garage.textLevelName.Text);
		// The credit reward is shown with a newline before Credits, and selection prints the
		// mission sound.
		Assert.Equal(raid.rewardCredit + "\nCredits", garage.textLevelCreditReward.Text);
		Assert.True(garage.RegularRewards.activeSelf);
		Assert.Equal("MissionDetails Panel", garage.missionPanelManager.CurrentPanel);
		Assert.Contains("sound audioSelectMissionSFX", shown);

		garage.Play("click surface " + (System.Array.IndexOf(garage.surfaceLevels, survival) + 1));
		Assert.True(garage.SurvivalRewards.activeSelf);
		// Survival missions show a per-wave credit range instead of a single reward and set the
		// static game type.
		Assert.Equal("50-1010 credits per wave.", garage.textSurvivalCreditReward.Text);
		Assert.Equal(MissionType.SURVIVE_SURFACE, GUIControllerGarage.GameType);
	}

	[Fact]
	public void StartingAMissionCarriesItsRewardsIntoTheLoadedLevel()
	{
		GUIControllerGarage garage = Scene.Start("MissionSuccess=3");
		GameLevelNode raid = garage.hiveLevels.Single(n => n.type == MissionType.REGULAR_HIVE);
		// Starting a mission loads the loading level, ends the scene and copies the node's level,
		// credit and gem rewards into statics.
		garage.Play("click hive " + (System.Array.IndexOf(garage.hiveLevels, raid) + 1), "ToMission");

		Assert.Equal("UI_LoadLevel", Application.loadedLevelName);
		Assert.True(GarageScene.Ended);
		Assert.Equal(raid.levelToLoad, LoadingSceneController.LevelToLoad);
		Assert.Equal(raid.rewardCredit, GUIControllerGarage.RewardForMission);
		Assert.Equal(raid.rewardGem, GUIControllerGarage.GemRewardForMission);
		Assert.Equal(MissionType.REGULAR_HIVE, GUIControllerGarage.GameType);
		// Leaving for a mission clears the ready flag, so the map camera point is computed again
		// on return.
		Assert.False(GUIControllerGarage.MapCameraPointReady);
	}
}

/*
 * Drives the garage with scripted commands against a save written by Scene.Start, then checks
 * widget text, active objects, PlayerPrefs keys and the static equipped-item fields. Within a
 * test, chained Play calls share state, so later steps see the wallet, gems and unlock flags left
 * by earlier ones. Together the tests pin down the unlock gates, the way each currency is charged,
 * stat upgrade costs and how owned special counts drive the equip buttons.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
	[Fact]
	public void VehicleIsInspectedUnlockedUpgradedAndEquipped()
	{
		// Day 2 is enough to make Buzzard unlockable; with 1000 credits the 800 price is
		// affordable.
		GUIControllerGarage garage = Scene.Start("MissionSuccess=2", "UserStats:Wallet=1000");
		garage.Play("ToGarage", "ToEquipment Vehicle", "ToInspectVehicle Buzzard", "wait 0.5");
		Assert.Equal("Buzzard", garage.textVehicleName.Text);
		Assert.True(garage.garageHovercraft_Buzzard.activeSelf);
		Assert.True(garage.vehicleLockedMiddle.activeSelf);
		// The locked overlay and the credit price show before purchase; after unlocking, 1000 -
		// 800 leaves the 200 checked below.
		Assert.Equal("800 : Credits", garage.textVehicleUnlockCost.Text);

		// Play returns everything printed during the commands, so the unlock message is read from
		// that output.
		string unlocked = garage.Play("Unlock Vehicle");
		Assert.Equal("200", garage.textWallet.Text);
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:Buzzard unlocked."));
		Assert.True(garage.equipVehicleButton.activeSelf);
		Assert.Contains("Vehicle Unlocked!", unlocked);

		// The button text is the price of the next weapons level: 200 - 156 = 44 credits remain,
		// and the next level then costs 195.
		Assert.Equal("156", garage.buttonUpgradeWeapons.Text);
		garage.Play("ToUpgradeVehicleStat Weapons");
		Assert.Equal(44, PlayerPrefs.GetInt("UserStats:Wallet"));
		Assert.Equal(1, PlayerPrefs.GetInt("Stat:Buzzard:Weapons"));
		Assert.Equal("195", garage.buttonUpgradeWeapons.Text);
		Assert.Equal("186", garage.buttonUpgradeArmor.Text);

		// Equipping copies the vehicle's figures into statics; ammo comes from weaponLevel[1]
		// because the Weapons stat now stands at 1.
		garage.Play("EquipVehicle");
		Fighter buzzard = (Fighter)BaseGlobals.GetVehicleInfo("Buzzard");
		Assert.Equal(EVehicle.BUZZARD, GUIControllerGarage.VehicleEquipped);
		Assert.Equal(buzzard.weaponLevel[1], GUIControllerGarage.EquippedVehicleAmmo);
		// Loadout slot 0 shows only the picture of the equipped vehicle, indexed by its EVehicle
		// value.
		Assert.True(garage.LoadOutItems[0].pictures[(int)EVehicle.BUZZARD].activeSelf);
		Assert.False(garage.LoadOutItems[0].pictures[(int)EVehicle.HOVERCRAFT].activeSelf);
	}

	[Fact]
	public void EquippedVehicleOpensWithItsOwnStats()
	{
		// The save already equips and unlocks Road Warrior, so opening the vehicle screen should
		// show it rather than the starter craft.
		GUIControllerGarage garage = Scene.Start("Preferences:EquippedVehicle=" + (int)EVehicle.ROAD_WARRIOR, "Vehicle:Road Warrior unlocked.=1");
		garage.Play("ToGarage", "ToEquipment Vehicle");

		Assert.Equal(0.4f, garage.barSpeed.Value);
		Assert.Equal("Seekers", garage.special1.Text);
		Assert.Equal("Road Warrior", garage.textVehicleName.Text);
		Assert.True(garage.garageGAV_RoadWarrior.activeSelf);
	}

	[Theory]
	[InlineData("Needle", "MissionSuccess=7", "Reach day 10", false)]
	[InlineData("Frontal", "Player:Level=3", "Get to level 4", false)]
	[InlineData("Buzzard", "MissionSuccess=2", "800 : Credits", true)]
	public void UnlockIsGatedByDayAndLevel(string vehicle, string progress, string shown, bool enabled)
	{
		// The large wallet keeps money from being the limit, so only the day or level requirement
		// can decide the text and the button state.
		GUIControllerGarage garage = Scene.Start(progress, "UserStats:Wallet=100000");
		garage.Play("ToGarage", "ToEquipment Vehicle", "ToInspectVehicle " + vehicle);

		// Unmet gates replace the price with the requirement and disable the button; only the
		// Buzzard case at day 2 shows a price.
		Assert.Equal(shown, garage.textVehicleUnlockCost.Text);
		Assert.Equal(enabled, garage.buttonUnlockVehicle.controlIsEnabled);
	}

	[Fact]
	public void DisabledUnlockButtonSendsNothing()
	{
		// With no saved progress the day gate for Buzzard is unmet, so the unlock button stays
		// disabled.
		GUIControllerGarage garage = Scene.Start();
		string output = garage.Play("ToGarage", "ToEquipment Vehicle", "ToInspectVehicle Buzzard", "Unlock Vehicle");

		// Pressing a disabled button only prints a notice; the wallet keeps the 1000 a fresh start
		// gives and no unlock flag is written.
		Assert.EndsWith("the button of Unlock Vehicle is not available" + System.Environment.NewLine, output);
		Assert.Equal(1000, PlayerPrefs.GetInt("UserStats:Wallet"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle:Buzzard unlocked."));
	}

	[Fact]
	public void FreeAndGemVehiclesAreChargedInTheirOwnWay()
	{
		// Level 12 meets Spacer's requirement, so its unlock takes no credits.
		GUIControllerGarage garage = Scene.Start("MissionSuccess=3", "Player:Level=12", "UserStats:Wallet=1000", "UserStats:Gems=12");
		garage.Play("ToGarage", "ToEquipment Vehicle", "ToInspectVehicle Spacer");
		Assert.Equal(" All requirements met.", garage.textVehicleUnlockCost.Text);
		garage.Play("Unlock Vehicle");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:Spacer unlocked."));
		Assert.Equal(1000, PlayerPrefs.GetInt("UserStats:Wallet"));

		garage.Play("ToInspectVehicle Gator");
		// Gator is priced in gems: 12 - 10 leaves 2 gems, while the wallet stays at 1000.
		Assert.Equal("10 : Gems", garage.textVehicleUnlockCost.Text);
		garage.Play("Unlock Vehicle");
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:Gator unlocked."));
		Assert.Equal("2", garage.textGems.Text);
		Assert.Equal(1000, PlayerPrefs.GetInt("UserStats:Wallet"));
	}

	[Fact]
	public void PurchasesBeyondTheBalanceFail()
	{
		// With only 100 credits each of the three purchases below must fail.
		GUIControllerGarage garage = Scene.Start("MissionSuccess=2", "UserStats:Wallet=100");
		garage.Play("ToGarage", "ToEquipment Vehicle", "ToInspectVehicle Buzzard");
		string failed = garage.Play("Unlock Vehicle", "ToUpgradeVehicleStat Armor", "ToEquipment Weapon", "ToInspectWeapon Pistol", "Unlock Weapon");

		// Splitting on the message and subtracting one counts its occurrences: one each for the
		// vehicle unlock, the armor upgrade and the weapon unlock.
		Assert.Equal(3, failed.Split("Insufficient Funds").Length - 1);
		Assert.Contains("sound audioUpgradeFailSFX", failed);
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle:Buzzard unlocked."));
		Assert.Equal(0, PlayerPrefs.GetInt("Weapon:Pistol unlocked."));
		Assert.Equal(100, PlayerPrefs.GetInt("UserStats:Wallet"));
	}

	[Fact]
	public void MaxedStatsCannotBeUpgraded()
	{
		// Armor and Damage saved at level 4 count as maxed, so their upgrade buttons show N/A and
		// are disabled.
		GUIControllerGarage garage = Scene.Start("UserStats:Wallet=5000", "Stat:Hovercraft:Armor=4", "Weapon:Assault:Damage=4");
		garage.Play("ToGarage", "ToEquipment Vehicle");
		Assert.Equal("N/A", garage.buttonUpgradeArmor.Text);
		Assert.False(garage.buttonUpgradeArmor.controlIsEnabled);
		// Commands to a disabled button are refused, leaving the stat level and the 5000 wallet
		// unchanged.
		Assert.Contains("is not available", garage.Play("ToUpgradeVehicleStat Armor"));

		garage.Play("ToEquipment Weapon");
		Assert.Equal("N/A", garage.buttonUpgradeDamage.Text);
		Assert.Contains("is not available", garage.Play("ToUpgradeWeaponStat Damage"));
		Assert.Equal(4, PlayerPrefs.GetInt("Stat:Hovercraft:Armor"));
		Assert.Equal(5000, PlayerPrefs.GetInt("UserStats:Wallet"));
	}

	[Fact]
	public void WeaponIsInspectedUnlockedUpgradedAndEquipped()
	{
		GUIControllerGarage garage = Scene.Start("UserStats:Wallet=1000");
		garage.Play("ToGarage", "ToEquipment Weapon");
		Assert.True(garage.garageAssault1.activeSelf);
		// The weapon screen opens on the starter Assault model in the selection panel.
		Assert.Equal("WeaponSelection Panel", garage.vehicleStatsPanelManager.CurrentPanel);

		garage.Play("ToInspectWeapon Pistol");
		Assert.Equal("MK 10 Pistol", garage.textWeaponName.Text);
		Assert.True(garage.WeaponLockedMiddle.activeSelf);
		// The Pistol unlock costs 300: 1000 falls to 700, and the equip button appears.
		garage.Play("Unlock Weapon");
		Assert.Equal("700", garage.textWallet.Text);
		Assert.True(garage.equipWeaponButton.activeSelf);

		// A fire-rate upgrade costs 62, leaving 638; the upgrade text compares the current rate
		// with the next one in shots per second.
		Assert.Equal("62", garage.buttonUpgradeFireRate.Text);
		garage.Play("ToUpgradeWeaponStat Rate");
		Assert.Equal(638, PlayerPrefs.GetInt("UserStats:Wallet"));
		Assert.Equal("2.22  >>> 2.50 shots/sec.", garage.textWeaponFireRateUpgrade.Text);

		garage.Play("EquipWeapon");
		Assert.Equal(EWeapon.PISTOL, GUIControllerGarage.WeaponEquipped);
		// Comparing reciprocals checks, to three decimals, that the equipped rate corresponds to 1
		// / 0.45, about 2.22 shots per second.
		Assert.Equal(1 / 0.45f, 1 / GUIControllerGarage.EquippedWeaponFireRate, 3);
		Assert.True(garage.LoadOutItems[1].pictures[(int)EWeapon.PISTOL].activeSelf);
	}

	[Fact]
	public void SpecialsAreBoughtAndEquippedUpToWhatIsOwned()
	{
		GUIControllerGarage garage = Scene.Start("UserStats:Wallet=1000", "UserStats:Gems=3");
		garage.Play("ToGarage", "ToEquipment FPS Special1", "ToInspectSpecial Bomb");
		// Bomb costs 2 gems and nothing is owned yet, so the equip button stays hidden.
		Assert.Equal("2 Gems", garage.buyFPSSpecialButton.Text);
		Assert.False(garage.equipFPSSpecialButton.gameObject.activeSelf);

		// Buying takes 3 - 2 = 1 gem left and raises the owned count to 1, which shows the equip
		// button.
		garage.Play("BuySpecial");
		Assert.Equal("1", garage.textGems.Text);
		Assert.Equal("You have 1", garage.specialFPSCost.Text);
		Assert.True(garage.equipFPSSpecialButton.gameObject.activeSelf);

		// Equipping moves the owned Bomb into foot slot 1, drops the shown count to 0 and hides
		// the equip button again, while loadout slot 2 shows picture 2.
		garage.Play("EquipSpecial");
		Assert.Equal(2, PlayerPrefs.GetInt("Preferences:SpecialItemF:1"));
		Assert.Equal("You have 0", garage.specialFPSCost.Text);
		Assert.False(garage.equipFPSSpecialButton.gameObject.activeSelf);
		Assert.False(garage.equipText[0].activeSelf);
		Assert.True(garage.LoadOutItems[2].pictures[2].activeSelf);

		// A second purchase fails with 1 gem left, and the purchased flag stays at 1.
		Assert.Contains("Insufficient Funds", garage.Play("BuySpecial"));
		Assert.Equal(1, PlayerPrefs.GetInt("Special:Bomb purchased."));
	}

	[Fact]
	public void AmmoIsOneCountAcrossFootAndVehicleSlots()
	{
		GUIControllerGarage garage = Scene.Start("UserStats:Wallet=1000");
		// The special bought for foot slot 2 costs 200 credits; once it is equipped there, none is
		// left for vehicle slot 1.
		garage.Play("ToGarage", "ToEquipment FPS Special2", "BuySpecial", "EquipSpecial", "ToEquipment V Special1");

		Assert.Equal("You have 0", garage.specialVCost.Text);
		Assert.False(garage.equipVSpecialButton.gameObject.activeSelf);
		Assert.Equal(800, PlayerPrefs.GetInt("UserStats:Wallet"));
	}

	[Fact]
	public void VehicleMissilesShowTheirModels()
	{
		GUIControllerGarage garage = Scene.Start("UserStats:Gems=10");
		garage.Play("ToGarage", "ToEquipment V Special2", "ToInspectSpecial Missile1");
		Assert.True(garage.garageMissile.activeSelf);
		// Inspecting a special already stores its ESpecial value under Preferences:Special, before
		// any purchase.
		Assert.Equal((int)ESpecial.MISSILE1, PlayerPrefs.GetInt("Preferences:Special"));

		garage.Play("ToInspectSpecial Missile2", "BuySpecial", "EquipSpecial");
		Assert.True(garage.garageHeatSeeker.activeSelf);
		Assert.Equal((int)ESpecial.MISSILE2, PlayerPrefs.GetInt("Preferences:Special"));
		// Missile2 costs 4 gems, taking 10 down to 6.
		Assert.Equal("6", garage.textGems.Text);
		Assert.Equal(4, PlayerPrefs.GetInt("Preferences:SpecialItemV:2"));
	}
}

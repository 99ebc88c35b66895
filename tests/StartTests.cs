using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void FreshSaveStartsOnDayOneWithStarterLoadout()
	{
		string save = Path.GetTempFileName();
		File.Delete(save);
		GUIControllerGarage garage = GarageScene.Build(save);

		Assert.Equal("1000", garage.textWallet.Text);
		Assert.Equal("1", garage.daysSurvived.Text);
		Assert.Equal(EVehicle.HOVERCRAFT, GUIControllerGarage.VehicleEquipped);
		Assert.Equal(EWeapon.ASSAULT1, GUIControllerGarage.WeaponEquipped);
		Assert.Equal("DayProgress Panel", garage.panelManager.CurrentPanel);
		Assert.True(garage.LoadOutItems[0].pictures[(int)EVehicle.HOVERCRAFT].activeSelf);

		PlayerPrefs.Save();
		GarageScene.Build(save);
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle:Hovercraft unlocked."));
		File.Delete(save);
	}
}

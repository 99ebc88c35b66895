using UnityEngine;

/// <summary>
/// A slot of the loadout: 0 the vehicle, 1 the weapon, 2 and 3 the FPS specials, 4 and 5 the
/// vehicle specials. It shows the picture of what is equipped in it and hides the rest.
/// </summary>
public class ItemPictures : MonoBehaviour
{
	/// <summary>
	/// The slot this shows.
	/// </summary>
	public int slot;

	/// <summary>
	/// One picture per item, indexed by the EVehicle or EWeapon value or the special slot code.
	/// </summary>
	public GameObject[] pictures;

	/// <summary>
	/// Shows what the slot holds when the garage starts.
	/// </summary>
	public void InitializeLoadOut()
	{
		CheckEquippedItem();
	}

	/// <summary>
	/// Shows the picture of what the slot holds now.
	/// </summary>
	public void CheckEquippedItem()
	{
		int equipped = EquippedIndex();
		for (int i = 0; i < pictures.Length; i++)
		{
			pictures[i].SetActive(i == equipped);
		}
	}

	private int EquippedIndex()
	{
		switch (slot)
		{
		case 0:
			return (int)GUIControllerGarage.VehicleEquipped;
		case 1:
			return (int)GUIControllerGarage.WeaponEquipped;
		case 2:
			return (int)GUIControllerGarage.FPSSpecials.x;
		case 3:
			return (int)GUIControllerGarage.FPSSpecials.y;
		case 4:
			return (int)GUIControllerGarage.VehicleSpecials.x;
		default:
			return (int)GUIControllerGarage.VehicleSpecials.y;
		}
	}
}

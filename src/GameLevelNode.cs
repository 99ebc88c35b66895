using UnityEngine;

/// <summary>
/// A mission node on the map. SetActiveMissions activates a mission on it, which makes it
/// selectable; clicking it then brings up its mission details.
/// </summary>
public class GameLevelNode : MonoBehaviour
{
	/// <summary>
	/// The callouts over the node, one for each kind of mission.
	/// </summary>
	public GameObject SurvivalCallout;
	public GameObject BossCallout;
	public GameObject RegularCallout;

	/// <summary>
	/// The picture shown in the mission details.
	/// </summary>
	public Texture descriptionImage;

	/// <summary>
	/// The scene the mission is played in.
	/// </summary>
	public string levelToLoad;

	[HideInInspector]
	public MissionType type = MissionType.NONE;

	[HideInInspector]
	public int rewardCredit;

	[HideInInspector]
	public int rewardGem;

	[HideInInspector]
	public bool selected;

	/// <summary>
	/// A node can be selected once a mission is active on it.
	/// </summary>
	public bool CanSelect
	{
		get { return type != MissionType.NONE; }
	}

	/// <summary>
	/// Holds a mission on this node.
	/// </summary>
	public void ActivateMission(MissionType missionType, int credits, int gems)
	{
		type = missionType;
		rewardCredit = credits;
		rewardGem = gems;
	}

	/// <summary>
	/// Marks this node as the selected one.
	/// </summary>
	public void SelectMission()
	{
		selected = true;
	}

	/// <summary>
	/// Sent when the node is clicked.
	/// </summary>
	private void OnMouseUpAsButton()
	{
		GUIControllerGarage.Instance.HighlightLevel(this);
	}
}

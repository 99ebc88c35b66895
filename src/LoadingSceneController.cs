using UnityEngine;

/// <summary>
/// The loading scene, which loads the level named here once it is up.
/// </summary>
public class LoadingSceneController : MonoBehaviour
{
	public static string LevelToLoad;
}

using UnityEngine;

/// <summary>
/// Input of the garage scene: the distance a touch has dragged since the menu last changed.
/// </summary>
public class InputManagerGarage : MonoBehaviour
{
	public static Vector2 touchDelta;

	/// <summary>
	/// Forgets the drag, so a touch begun in one menu does not move the camera in the next.
	/// </summary>
	public static void ResetTouchDelta()
	{
		touchDelta = new Vector2(0, 0);
	}
}

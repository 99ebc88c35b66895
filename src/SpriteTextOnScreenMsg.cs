using System.Collections;
using UnityEngine;

/// <summary>
/// A message that floats across the screen: Setup shows the text, which then moves and fades over
/// the duration and is destroyed.
/// </summary>
public class SpriteTextOnScreenMsg : MonoBehaviour
{
	private Color startColor;
	private Color endColor;
	private float duration;
	private Vector3 velocity;
	private SpriteText label;

	/// <summary>
	/// Shows the text in the start colour, then moves it by velocity each second and fades it to
	/// the end colour over the duration in seconds.
	/// </summary>
	public void Setup(string text, Color start, Color end, float time, Vector3 moveVelocity, Camera cam)
	{
		startColor = start;
		endColor = end;
		duration = time;
		velocity = moveVelocity;
		label = GetComponent<SpriteText>();
		label.Color = start;
		label.Text = text;
		StartCoroutine("Fade");
	}

	private IEnumerator Fade()
	{
		for (float elapsed = 0; elapsed < duration; elapsed += Time.deltaTime)
		{
			transform.position += velocity * Time.deltaTime;
			label.Color = Color.Lerp(startColor, endColor, elapsed / duration);
			yield return null;
		}
		label.Color = endColor;
		Destroy(gameObject);
	}
}

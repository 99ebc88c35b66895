// Stand-in for the sprite-GUI kit the garage was written against: not the kit itself, only the
// members the garage calls. Each visible change is one line on standard output.
using UnityEngine;

/// <summary>A text label; setting Text or Color prints the change.</summary>
public class SpriteText : MonoBehaviour
{
	private string text = "";
	private Color color = Color.white;

	public string Text
	{
		get { return text; }
		set { if (value != text) { text = value; Engine.Show("text " + name + ": " + (value ?? "").Replace("\n", "\\n")); } }
	}

	public Color Color
	{
		get { return color; }
		set { if (!value.Equals(color)) { color = value; Engine.Show("colour " + name + ": " + value); } }
	}
}

/// <summary>A button whose label is a SpriteText on the same object.</summary>
public class UIButton : MonoBehaviour
{
	private SpriteText label;
	public bool controlIsEnabled = true;

	public SpriteText spriteText
	{
		get
		{
			if (label == null) { label = gameObject.GetComponent<SpriteText>() ?? gameObject.AddComponent<SpriteText>(); }
			return label;
		}
	}

	public string Text
	{
		get { return spriteText.Text; }
		set { spriteText.Text = value; }
	}
}

/// <summary>A slider holding a value from 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set { if (value != this.value) { this.value = value; Engine.Show("slider " + name + ": " + value.ToString(System.Globalization.CultureInfo.InvariantCulture)); } }
	}
}

/// <summary>Shows one named panel at a time.</summary>
public class UIPanelManager : MonoBehaviour
{
	public string CurrentPanel;

	public void BringIn(string panel)
	{
		if (panel == CurrentPanel) { return; }
		CurrentPanel = panel;
		Engine.Show("panel " + name + " brings in " + panel);
	}

	public void Dismiss()
	{
		if (CurrentPanel == null) { return; }
		Engine.Show("panel " + name + " dismisses " + CurrentPanel);
		CurrentPanel = null;
	}
}

// Stand-in for 2D Toolkit's text mesh and button (not the toolkit): text and colour, and a press
// that sends the button's message to its target.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	/// <summary>A finger presses the button; a disabled button does nothing.</summary>
	public void Press()
	{
		if (enabled && targetObject) {
			targetObject.SendMessage(messageName);
		}
	}
}

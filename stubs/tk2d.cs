// Stand-in for the 2D Toolkit plug-in (tk2d*): the sprites, animator, text and button keep what
// they would show, and draw nothing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

/// <summary>Playing a clip shows it on the object's sprite, where it has one.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clipName;

	public void Play(string name)
	{
		clipName = name;
		GetComponent<tk2dBaseSprite>()?.SetSprite(name);
	}

	public void Play() { Play(clipName); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

/// <summary>A button: a tap on its collider sends its message to the target while the item is enabled.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	void OnMouseDown()
	{
		if (enabled)
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}

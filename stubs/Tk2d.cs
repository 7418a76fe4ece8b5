// Stand-in for 2D Toolkit (tk2d): only the members that src/ calls. Nothing is drawn; the animator
// keeps the clip now playing, which is what the screen would show.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string playingClip { get; private set; }
	public void Play(string name) => playingClip = name;
}

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public int SortingOrder;
}

public class tk2dButton : MonoBehaviour
{
}

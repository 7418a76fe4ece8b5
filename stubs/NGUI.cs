// Stand-in for NGUI: only the members that src/ calls. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

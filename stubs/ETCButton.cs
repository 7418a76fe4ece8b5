// Stand-in for Easy Touch Controls' ETCButton: the host presses and releases it; while it is held,
// onPressed fires once a frame.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
	public UnityEvent onPressed = new UnityEvent();
	bool held;

	/// <summary>A hidden button can't be pressed.</summary>
	public void Press()
	{
		if (held || !gameObject.activeInHierarchy)
			return;
		held = true;
		onDown.Invoke();
	}

	public void Release()
	{
		if (!held)
			return;
		held = false;
		onUp.Invoke();
	}

	void Update()
	{
		if (held)
			onPressed.Invoke();
	}
}

using UnityEngine;

/// <summary>
/// Spins the object about its Z axis at a speed chosen by the rotation type.
/// </summary>
public class ShieldRotate : MonoBehaviour {

	public TypeRotate typeRotate;
	private Transform trans_Cache;

	private int speed;
	// Use this for initialization
	void Start () {
		trans_Cache = transform;

		if (typeRotate == TypeRotate.RotateL) {
			// Speeds are in degrees per second: RotateL turns -86 degrees a second, and any other
			// type turns 8686.
			speed = -86;
		} else {
			speed = 8686;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Multiplying by deltaTime keeps the rate independent of frame rate, and it stops while
		// timeScale is 0.
		trans_Cache.Rotate (0f,0f, speed * Time.deltaTime);
	}
}

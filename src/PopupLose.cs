using UnityEngine;
using PriraDor;

/// <summary>
/// Placeholder component for the lose popup; it holds no state and reacts to nothing.
/// </summary>
public class PopupLose : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

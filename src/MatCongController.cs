/*
 * Marks a pipe's orientation from typeMatCong. While the player is inside its trigger, it shows
 * the down button and tells the player which pipe it stands on.
 */
using UnityEngine;

public class MatCongController : MonoBehaviour
{
	public TypeMatCong typeMatCong;
	public int numLevelNext;
	public bool isNgang;
	public bool isDoc;

	// Use this for initialization
	void Start ()
	{
		// Only the flag matching the type is set; any other type leaves both false.
		if (typeMatCong == TypeMatCong.Ngang)
		{
			isNgang = true;
		}
		else if (typeMatCong == TypeMatCong.Doc)
		{
			isDoc = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/// <summary>
	/// Entering stores this pipe on the player's matCongTrigger. Leaving clears it, so the down
	/// button is visible only while the player overlaps the pipe.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			col.GetComponent<PlayerController>().matCongTrigger = gameObject;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive(true);
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag("Player"))
		{
			col.GetComponent<PlayerController>().matCongTrigger = null;
			MainScene.Instance.btn_PlayerDown.gameObject.SetActive(false);
		}
	}
}

/*
 * Plays this object's animation a single time, the first frame the "/Player" object comes within a
 * randomly chosen distance of it.
 */
using UnityEngine;

[System.Serializable]
public class WallAnimation : MonoBehaviour {
	private GameObject player;
	private MainLogic MainLogicScript;
	private bool bAnimationed;
	/// <summary>
	/// The integer overload of Random.Range excludes its upper bound, so the trigger distance is 13
	/// to 24 units.
	/// </summary>
	private int uStep = 10 + Random.Range(3, 15);
	private void Start () {
		player = GameObject.Find("/Player");
		GameObject mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
	}

	private void Update () {
		if (!bAnimationed) {
			float fMoveDistance = Vector3.Distance(player.transform.position, transform.position);
			if (fMoveDistance <= uStep) {
				animation.Play();
				// Latching the flag stops the distance check and Play from ever repeating.
				bAnimationed = true;  
				animation.wrapMode = WrapMode.Once;
			}
		}
	}

	void Main () 
	{
		
	}
}

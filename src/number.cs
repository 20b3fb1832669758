/*
 * Defines a behaviour whose Update and Main contain no code.
 */
using UnityEngine;

[System.Serializable]
public class number : MonoBehaviour {

	private void Update () {

		
	}
	void Main () 
	{
		
	}
}

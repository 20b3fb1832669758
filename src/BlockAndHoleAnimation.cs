/*
 * Plays this object's animation once, the first time the player comes within uStep units of it.
 */
using System;
using UnityEngine;

[Serializable]
public class BlockAndHoleAnimation : MonoBehaviour
{
	private GameObject player;

	private MainLogic MainLogicScript;

	private bool bAnimationed;

	private int uStep;

	public BlockAndHoleAnimation()
	{
		// Random.Range with integers excludes the upper bound, so uStep is between 18 and 29.
		uStep = 15 + UnityEngine.Random.Range(3, 15);
	}

	public virtual void Start()
	{
		player = GameObject.Find("/Player");
		GameObject mainLogic = GameObject.Find("/MainLogic");
		MainLogicScript = (MainLogic)mainLogic.GetComponent(typeof(MainLogic));
	}

	public virtual void Update()
	{
		if (!bAnimationed)
		{
			float fMoveDistance = Vector3.Distance(player.transform.position, transform.position);
			if (fMoveDistance <= uStep)
			{
				animation.Play();
				// Setting the flag stops the distance check, so the animation never starts again.
				bAnimationed = true;
				animation.wrapMode = WrapMode.Once;
			}
		}
	}

	public virtual void Main()
	{
	}
}

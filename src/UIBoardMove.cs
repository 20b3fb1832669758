/*
 * Slides this board down 0.05 local units per frame until its y reaches 0, then snaps y to 0 and
 * stops; a start at y 1 takes about 20 frames.
 */
using System;
[System.Serializable()]
public class UIBoardMove
	: UnityEngine.MonoBehaviour
{

	int uMoveDirection = 1;


	public virtual void  Start ()
	{
	}


	public virtual void  Update ()
	{
		if ( uMoveDirection!= 0)
		{
			UnityEngine.Vector3 boardPos = this.transform.localPosition;
			boardPos.y += -0.05f * uMoveDirection;
			this.transform.localPosition = boardPos;
			if ( uMoveDirection> 0)  
			{
				if ( this.transform.localPosition.y<=  0)
				{
					boardPos = this.transform.localPosition;
					boardPos.y = 0;
					this.transform.localPosition = boardPos;
					// A zero direction ends the slide for good, since nothing in this class sets
					// it again.
					uMoveDirection = 0;
				}
			}
			else
			if ( uMoveDirection< 0)
			{

				if ( this.transform.localPosition.y>=  0)
				{
					boardPos = this.transform.localPosition;
					boardPos.y = 0;
					this.transform.localPosition = boardPos;
					uMoveDirection = 0;
				}
			}

		}
	}

	public new virtual void  Main ()
	{
	}

}

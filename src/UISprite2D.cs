/*
 * Plays a flipbook on this object's GUI texture, starting from frame 0 in Start. Actions in
 * asSpriteAction are "first,last,next" strings. Update moves uFrameID by nPorcDirection each time
 * accumulated time passes fPlaySpeed and handles the range end, and setFrame shows the texture.
 */
using System;
using UnityScript.Lang;
[System.Serializable()]
public class UISprite2D
	: UnityEngine.MonoBehaviour
{

	public UnityEngine.Texture2D[] aFrameTextures;
	public object uCurrentFrameId;
	public bool bPlaying;
	public float fFrameElapseTime;
	public float fPlaySpeed;
	public float nPorcDirection = 1;
	public int uTotalFrame;
	public int uActionID;
	public int uFrameID;
	public bool bLoop;
	public object arr;
	public string[] asSpriteAction;
	public virtual void  Start ()
	{
		this.guiTexture.texture = this.aFrameTextures[0];
	}


	public virtual void  Update ()
	{
		float deltaTime = UnityEngine.Time.deltaTime;
		if ( deltaTime>=  1)
		{
			deltaTime = 0;
		}
		if ( ! this.bPlaying)
		{
			return;
		}
		// Adds the clamped delta, so a hitch of a second or more counts as no time.
		this.fFrameElapseTime += deltaTime;
		if ( this.fFrameElapseTime>  this.fPlaySpeed)
		{
			this.fFrameElapseTime -= this.fPlaySpeed;
			// Only one frame advances per Update, however much time has built up.
			this.uFrameID = (int)(this.uFrameID + this.nPorcDirection);
			string[] asAction = this.asSpriteAction[this.uActionID].Split(new char[]{','});
			if ( this.nPorcDirection== 1)
			{
				if ( this.uFrameID>  UnityBuiltins.parseInt(asAction[1]))
				{
					if ( this.bLoop)
					{
						this.uActionID = UnityBuiltins.parseInt(asAction[2]);
						asAction = this.asSpriteAction[this.uActionID].Split(new char[]{','});
						this.uFrameID = UnityBuiltins.parseInt(asAction[0]);
					}
					else
					{
						this.uFrameID = UnityBuiltins.parseInt(asAction[1]);
						this.bPlaying = false;
					}
				}
			}
			else
			{
				// Playing backwards below the first frame either loops into the next action at its
				// last frame or holds at the first frame and stops.
				if ( ( this.nPorcDirection== -1)&&
					( this.uFrameID < UnityBuiltins.parseInt(asAction[0])))
				{
					if ( this.bLoop)
					{
						this.uActionID = UnityBuiltins.parseInt(asAction[2]);
						asAction = this.asSpriteAction[this.uActionID].Split(new char[]{','});
						this.uFrameID = UnityBuiltins.parseInt(asAction[1]);
					}
					else
					{
						this.uFrameID = UnityBuiltins.parseInt(asAction[0]);
						// A stopped animation resumes only when bPlaying is set again; uFrameID
						// stays on the held frame.
						this.bPlaying = false;
					}
				}
			}
			this.setFrame(this.uFrameID);
		}
	}


	public virtual void  setFrame (int uFrameId)
	{
		this.guiTexture.texture = this.aFrameTextures[uFrameId];
		this.uCurrentFrameId = uFrameId;
	}


	public new virtual void  Main ()
	{
	}

}

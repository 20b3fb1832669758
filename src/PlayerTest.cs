/*
 * Plays the clip named "run" on this object's Animation component as a repeating loop once the
 * script starts.
 */
using UnityEngine;

[System.Serializable]
public class PlayerTest : MonoBehaviour
{
    public PlayerTest()
    {
    }

    public virtual void Start()
    {
        var anim = "run";
        animation.CrossFade(anim);
        // Without Loop the run clip would play through once and then stop.
        animation[anim].wrapMode = WrapMode.Loop;
    }

    public virtual void Update()
    {
    }
}

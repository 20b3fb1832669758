using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementBoard : MonoBehaviour
{
	public AchievementBoard()
	{
	}

	public virtual void Start()
	{
		GameObject gameObject = GameObject.Find("achievement/text");
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(gameObject.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			Transform child = (Transform)((current is Transform) ? current : Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Transform)));
			child.gameObject.AddComponent(typeof(AchieveMentItemMove));
			// Written back through the UnityScript enumerator helper the loop was built on.
			UnityRuntimeServices.Update(enumerator, child);
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

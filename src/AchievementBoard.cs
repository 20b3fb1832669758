/*
 * At startup, gives each entry under "achievement/text" the component that keeps it aligned to the
 * moving achievement bar.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementBoard : MonoBehaviour
{
	public AchievementBoard()
	{
	}

	public virtual void Start()
	{
		GameObject achievementText = GameObject.Find("achievement/text");
		// Enumerating a Transform yields only direct children, so nested objects get no component.
		foreach (Transform child in achievementText.transform)
		{
			child.gameObject.AddComponent(typeof(AchieveMentItemMove));
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

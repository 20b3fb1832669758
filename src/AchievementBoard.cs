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
		GameObject gameObject = GameObject.Find("achievement/text");
		foreach (Transform child in gameObject.transform)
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

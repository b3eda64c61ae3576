using UnityEngine;

public class Character : MonoBehaviour
{
	public void Awake()
	{
		// Either table, male or female, is chosen with even chance.
		name = Random.value < 0.5f ? NameGenerator.GetRandomNameMale() : NameGenerator.GetRandomNameFemale();
	}

	public void Update()
	{
	
	}
}

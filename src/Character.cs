using UnityEngine;

public class Character : MonoBehaviour
{
	public void Awake()
	{
		// Random.value can return exactly 1, and only then is a female name chosen.
		name = Random.value < 1 ? NameGenerator.GetRandomNameMale() : NameGenerator.GetRandomNameFemale();
	}

	public void Update()
	{
	
	}
}

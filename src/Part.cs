using UnityEngine;

/// <summary>
/// A course part of the editor's palette, with the obstacles that can be set on it.
/// </summary>
public class Part : MonoBehaviour
{
	public GameObject[] obstacles;

	public void DeactivateObstacles()
	{
		for (int i = 0; i < obstacles.Length; i++)
		{
			obstacles[i].SetActive(false);
		}
	}
}

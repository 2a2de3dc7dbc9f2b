using System;
using UnityEngine;

/// <summary>
/// The bottom line: an enemy that reaches it raises OnDeath.
/// </summary>
public class DeathScript : MonoBehaviour
{
	public static event Action OnDeath;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Enemy") && OnDeath != null)
		{
			OnDeath();
		}
	}
}

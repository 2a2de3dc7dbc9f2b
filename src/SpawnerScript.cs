/*
 * Keeps the enemies it spawns in a list, and Update spawns a new wave whenever spawning is on and
 * that list is empty. DestroyEnemy and Clear take enemies off the list, so the last enemy removed
 * brings the next wave. Init clears and spawns at once, and Reset stops spawning before clearing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the enemies in waves of EnemiesPerWave active clones of EnemyPrefab. After Init, a new
/// wave comes whenever none is left, until Reset.
/// </summary>
public class SpawnerScript : MonoBehaviour {

	public GameObject EnemyPrefab;
	public int EnemiesPerWave = 3;
	List<GameObject> enemies = new List<GameObject>();
	bool spawning;

	private static SpawnerScript _instance = null;

	public static SpawnerScript Instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(SpawnerScript)) as SpawnerScript;
			}
			if (_instance == null)
				Debug.LogError("SpawnerScript instance not found");

			return _instance;
		}
	}

	void Update ()
	{
		if (spawning && enemies.Count == 0)
			Spawn();
	}

	public void Spawn ()
	{
		for (int i = 0; i < EnemiesPerWave; i++)
		{
			// Integer division centres the row: with 3 per wave, 3 / 2 is 1, giving offsets -1, 0
			// and 1; with 4, offsets run -2 to 1.
			GameObject enemy = Instantiate(EnemyPrefab, transform.position + Vector3.right * (i - EnemiesPerWave / 2), transform.rotation) as GameObject;
			enemy.SetActive(true);
			enemies.Add(enemy);
		}
	}

	/// <summary>
	/// Destroys the enemy with HitEnemyParticles.
	/// </summary>
	public void DestroyEnemy (GameObject enemy)
	{
		GameObject gameObj = Instantiate(GameManager.Instance.HitEnemyParticles.gameObject, enemy.transform.position, enemy.transform.rotation) as GameObject;
		Destroy(gameObj, GameManager.Instance.HitEnemyParticles.duration);
		enemies.Remove(enemy);
		Destroy(enemy);
	}

	public void DestroyAllEneimes ()
	{
		// Iterates a copy, since DestroyEnemy removes each enemy from the list.
		foreach (GameObject enemy in enemies.ToArray())
			DestroyEnemy(enemy);
	}

	public void Init ()
	{
		Clear();
		Spawn();
		spawning = true;
	}

	public void Reset ()
	{
		spawning = false;
		Clear();
	}

	void Clear ()
	{
		foreach (GameObject enemy in enemies)
			Destroy(enemy);
		enemies.Clear();
	}
}

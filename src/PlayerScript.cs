using System;
using UnityEngine;

/// <summary>
/// The shooter at the bottom. A released touch fires the bullet while the game is playing and the
/// bullet is not already flying. From level 4 on it moves sideways, turning back at the edges of
/// its field.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	// Kept from Awake, so it is found while the player is hidden.
	public static PlayerScript Instance;

	public static event Action<int> OnScoreComboUpdated;

	public GameObject Bullet;
	public int MaxCombo = 5;
	public float MovingSpeed = 2;
	public float FieldHalfWidth = 2;
	int direction = 1;
	bool gamePlaying;

	int scoreCombo;
	public int ScoreCombo
	{
		get { return scoreCombo; }
		set
		{
			scoreCombo = value;
			if (OnScoreComboUpdated != null)
			{
				OnScoreComboUpdated(value);
			}
		}
	}

	void Awake()
	{
		Instance = this;
		GameManager.OnGameStateChanged += HandleOnGameStateChanged;
		InputManager.OnInputStateUpdateEvent += HandleOnInputStateUpdateEvent;
	}

	void OnDestroy()
	{
		GameManager.OnGameStateChanged -= HandleOnGameStateChanged;
		InputManager.OnInputStateUpdateEvent -= HandleOnInputStateUpdateEvent;
	}

	void HandleOnGameStateChanged(GameManager.GameState state)
	{
		gamePlaying = state == GameManager.GameState.GamePlaying;
	}

	void HandleOnInputStateUpdateEvent(InputManager.InputDetectedState state)
	{
		if (state == InputManager.InputDetectedState.Released && gamePlaying && !Bullet.activeSelf)
		{
			Fire();
		}
	}

	void Fire()
	{
		Bullet.transform.position = transform.position;
		Bullet.SetActive(true);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.SoundsEnum.BulletFire);
	}

	void FixedUpdate()
	{
		if (!GameManager.Instance.PlayershouldMove)
		{
			return;
		}
		transform.Translate(Vector3.right * direction * MovingSpeed * Time.deltaTime);
		if (transform.position.x * direction >= FieldHalfWidth)
		{
			direction = -direction;
		}
	}

	public void Init()
	{
		gameObject.SetActive(true);
		ScoreCombo = 0;
		DeactivateBullet();
	}

	public void DeactivateBullet()
	{
		Bullet.SetActive(false);
	}

	public void HelperBullet()
	{
		Fire();
		Bullet.GetComponent<FiredBulletScript>().IAmHelper();
	}

	public void Die()
	{
		DeactivateBullet();
		gameObject.SetActive(false);
		SoundsManager.Instance.PlaySoundEffect(SoundsManager.SoundsEnum.GameOver);
		GameManager.Instance.GameOver();
	}
}

using UnityEngine;

/// <summary>
/// On the bullet: each enemy it hits raises the combo, up to MaxCombo, and scores the combo. A wall
/// ends the shot, unless the bullet is a helper, which bounces off it once.
/// </summary>
public class FiredBulletScript : MonoBehaviour
{
	bool isHelper;

	public void IAmHelper()
	{
		isHelper = true;
	}

	void OnDisable()
	{
		// Helper only for the rest of the shot.
		isHelper = false;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.CompareTag("Enemy"))
		{
			SpawnerScript.Instance.DestroyEnemy(other.gameObject);
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.SoundsEnum.BulletTargetHit);
			if (PlayerScript.Instance.ScoreCombo < PlayerScript.Instance.MaxCombo)
			{
				PlayerScript.Instance.ScoreCombo += 1;
			}
			GameManager.Instance.Score += PlayerScript.Instance.ScoreCombo;
		}
		else if (other.gameObject.CompareTag("Wall"))
		{
			GameObject gameObj = Instantiate(GameManager.Instance.HitWallParticles.gameObject, transform.position, transform.rotation) as GameObject;
			Destroy(gameObj, GameManager.Instance.HitWallParticles.duration);
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.SoundsEnum.BulletWallHit);
			if (isHelper)
			{
				isHelper = false;
				return;
			}
			SoundsManager.Instance.PlaySoundEffect(SoundsManager.SoundsEnum.BulletDestroy);
			PlayerScript.Instance.ScoreCombo = 0;
			PlayerScript.Instance.DeactivateBullet();
		}
	}
}

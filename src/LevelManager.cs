/*
 * Builds and rebuilds the play area in response to events. OnPrepareGame resets the counters,
 * replaces the level, ammo and cup, and sets 3 balls. Each score spawns a new cup after 1.25 s and
 * reloads the ammo. The static balls count is shared with Bonus and GameOverOnHit. Bonus also sets
 * ADD_BONUS_BALL to delay the reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	public static LevelManager _ = null;

	public static bool ADD_BONUS_BALL;

	public GameObject levelPrefab;
	public GameObject cupPrefab;
	public GameObject ammoPrefab;

	public List<GameObject> hellLottaCupsPrefabs;

	public Transform levelContainer;

	public static int balls;
	public Ammo ammo;

	GameObject level;
	GameObject cup;
	GameObject ammoGO;
	static int nDefaultCups;

	void Awake() {
		_ = this;
	}

	void Start() {
		// Each handler runs its coroutine on this component, so the delays run on its timing.
		Eventz.OnPrepareGame.Observer += () => { StartCoroutine(InitLevel(0)); };
		Eventz.OnScore.Observer += () => { StartCoroutine(NewCup(1.25f)); };
		Eventz.OnScore.Observer += () => { StartCoroutine(Reload(0)); };
		Eventz.OnContinue.Observer += () => { StartCoroutine(NewBalls(0.5f)); };
		Eventz.OnNewBall.Observer += () => { StartCoroutine(NewBall(0)); };
		Eventz.OnBonusBall.Observer += () => { StartCoroutine(BonusBall(0)); };
	}

	IEnumerator InitLevel (float delay) {
		Score.dto.nGameSessions++;
		
		// Clearing COUNTER lets the next Bonus.Start spawn a bonus again.
		Bonus.COUNTER = 0;
		nDefaultCups = 0;

		yield return new WaitForSeconds (delay);
		if (level)
			Destroy (level);
		if (ammoGO)
			Destroy (ammoGO);
		if (cup)
			Destroy (cup);
		level = Instantiate (levelPrefab, levelPrefab.transform.position, Quaternion.identity);
		level.transform.parent = levelContainer;
		level.transform.localPosition = Vector3.zero;

		ammoGO = Instantiate (ammoPrefab, ammoPrefab.transform.position, Quaternion.identity);
		ammoGO.transform.parent = levelContainer;
		ammoGO.transform.localPosition = Vector3.zero;

		ammo = ammoGO.GetComponent<Ammo> ();

		cup = Instantiate (cupPrefab, cupPrefab.transform.position, Quaternion.identity);
		cup.transform.parent = levelContainer;
		// The prefab's world position is used as the local position, which keeps the prefab's
		// placement relative to the container.
		cup.transform.localPosition = cupPrefab.transform.position;
		balls = 3;
		ammo.NewBalls ();

		yield return new WaitForSeconds (0.5f);
		ammo.Reload (level.transform);
	}

	IEnumerator NewCup (float delay) {
		yield return new WaitForSeconds (delay);
		Bonus.COUNTER = 0;
		if (cup)
			Destroy (cup);
		// Once the score passes 5, each new cup has a 30% chance of being a multi-cup group, and
		// one is forced after 6 default cups in a row.
		if (GameManager.score > 5) {
			if (Random.value <= 0.3f || nDefaultCups >= 6) {
				nDefaultCups = 0;
				var hellLottaCups = Util.PickRandom (hellLottaCupsPrefabs);
				cup = Instantiate (hellLottaCups, hellLottaCups.transform.position, Quaternion.identity);
				cup.transform.parent = levelContainer;
				cup.transform.localPosition = hellLottaCups.transform.position;
				yield break;
			}
		} 
		
		// The count also grows while the score is 5 or less. Example: after 6 default cups, the
		// first new cup past score 5 is forced to be a group.
		nDefaultCups++;
		cup = Instantiate (cupPrefab, cupPrefab.transform.position, Quaternion.identity);
		cup.transform.parent = levelContainer;
		cup.transform.localPosition = cupPrefab.transform.position;
	}

	IEnumerator Reload (float delay) {
		yield return new WaitForSeconds (delay);

		// The extra 0.35 s matches the bonus ball's flight in Bonus.Hit.
		if (ADD_BONUS_BALL) {
			yield return new WaitForSeconds (0.35f);
		}

		ammo.ReinsertBall ();

		// The half-second pause gives the reinserted ball time before Reload.
		yield return new WaitForSeconds (0.5f);
		ammo.Reload (level.transform);
	}

	IEnumerator NewBalls (float delay) {
		yield return new WaitForSeconds (delay);
		balls = 3;
		ammo.NewBalls ();

		yield return new WaitForSeconds (0.5f);
		ammo.Reload (level.transform);
	}

	IEnumerator NewBall (float delay) {
		yield return new WaitForSeconds (delay);
		ammo.Reload (level.transform);
	}

	IEnumerator BonusBall (float delay) {
		yield return new WaitForSeconds (delay);
		ammo.NewBall ();
	}
}

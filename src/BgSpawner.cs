/*
 * Scatters ten background objects at random spots at least one unit apart, and does it again
 * whenever the event chosen by its flags fires. The main-menu variant also spawns once at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgSpawner : MonoBehaviour 
{
	public GameObject bgObjectPrefab;
	public bool mainMenu, unlockablesMenu, scoreScreen;
	List<GameObject> objects;
	List<Vector3> positions;
	void Start () 
	{
		objects = new List<GameObject> ();
		positions = new List<Vector3>();

		// Only the first true flag applies, in the order mainMenu, unlockablesMenu, scoreScreen.
		// With none set, it responds to both the in-game menu showing and the score screen hiding.
		if (mainMenu)
		{
			Eventz.OnShowMainMenu.Observer += SpawnManyObjects;
			SpawnManyObjects();
		}
		else if(unlockablesMenu)
		{
			Eventz.OnShowThemesMenu.Observer += SpawnManyObjects;
		}
		else if (scoreScreen)
		{
			Eventz.OnShowScoreScreen.Observer += SpawnManyObjects;
		}
        else
		{
			Eventz.OnShowIngameMenu.Observer += SpawnManyObjects;
			Eventz.OnHideScoreScreen.Observer += SpawnManyObjects;
		}
	}



   void SpawnManyObjects()
	{
		foreach (GameObject g in objects) 
		{
			Destroy (g);
		}

		objects = new List<GameObject> ();

		positions = new List<Vector3>();
		for (int i = 0; i < 10; i++) 
		{
			Spawn ();
		}
	}

	private void Spawn()
	{
		// Redraws within x ±3 and y ±4.5 until the point is at least 1 unit from every earlier
		// point in this batch. This first draw is always replaced inside the loop.
		Vector3 pos = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-4.5f, 4.5f), 0);
		
		bool valid = false;
		
		while (!valid)
		{
			pos = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-4.5f, 4.5f), 0);
			valid = true;
			
			foreach (Vector3 v in positions)
			{
				if (Vector3.Distance(v, pos) < 1.0f)
				{
					valid = false;
					break;
				}
			}
		}
		
		// Created off to the side, then parented and placed by local position, so pos is relative
		// to the spawner.
		GameObject go = Instantiate(bgObjectPrefab, Vector3.right * 100, Quaternion.identity);
		objects.Add(go);
		positions.Add(pos);
		go.transform.parent = transform;
		go.transform.localPosition = pos;
	}
}

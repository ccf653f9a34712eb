/*
 * Spawns four enemies from one prefab at start, each 2 units right of the previous, keeps them in
 * a list, and exposes itself through a static field once Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	public static EnemyManager I;
	[SerializeField]
	private Enemy enemyPrefab;

	private List<Enemy> enemy = new List<Enemy>();
	// Use this for initialization
	void Start () {
		I = this;
		enemy.Add (Instantiate (enemyPrefab));
		enemy.Add (Instantiate (enemyPrefab));
		// Offsets from the enemy added just before, so positions chain: a first enemy at x=0 puts
		// the others at x=2, 4 and 6.
		enemy [enemy.Count - 1].GetComponent<Transform> ().localPosition = enemy[enemy.Count-2].GetComponent<Transform>().localPosition + new Vector3 (2f, 0f, 0f);
		enemy.Add (Instantiate (enemyPrefab));
		enemy [enemy.Count - 1].GetComponent<Transform> ().localPosition = enemy[enemy.Count-2].GetComponent<Transform>().localPosition + new Vector3 (2f, 0f, 0f);
		enemy.Add (Instantiate (enemyPrefab));
		enemy [enemy.Count - 1].GetComponent<Transform> ().localPosition = enemy[enemy.Count-2].GetComponent<Transform>().localPosition + new Vector3 (2f, 0f, 0f);

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CheckEnemyTop(Vector2 touchPosition)
	{
		for (int i = 0; i < enemy.Count; i++) {

		}
	}
}

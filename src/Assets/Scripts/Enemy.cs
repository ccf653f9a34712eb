using UnityEngine;

public class Enemy : MonoBehaviour
{
	private int hp;
	public int HP
	{
		get{ return this.hp; }
	}
	// Use this for initialization
	void Start () {
		hp = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public Vector3 GetPosition()
	{
		return this.gameObject.transform.localPosition;
	}

	void OnTriggerEnter2D(Collider2D c)
	{
		
		// Any collider tagged Attack removes this enemy on the first contact; hp is not consulted.
		if (c.tag == "Attack") {
			
			Debug.Log ("通ってます");
			Destroy (this.gameObject);
		}
	}
}

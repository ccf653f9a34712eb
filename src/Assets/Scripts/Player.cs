using UnityEngine;

public class Player : MonoBehaviour
{
	public int playerHP;
	const int MaxHp = 20;
	const float moveSpeed = 0.2f;
	// Use this for initialization
	void Start ()
	{
		playerHP = MaxHp;
	}

	// Update is called once per frame
	void Update ()
	{
		MovePlayer ();
	}

	private void MovePlayer ()
	{
		// Moves 0.2 units right every frame, so the speed depends on the frame rate.
		this.gameObject.transform.localPosition += new Vector3 (moveSpeed, 0f, 0f);
	}

	public float ReturnLocalPositionX ()
	{
		return this.gameObject.transform.localPosition.x;
	}
}

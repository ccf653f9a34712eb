using UnityEngine;
using UnityEngine.UI;

public class Line : MonoBehaviour
{
	public Vector3 originPosition;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Zangeki(GameObject obj)
	{
		
		// Spawns the given prefab at this line's position; destroying the line is left to the
		// caller.
		var effect = Instantiate (obj);
		effect.transform.localPosition = this.gameObject.transform.localPosition;
	}
}

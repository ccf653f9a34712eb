/*
 * Keeps one ground segment under a player that moves right every frame. Each frame it compares the
 * player's x with the current ground's x; once the player is more than 4.4 past it, that ground is
 * destroyed and the next is spawned 8 units further along, alternating between two prefabs.
 */
using UnityEngine;

public class GameSystem : MonoBehaviour
{
	[SerializeField]
	private GameObject stage1Prefab;
	[SerializeField]
	private GameObject stage2Prefab;
	[SerializeField]
	private Player player;

	private GameObject nowGround;
	private float groundX;
	private int groundCount;
	private float newGroundGenerationX = 8f;
	private float judgeX = 4.4f;
	// Use this for initialization
	void Start ()
	{
		// A scene object named Ground must exist, as its x is the first reference point.
		nowGround = GameObject.Find ("Ground");
		groundX = nowGround.transform.localPosition.x;
	}

	// Update is called once per frame
	void Update ()
	{
		if (CheckNecessaryGenerationGround ()) {
			groundCount++;
			Vector3 oldGroundPosition = nowGround.gameObject.transform.localPosition;
			Destroy (nowGround);
			// groundCount is raised first, so the first replacement is stage2, then stage1, stage2
			// and so on.
			if (groundCount % 2 == 1) {
				nowGround = Instantiate (stage2Prefab);
			} else {
				nowGround = Instantiate (stage1Prefab);
			}
			nowGround.gameObject.transform.localPosition = oldGroundPosition + new Vector3 (newGroundGenerationX, 0f, 0f);
			groundX = nowGround.transform.localPosition.x;
		}
	}

	private bool CheckNecessaryGenerationGround ()
	{
		//プレイヤーが地面tの4.4以上行ったら次の地面生成
		if (player.ReturnLocalPositionX () > judgeX + groundX) {
			return true;
		} else
			return false;
	}

	public void LoadScene ()
	{
		Application.LoadLevel ("prototype");
	}
}

/*
 * Turns mouse drags into a chain of line sprites and touches into taps or swipes. While the button
 * is held, each cursor move of more than 0.5 units from the last origin adds a rotated, stretched
 * segment, up to 20; on release each segment spawns a slash effect and is destroyed. On touch
 * lift, screen travel picks swipe or tap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
	private int touchCount;
	private float touchLength = 10;
	private bool isTouch;
	private Vector2 touchPosition;
	private Vector2 oldPosition;
	private bool mouseFlag;
	[SerializeField]
	private Line linePrefab;
	[SerializeField]
	private Text text;
	[SerializeField]
	private GameObject zyuuPrefab;
	[SerializeField]
	private GameObject zangekiPrefab;

	private List<Line> touchLine = new List<Line>();
    
	/// <summary>
	/// Once reached, further movement is ignored until release.
	/// </summary>
	const int ZangekiCount = 20;

	// Use this for initialization
	void Start ()
	{
		touchLine.Clear ();
		isTouch = false;
		touchCount = 0;
		mouseFlag = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButton (0) && ZangekiCount > touchLine.Count) {
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			if (touchLine.Count > 0) {
				//判定此処から
				Vector2 fingerDistance = new Vector3 (mousePosition.x, mousePosition.y, 0f) - touchLine [touchLine.Count - 1].originPosition;
				float vector2FingerDistanceMagnitude = Mathf.Sqrt (Mathf.Pow (fingerDistance.x, 2) + Mathf.Pow (fingerDistance.y, 2));
				if (vector2FingerDistanceMagnitude > 0.5f) {
					float lineScaleX = 1f;
					// Moves from 0.5 to 1.5 scale x by the distance with y at 1; longer moves keep
					// x at 1 and stretch y, e.g. 2.0 gives (1, 2).
					if (vector2FingerDistanceMagnitude < 1.5) {
						lineScaleX = vector2FingerDistanceMagnitude;
						vector2FingerDistanceMagnitude = 1f;
					} 

					touchLine.Add (Instantiate (linePrefab));
					touchLine [touchLine.Count - 1].originPosition = new Vector3 (mousePosition.x, mousePosition.y, 0f);
					touchLine [touchLine.Count - 1].transform.localScale = new Vector3 (lineScaleX, vector2FingerDistanceMagnitude, 1f);
					// Angle from the previous origin to the new one; subtracting 90 turns the
					// sprite's y axis along the stroke, so a rightward move gives -90.
					double radian = Mathf.Atan2 (touchLine [touchLine.Count - 1].originPosition.y - touchLine [touchLine.Count - 2].originPosition.y, touchLine [touchLine.Count - 1].originPosition.x - touchLine [touchLine.Count - 2].originPosition.x);
					float angle = (float)((radian * 180) / (Mathf.PI)) - 90;
					Debug.Log ("radian=" + angle);
					touchLine [touchLine.Count - 1].transform.eulerAngles = new Vector3 (0f, 0f, angle);
					// Centred between the two origins so the stretched sprite spans them.
					touchLine [touchLine.Count - 1].transform.localPosition = touchLine [touchLine.Count - 2].originPosition + new Vector3 (fingerDistance.x / 2f, fingerDistance.y / 2f);

				}
			} else {
				// First point of a drag: an invisible anchor that only supplies the origin for the
				// next segment.
				touchLine.Add (Instantiate (linePrefab));
				touchLine [touchLine.Count - 1].transform.localPosition = touchLine [touchLine.Count - 1].originPosition = new Vector3 (mousePosition.x, mousePosition.y, 0f);
				touchLine[touchLine.Count-1].GetComponent<SpriteRenderer>().color=Color.clear;

			}

		}
			else if(!Input.GetMouseButton (0) && touchLine.Count > 0)
			{
			for (int i = 0; i < touchLine.Count; i++) {
			
				touchLine [i].Zangeki (zangekiPrefab);
				Destroy (touchLine[i].gameObject);
			}

			// Emptied after the loop so the next drag starts with an anchor again.
			touchLine.Clear ();
			Debug.Log ("リセットしました");
		}

		if (Input.touchCount > 0) {
			
			// Only the first frame of a touch sets the start; later frames move the end.
			if (!isTouch) {
				
				touchPosition = Input.touches [0].position;
			}
			oldPosition = Input.touches [0].position;

			isTouch = true;
		}
		if (isTouch) {
			if (Input.touchCount == 0) {
				
				isTouch = false;
				Vector2 touchSwipeDistance = oldPosition - touchPosition;
				float distance = Mathf.Sqrt (touchSwipeDistance.x * touchSwipeDistance.x + touchSwipeDistance.y * touchSwipeDistance.y);
                
				string touchType = "タップです";
				// Distance is in screen pixels, so over 10 pixels is a swipe.
				if (touchLength < distance) {
					touchType = "スワイプです";
				
				} else {
					
					Vector3 worldPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);

					var zyuu = Instantiate (zyuuPrefab);
					zyuu.transform.localPosition = new Vector3 (worldPosition.x, worldPosition.y, 0f);
				}

                
				text.text = "" + distance + "=nagasa  touchLength=" + touchLength + touchType;
			}

		}
        
	}
}

/*
 * Removes its own game object when an animation event calls it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Zyuu : MonoBehaviour
{
	/// <summary>
	///Animationが終わったときに呼び出す
	/// </summary>
	void OnAnimationFinish(){
		Destroy (this.gameObject);
	}
}

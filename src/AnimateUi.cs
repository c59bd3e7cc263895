/*
 * Grows the UI element, waits SecondsDelayMove, slides it right, then destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class AnimateUi : MonoBehaviour
{

	public float SecondsDelayMove;

	public float ScaleAnimation = 1.3f;
	public float SecondsScale = 1f;

	void Start()
	{
		StartCoroutine(Animate());
	}

	IEnumerator Animate()
	{
		RectTransform rt = GetComponent<RectTransform>();
		Vector3 startScale = transform.localScale;
		while (rt.localScale.x < startScale.x * this.ScaleAnimation)
		{
			// Growth is proportional to the current scale, so reaching 1.3x takes about 0.26
			// seconds when SecondsScale is 1.
			rt.localScale += rt.localScale * Time.deltaTime / SecondsScale;
			yield return 0;
		}
		Timer moveTimer = new Timer(this.SecondsDelayMove);

		while(!moveTimer.IsExpired())
		{
			yield return 0;
		}

		// Moves 1000 units per second until world x reaches 1500.
		while (transform.position.x < 1500)
		{
			rt.position += Vector3.right * Time.deltaTime * 1000;
			yield return 0;
		}
		Destroy(this.gameObject);
	}

}

/*
 * Fills or empties an Image found on the parent object or its ancestors. Calling ImageState with 0
 * eases fillAmount toward 1 and calling it with 1 eases it toward 0; other values are ignored.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class ButtonFade : MonoBehaviour {
	Image image;
	GameObject Parent;
	bool mbFill;
	Transform mTParent;
	// Use this for initialization
	void Start () {
		mTParent = gameObject.transform.parent;
		Parent = mTParent.gameObject;
		image = Parent.GetComponentInParent<Image>();
		image.fillAmount = 0;
	}

	public void ImageState(int pType) {
		switch(pType) {
			case 0:
				StopCoroutine("FillOut");
				StartCoroutine("FillIn");
				break;
			case 1:
				StopCoroutine("FillIn");
				StartCoroutine("FillOut");
				break;
		}
	}

	IEnumerator FillIn() { 
		while(image.fillAmount < 1f) {
			// Lerp clamps its factor to 1, so at 60 fps about 83% of the remaining gap closes each
			// frame, and at 50 fps or slower the target is reached in one step.
			image.fillAmount = Mathf.Lerp(image.fillAmount, 1, Time.deltaTime * 50);
			yield return null;
		}
		StopCoroutine("FillIn");
	}

	IEnumerator FillOut() { 
		while(image.fillAmount > 0f) {
			image.fillAmount = Mathf.Lerp(image.fillAmount, 0f, Time.deltaTime * 50);
			yield return null;
		}
		StopCoroutine("FillOut");
	}

	void OnDisable () {
		// This leaves the fill empty for the next time the object is shown.
		image.fillAmount = 0;
	}
}

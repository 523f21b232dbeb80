/*
 * Slides a UI glow from its starting local position toward End_Pos. When it arrives, the object is
 * hidden, or for the Top type its Image alpha fades to zero first and then the object is hidden.
 * OnEnable resets the position and restarts the slide, so reactivating the object replays the
 * whole sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowAnimation : MonoBehaviour {

    private enum eGlow_Type {
        None = 0,
        Top,
        Middle,
    }
	[SerializeField]
	float Speed,FadeSpeed;
	[SerializeField]
	eGlow_Type Glow_type;
	[SerializeField]
	Vector3 Start_Pos,End_Pos;
	[SerializeField]
	bool isStartFading;

	[SerializeField]
	GuiLevelSelectionCanvas MainMenuRef;

	public bool isStartAnimation;

	RectTransform mRectTransform;
	Color mColor;
	Image ThisImage;

	void Awake()
	{
		mRectTransform = GetComponent<RectTransform> (); 
		Start_Pos = mRectTransform.localPosition;
	}

	void Update () 
	{
		if (isStartAnimation) 
		{
			// Speed is a step per frame and is not scaled by deltaTime.
			mRectTransform.localPosition = Vector3.MoveTowards (mRectTransform.localPosition, End_Pos, Speed);

			// MoveTowards lands exactly on End_Pos, so this check on x alone is met once the glow
			// arrives.
			if ( mRectTransform.localPosition.x >= End_Pos.x) 
			{
				isStartAnimation = false;
				if (Glow_type == eGlow_Type.Top) 
				{
					mColor = ThisImage.color;
					isStartFading = true;
				} 
				else 
				{
					gameObject.SetActive (false);
				}
				
			}
		}
		else if (isStartFading)	
		{
			// ThisImage is fetched in OnEnable only for the Top type, which is also the only type
			// that enters this fading branch.
			mColor.a = Mathf.MoveTowards (mColor.a, 0, FadeSpeed * Time.deltaTime);
			ThisImage.color = mColor;
			if (mColor.a.Equals (0)) {
				isStartFading = false;
				gameObject.SetActive (false); 
			}
		}
	}

	void OnEnable () 
	{
		mRectTransform.localPosition = Start_Pos;
		isStartAnimation = true;
		if (Glow_type == eGlow_Type.Top) {
			ThisImage = GetComponent<Image> ();
			ThisImage.color = new Color (ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 1);
		}
	}
}

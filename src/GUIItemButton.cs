/*
 * Wraps a Button and Image on the same object. Awake caches both, routes clicks to the manager,
 * and records the starting sprite as the normal look. Pointer down and up set and clear flags on
 * LevelHandler._Instance, chosen by the GameObject's name. SetNormal, SetSelected and SetDisabled
 * swap sprites, taking the pressed and disabled ones from the Button's sprite state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class GUIItemButton : GUIItem, IPointerDownHandler,IPointerUpHandler {
	
	private UnityEngine.UI.Image mImage;
	private UnityEngine.UI.Button mButton;

	private Sprite _NormalImage;
	private Sprite _PressedImage;

    PlayerControl _Handler;

    // Use this for initialization
    void Awake () {
        // _Handler stays null when the scene has no object named "Player".
        if (GameObject.Find("Player") != null)
        {
            _Handler = GameObject.Find("Player").GetComponent<PlayerControl>();
        }
        meGUIItemType 	= eGUI_ITEM_TYPE.Button;			
		mButton 		= this.GetComponent<UnityEngine.UI.Button > () as UnityEngine.UI.Button;
		
		if( mButton != null )
			mButton.onClick.AddListener ( ButtonClickCallBack );
		
		mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;
		// Saved so SetNormal can restore it later. This line dereferences mImage, so an Image must
		// be present at Awake.
		_NormalImage = mImage.sprite;

		
	}

	public void ButtonClickCallBack(){

        // Sends the object name first, then the item itself. _GUIItemsManager must already be
        // assigned through SetGUIItemsManager before any click.
        _GUIItemsManager.SetButtonClick(name);
		_GUIItemsManager.OnSelectedEvent(this);
		
	}

    public override void SetEnable(bool pEnable)
    {
        mButton.interactable = pEnable;
    }
	
	public override void SetColor ( Color pValue){
		// Fetches the Image lazily in case this runs before Awake has cached it.
		if( mImage == null )
			mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;
		
		mImage.color = pValue;
		
	}

	public override Color GetColor (){

		if( mImage == null )
			mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;

		return mImage.color;

	}
	
	public void SetNormal(){

		if( mButton != null )
			mButton.interactable = true;
		
		mImage.sprite 	= _NormalImage;
	}
	
	public void SetSelected(){
		// Reads the pressed sprite from the Button's sprite state, so mButton must be non-null
		// here.
		mImage.sprite 	= mButton.spriteState.pressedSprite;
	}
	
	public void SetDisabled(){
		
		if( mButton != null )
			mButton.interactable = false;

		mImage.sprite 	= mButton.spriteState.disabledSprite;
	}
    public void OnPointerDown(PointerEventData eventData)
    {
        // These names set isShootClicked on press, and OnPointerUp clears it for the same names.
        if (this.gameObject.name == "Shoot" || this.gameObject.name == "Spooter" || this.gameObject.name == "Pause" || this.gameObject.name == "AmmoGun1" || this.gameObject.name == "AmmoGun2" )
        {
            LevelHandler._Instance.isShootClicked = true;
        }

        // These names drive isMainMenuBtnClicked instead. Both flags live on the shared
        // LevelHandler singleton.
        if (this.gameObject.name == "Coin" || this.gameObject.name == "Energy" || this.gameObject.name == "Settings" || this.gameObject.name == "Enter" || this.gameObject.name == "WatchVideoUnlockBtn" || this.gameObject.name == "Gun1_Btn" || this.gameObject.name == "Gun2_Btn")
        {
            LevelHandler._Instance.isMainMenuBtnClicked = true;
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.gameObject.name == "Shoot" ||this.gameObject.name == "Spooter" || this.gameObject.name == "Pause" || this.gameObject.name == "AmmoGun1" || this.gameObject.name == "AmmoGun2" )
        {
            LevelHandler._Instance.isShootClicked = false;

        }

        if (this.gameObject.name == "Coin" || this.gameObject.name == "Energy" || this.gameObject.name == "Settings" || this.gameObject.name == "Enter" || this.gameObject.name == "WatchVideoUnlockBtn" || this.gameObject.name == "Gun1_Btn" || this.gameObject.name == "Gun2_Btn")
        {
            LevelHandler._Instance.isMainMenuBtnClicked = false;
        }
    }
}

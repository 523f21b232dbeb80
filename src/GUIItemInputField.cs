/*
 * Wraps an InputField. When editing ends, Awake's listener passes this item and the final text to
 * the manager. Color calls act on the sibling Image, which is fetched lazily if not yet cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIItemInputField : GUIItem {

	private UnityEngine.UI.Image mImage;
	private UnityEngine.UI.InputField mInputField;


	// Use this for initialization
	void Awake () {

		meGUIItemType 	= eGUI_ITEM_TYPE.InputField;			
		
		mInputField 		= this.GetComponent<UnityEngine.UI.InputField > () as UnityEngine.UI.InputField;
		
		if( mInputField != null )
			mInputField.onEndEdit.AddListener ( SubmitString );
		
		mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;
	}

	public void SubmitString( string pText ){
		_GUIItemsManager.OnInputFieldEvent (this, pText);
	}
	
	public override void SetEnable ( bool pEnable ){
		mInputField.interactable = pEnable;
	}

	public override void SetColor ( Color pValue){
		
		if( mImage == null )
			mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;
		
		
		
		mImage.color = pValue;
		
	}

	public override Color GetColor (){
		
		if( mImage == null )
			mImage = this.GetComponent<UnityEngine.UI.Image > () as UnityEngine.UI.Image;
		
	
		
		return mImage.color;
		
	}
}

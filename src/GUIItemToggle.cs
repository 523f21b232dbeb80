/*
 * Toggle item. CallBack reports the object name to the manager, SetEnable looks up the Toggle on
 * every call, and a press on an object named "Shoot" sets LevelHandler's shoot flag.
 */
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class GUIItemToggle : GUIItem, IPointerDownHandler   {

	// Use this for initialization
	void Awake () {
		meGUIItemType 	= eGUI_ITEM_TYPE.Toggle;			
	}
	
	public void CallBack () {
		_GUIItemsManager.SetButtonClick (name);
	}
	
	public override void SetEnable ( bool pEnable ){
		
		Toggle mData = this.GetComponent<UnityEngine.UI.Toggle > () as UnityEngine.UI.Toggle;
		
		
		mData.interactable = pEnable;
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        UnityEngine.Debug.Log(this.gameObject.name + " Was Clicked");
        if (this.gameObject.name == "Shoot")
        {
            LevelHandler._Instance.isShootClicked = true;
        }

        
        
    }
}

/*
 * Menu screen whose only handled click, "Play", tells the game event handler that play starts and
 * then loads the gameplay canvas.
 */
using UnityEngine;

public class GUIMenu : GUIItemsManager 
{
	void Start () 
	{
        

    }
	
    public override void SetButtonClick(string pName)
    {
        switch(pName)
        {
            case "Play" :
                _ScreenManager._Handler._EventHandler.OnStartPlay();
                _ScreenManager.LoadScreen("GUIGamePlayCanvas");
            break;
        }
    }
}

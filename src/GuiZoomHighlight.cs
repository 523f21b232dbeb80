using UnityEngine;

public class GuiZoomHighlight : MonoBehaviour
{
	public void SetZoom(bool pState)
	{
	}
}//Class..

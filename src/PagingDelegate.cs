/*
 * Turns on only the child Toggle at index pPage; any out-of-range index leaves all of them off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagingDelegate : MonoBehaviour {

	public void SetPageIndex(int pPage){
		for(int i=0; i<transform.childCount; i++){
			var child = transform.GetChild(i);

			var toggle = child.GetComponent<Toggle>();
			toggle.isOn = (i == pPage)?true:false;
		}
	}
}

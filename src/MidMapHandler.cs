using UnityEngine;

/// <summary>
/// Shows or hides the listed objects together at start, depending on _IsOn.
/// </summary>
public class MidMapHandler : MonoBehaviour {

	[SerializeField]
	GameObject[] _MidMapObjects;
	[SerializeField]
	bool _IsOn;

	void Start(){

		for (int i=0; i<_MidMapObjects.Length; i++) {
			_MidMapObjects[i].SetActive(_IsOn);
		}
	}//Start..
}//Class..

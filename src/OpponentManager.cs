using UnityEngine;
using UnityEngine.UI;

public class OpponentManager : MonoBehaviour {

	/// <summary>
	/// Unity serializes these public arrays, so they are set in the Inspector.
	/// </summary>
	public Transform[] _Team1, _Team2;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

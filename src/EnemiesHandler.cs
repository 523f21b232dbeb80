/*
 * Defines the eHitPlace body zones for hits; EnemiesHandler does nothing.
 */
using UnityEngine;

public enum eHitPlace
{
    None, Head, LowerBody, UpperBody
}

public class EnemiesHandler : MonoBehaviour {

	void Start () {
		
	}
	
}

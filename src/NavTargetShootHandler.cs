/*
 * Offers a public ResetPlayer method whose body performs no action.
 */
using UnityEngine;

public class NavTargetShootHandler : MonoBehaviour {

	public void ResetPlayer() {

	}

}

/*
 * Adds _Player as an extra target on every listed TargetShoot when SetTargetToPlayer is called.
 */
using UnityEngine;

public class TankerLevel : MonoBehaviour {

	[SerializeField]
	Transform _Player;

	public TargetShoot[] _EnemyShoot;

	public void SetTargetToPlayer(){

		for (int i=0; i<_EnemyShoot.Length; i++) {
			_EnemyShoot[i].SetPlayerAlsoAsTarget(_Player);
		}
	}//SetTargetToPlayer..

}//Class..

/*
 * Alerts every listed soldier through SetSoliderAlert on the first call; the flag turns later
 * calls into no-ops.
 */
using UnityEngine;

public class EnemiesAlert : MonoBehaviour {

	[SerializeField]
	NavEnemyMovement[] _NavEnemyMovement;

	bool mbIsAlert;

	public void SetAllSoliderAlert(){


		if (!mbIsAlert) {
			for (int i=0; i<_NavEnemyMovement.Length; i++) {
				_NavEnemyMovement[i].SetSoliderAlert();
			}
			mbIsAlert=true;
		}//if..

	}//SetAllSoliderAlert..

}//Class..

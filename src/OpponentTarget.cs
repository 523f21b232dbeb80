/*
 * Collects the children of _OpponentBase that are active at Awake into _Opponents, keeping child
 * order. It counts them first to size the array, so later activation changes are not reflected.
 */
using UnityEngine;

public class OpponentTarget : MonoBehaviour {
	
	[SerializeField]
	Transform _OpponentBase;

	public Transform[] _Opponents;

	int miActivePlayer;

	void Awake() {

		for (int i=0; i<_OpponentBase.childCount; i++) {
			if( _OpponentBase.GetChild(i).gameObject.activeSelf ) {
				miActivePlayer ++;
			}
		}

		_Opponents = new Transform[ miActivePlayer ];

		int pIndex = 0;
		for (int i=0; i<_OpponentBase.childCount; i++) {
			if( _OpponentBase.GetChild(i).gameObject.activeSelf ) {
				_Opponents[pIndex] = _OpponentBase.GetChild(i).transform;
				pIndex ++;
			}
		}

	}

	public Transform OppnentTargets(int pIndex) {
		return _Opponents[pIndex];
	}

}

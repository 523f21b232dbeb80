/*
 * Leads two teams through ordered destination points. Element 0 of each team is its captain, and
 * child i of each destination is the spot for member i. Start places team 1 on destination 0 and
 * sends its captain to destination 1. Each captain's arrival, through Navigation.MoveUp, moves the
 * members up, waits the matching delay and then sends the captain one destination further.
 */
using UnityEngine;

public class NavigationHandler : MonoBehaviour {

	[SerializeField]
	Navigation[] mTeam1;
	[SerializeField]
	Navigation[] mTeam2;

	[SerializeField]
	Transform[] mTeam1Destination;
	[SerializeField]
	Transform[] mTeam2Destination;

	[SerializeField]
	GameObject[] _FireParticles;

	[SerializeField]
	float[] mTeam1Delay;
	[SerializeField]
	float[] mTeam2Delay;

	[SerializeField]
	GameHandler _Handler;

	int miPartical;

	// Use this for initialization
	void Start () {
		for (int i=0; i<mTeam1.Length; i++) {
			mTeam1[i].SetPosition( mTeam1Destination[0].GetChild(i).position );
		}

		SetDestinationToCaptan ( 1, 1 );
	}

	public float GetDelay(int pWhichTeam , int pDestinationId) {

		// A team other than 1 or 2, or a destination id past the delay array, gives a delay of
		// zero.
		if (pWhichTeam == 1) {
			if( pDestinationId < mTeam1Delay.Length ) {
				return mTeam1Delay[ pDestinationId ];
			}
		} else if( pWhichTeam == 2 ) {
			if( pDestinationId < mTeam2Delay.Length ) {
				return mTeam2Delay[ pDestinationId ] ;
			}
		}

		return 0;
	}

	public void SetDestinationToCaptan(int pWhichTeam, int pDestinationId) {
		
		if (pWhichTeam == 1) {
			if( pDestinationId < mTeam1Destination.Length ) {
				mTeam1[ 0 ]._TeamId = pWhichTeam;
				mTeam1[ 0 ]._DestinationId = pDestinationId;
				mTeam1[ 0 ].SetTarget( mTeam1Destination[ pDestinationId ].GetChild( 0 ).position );
				mTeam1[ 0 ].SetStartMove( true );
			}
		} else if( pWhichTeam == 2 ) {
			if( pDestinationId < mTeam2Destination.Length ) {
				mTeam2[ 0 ]._TeamId = pWhichTeam;
				mTeam2[ 0 ]._DestinationId = pDestinationId;
				mTeam2[ 0 ].SetTarget( mTeam2Destination[ pDestinationId ].GetChild( 0 ).position );
				mTeam2[ 0 ].SetStartMove( true );
			}
		}
	}

	public void SetToDestination( int pWhichTeam, int pDestinationId ) {

		if (pWhichTeam == 1) {
			
			for (int i=1; i<mTeam1.Length; i++) {
				// Each destination needs at least as many children as the team has entries.
				mTeam1[ i ].SetTarget( mTeam1Destination[ pDestinationId ].GetChild( i ).position );
				mTeam1[ i ].SetStartMove( true );

				// Reaching the last destination lights that team's fire particle, provided the
				// team has at least one member besides the captain.
				if( pDestinationId >= mTeam1Destination.Length - 1 ) {
					_FireParticles[0].SetActive( true );
				}
			}

		} else if( pWhichTeam == 2 ) {
			
			for (int i=1; i<mTeam2.Length; i++) {
				mTeam2[ i ].SetTarget( mTeam2Destination[ pDestinationId ].GetChild( i ).position );
				mTeam2[ i ].SetStartMove( true );

				if( pDestinationId >= mTeam2Destination.Length - 1 ) {
					_FireParticles[1].SetActive( true );
				}

			}
			
		}
	}

}

using UnityEngine;

/// <summary>
/// Keeps facing the target each frame until marked dead.
/// </summary>
public class lookAt : MonoBehaviour
{
	[SerializeField] private Transform    _Target;

	private Transform mtTrans;

	bool IsDead;

	// Use this for initialization
	void Start ()
	{
		mtTrans = transform;
	}

	public void SetDead(bool pState)
	{
		IsDead = pState;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!IsDead)
		{
			// Once dead, the last facing is kept.
			mtTrans.LookAt(_Target);			
		}		
	}
}

/*
 * Alternates this object's MeshRenderer between a steady visible phase and a flashing phase, each
 * lasting _BlinkDelay seconds, with the flash toggling every _BlinkContinueDelay seconds.
 */
using UnityEngine;

public class GUIBlinkEffect : MonoBehaviour
{
	public float _BlinkDelay;
	public float _BlinkContinueDelay;
	
	private MeshRenderer mmMeshRender;
	
	private float mfTimeCount;
	private float mfTimeContinuousCount;
	private bool mbStartBlink = false;
	
	void Awake()
	{
		mmMeshRender = gameObject.GetComponent<MeshRenderer>();
	}
	
	void Update()
	{
		if(mmMeshRender != null)
		{
			// Real time since startup is used, so blinking continues when Time.timeScale is zero.
			if(Time.realtimeSinceStartup >= mfTimeCount)
			{
				mbStartBlink = !mbStartBlink;
				mmMeshRender.enabled = true;
				mfTimeCount = Time.realtimeSinceStartup + _BlinkDelay; 
			}	
		
			if(mbStartBlink)
			{
				if(Time.realtimeSinceStartup >= mfTimeContinuousCount)
				{
					mmMeshRender.enabled = !mmMeshRender.enabled;
					mfTimeContinuousCount = Time.realtimeSinceStartup + _BlinkContinueDelay; 
				}					
			}
		}
	}
}

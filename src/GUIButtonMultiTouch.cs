/*
 * Lets several touches press buttons at once: each frame, every touch that began is cast from the
 * GUI camera. A hit within 100 units on a collider named like this object reports a click to the
 * root's GUIItemsManager.
 */
using UnityEngine;

public class GUIButtonMultiTouch : MonoBehaviour
{
	private GUIItemsManager _GUIItemsManager;
	[SerializeField] private Sprite	_Normal;
	[SerializeField] private Sprite _Selected;
	[SerializeField] private Camera _GUICamera;
	
	private bool mbIsButtonDown;
	private bool mbIsButtonOver;

	void Awake()
	{
		_GUIItemsManager = transform.root.GetComponent<GUIItemsManager>();
	}

	void Start()
	{
		if(_GUICamera == null)
		{
			Debug.Log(gameObject.name);
			// Without an assigned camera, an object named "00 GUICamera" must exist or this
			// throws.
			_GUICamera = GameObject.Find("00 GUICamera").GetComponent<Camera>();
		}
	}

	void Update()
	{
		for(int i=0; i<Input.touchCount; i++) 
		{
			Touch t = Input.GetTouch(i);
			if(t.phase == TouchPhase.Began) 
			{
				// Construct a ray from the current touch coordinates
				Ray ray = _GUICamera.ScreenPointToRay(t.position);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit, 100f))
				{
					if(hit.collider.name == gameObject.name)
					{
						_GUIItemsManager.SetButtonClick(hit.collider.name);
					}
				}
			}
		}
	}
}

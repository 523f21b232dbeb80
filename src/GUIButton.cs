/*
 * Turns pointer events on a sprite button into calls on the GUIItemsManager on the root transform,
 * naming the button by its GameObject name. Unity's OnMouse callbacks and the ones suffixed 1
 * differ only in the sprites they show on hover and release. A press sets the down flag, and
 * hovering while down sets the over flag and reports a hover. Leaving clears the over flag, and
 * release reports a click only while the over flag is set, then reports button up.
 */
using UnityEngine;

public class GUIButton : MonoBehaviour
{
	private GUIItemsManager _GUIItemsManager;
	private SpriteRenderer	_SpriteRenderer;
	
	[SerializeField] private Sprite	_Normal;
	[SerializeField] private Sprite _Selected;
	[SerializeField] private Sprite _Over;
	
	private bool mbIsButtonDown;
	private bool mbIsButtonOver;

	void Awake()
	{
		// Requires a GUIItemsManager on the root; without it every report call below throws.
		_GUIItemsManager = transform.root.GetComponent<GUIItemsManager>();
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		}
	}

	void OnEnable()
	{
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer.sprite = _Normal;
		}
	}

	public void SetNormal()
	{
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer.sprite = _Normal;
		}
	}
	
	public void SetSelected()
	{
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer.sprite = _Selected;
		}
	}

	public void OnMouseDown1()
	{
		Debug.Log(gameObject.name+" : OnMouseDown1");
		mbIsButtonDown = true;
		mbIsButtonOver = false;
		_GUIItemsManager.SetButtonDown(gameObject.name);
	}
	
	public void OnMouseUp1()
	{
		Debug.Log(gameObject.name+" : OnMouseUp1");
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer.sprite = _Selected;
		}
		mbIsButtonDown = false;
		if(mbIsButtonOver)
		{
			_GUIItemsManager.SetButtonClick(gameObject.name);
		}
		_GUIItemsManager.SetButtonUp(gameObject.name);
	}
	
	public void OnMouseExit1()
	{
		if(mbIsButtonDown)
		{
			if(mbIsButtonOver)
			{
				if(GetComponent<SpriteRenderer>() != null)
				{
					_SpriteRenderer.sprite = _Normal;
				}
				mbIsButtonOver = false;
			}
		}
	}
	
	public void OnMouseOver1()
	{
		if(mbIsButtonDown)
		{
			if(!mbIsButtonOver)
			{
				if(GetComponent<SpriteRenderer>() != null)
				{
					_SpriteRenderer.sprite = _Over;
				}
				_GUIItemsManager.SetButtonHover(gameObject.name);
				mbIsButtonOver = true;
			}
		}
	}
	
	public void OnMouseDown()
	{
		mbIsButtonDown = true;
		mbIsButtonOver = false;		
		_GUIItemsManager.SetButtonDown(gameObject.name);
	}
	
	public void OnMouseUp()
	{
		if(GetComponent<SpriteRenderer>() != null)
		{
			_SpriteRenderer.sprite = _Normal;
		}
		mbIsButtonDown = false;		
		// Unity sends OnMouseUp to the pressed collider even when released elsewhere, so the over
		// flag, cleared by OnMouseExit, is what cancels a click dragged off the button.
		if(mbIsButtonOver)
		{
			_GUIItemsManager.SetButtonClick(gameObject.name);
		}
		_GUIItemsManager.SetButtonUp(gameObject.name);
	}
	
	public void OnMouseExit()
	{
		if(mbIsButtonDown)
		{
			if(mbIsButtonOver)
			{
				if(GetComponent<SpriteRenderer>() != null)
				{
					_SpriteRenderer.sprite = _Normal;
				}
				mbIsButtonOver = false;
			}
		}
	}
	
	public void OnMouseOver()
	{
		if(mbIsButtonDown)
		{
			if(!mbIsButtonOver)
			{
				if(GetComponent<SpriteRenderer>() != null)
				{
					_SpriteRenderer.sprite = _Selected;
				}
				_GUIItemsManager.SetButtonHover(gameObject.name);
				mbIsButtonOver = true;
			}
		}
	}
	
	public void OnClick()
	{
		// Reports a click directly, without the press and hover checks.
		_GUIItemsManager.SetButtonClick(gameObject.name);
	}
}

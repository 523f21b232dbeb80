/*
 * Base class for UI controls held by a GUIItemsManager. Subclasses override the enable and color
 * hooks. The animation methods forward to a GUIAnimator on the same GameObject when one is
 * attached, and do nothing otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class GUIItem : MonoBehaviour {

	public GUIItemsManager			_GUIItemsManager; 	// 管理中心
	protected eGUI_ITEM_TYPE		meGUIItemType;		// 控制类型

	public virtual void SetEnable ( bool pEnable ){}
		
		
	public virtual void SetColor ( Color pValue){}

	public virtual Color GetColor (){
		// Base default is opaque white (1,1,1,1) unless a subclass overrides it.
		return new Color(1,1,1,1);
	}
	
	public virtual void LoadAnimationStateType( eAnimatedStateType pType )
	{
		GUIAnimator animator = this.GetComponent<GUIAnimator>();
		if( animator != null )
			animator.LoadAnimationStateWithType( pType );
	}

	public virtual void SetGUIItemsManager( GUIItemsManager pManager )
	{	
		_GUIItemsManager = pManager;
	}
	
	/// <summary>
	/// Returns 1 when the GUIAnimator accepts the transition and 0 otherwise or when there is no
	/// animator, so callers can sum counts over many items.
	/// </summary>
	public virtual int AnimateToState( eAnimatedStateType pType, Action pAction, bool pbImmediate )
	{
		int nCount = 0;
		GUIAnimator animator = this.GetComponent<GUIAnimator>();
		
		if( animator != null && animator.AnimateToState( pType, pAction ,pbImmediate ) )
			nCount++;
		

		return nCount;
	}

	public virtual void SetAnimationStateWithType( eAnimatedStateType pType )
	{
		GUIAnimator animator = this.GetComponent<GUIAnimator>();
		if( animator != null )
			animator.SetAnimationStateWithType( pType );
	}

}

using UnityEngine;

/// <summary>
/// Follows the scroll snap's 0..1 value: its anchored position moves from _StartPos (0) to _EndPos
/// (1), e.g. a parallax layer behind the map pages.
/// </summary>
public class CustomScrollItem : MonoBehaviour
{
	[SerializeField]
	Vector2 _StartPos;
	[SerializeField]
	Vector2 _EndPos;

	public void OnScrollValue(float pValue)
	{
		GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(_StartPos, _EndPos, pValue);
	}
}//Class..

using UnityEngine;

/// <summary>
/// Empty virtual methods let callers start or stop any action without knowing its subclass.
/// </summary>
public class ActionScript : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
    {
    }
    
    // Update is called once per frame
    void Update()
    {
    }
    
    public virtual void Animate()
    {
    }
    public virtual void StopAnimating()
    {
    }
}

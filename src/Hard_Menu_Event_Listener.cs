using UnityEngine;

/// <summary>
/// Base for components refreshed by the menu event dispatcher. Start subscribes to the static
/// UpdateHandler and calls OnUpdate once. After that, OnUpdate runs only for events whose id
/// matches, and OnDestroy unsubscribes.
/// </summary>
public class Hard_Menu_Event_Listener : MonoBehaviour {

    public int id;

	// Use this for initialization
	void Start () {
        _Menu_LeveL_EventDispatcher.UpdateHandler += OnUpdateListener;
        OnUpdate();
	}
    
    void OnDestroy() {
        _Menu_LeveL_EventDispatcher.UpdateHandler -= OnUpdateListener;
    }
	public virtual void OnUpdate () {
	
	}
    public void OnUpdateListener(int _id) {
	    if(_id == id) {
		OnUpdate();
	    }
	
    }
}

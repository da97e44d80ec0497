/*
 * Gives a MonoBehaviour type T one lazily found instance. The first access searches the scene, and
 * if none exists it creates a GameObject named after the type with T attached.
 */
using UnityEngine;

public abstract class Singletone<T> : EventDispatcher where T  : UnityEngine.MonoBehaviour {

	private static T _instance;

    //-------------------------------------------------------------------
    protected Singletone() { }

    //-------------------------------------------------------------------
    public static T instance
    {
    	get
	    {
		    if(_instance == null)
		    {
			    _instance = FindObjectOfType(typeof(T)) as T;
                
			    if (_instance == null)
			    {
				    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }
		    }
    		
            return _instance;
	    }
    }

    //-------------------------------------------------------------------
    public static bool IsDestroyed
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed object as null, so this is
			// true both before first access and after destruction.
			if(_instance == null)
				return true;
			
			return false;
		}
	}
}

/*
 * Base for pooled components, with hooks before an object is taken or hidden.
 */
using UnityEngine;
using Object=UnityEngine.Object;

public abstract class ReuseableObject: MonoBehaviour
{	
	public abstract void BeforeGetObject();
	
	public abstract void BeforeHideObject();
	
}

/*
 * A base presenter that caches its View component in Awake and then calls the overridable
 * OnRegister hook.
 */
using UnityEngine;

public class ViewPresenter : MonoBehaviour
{
    public View view;

    protected void Awake()
    {
        view = GetComponent<View>();
        OnRegister();
    }

    protected virtual void OnRegister()
    {
    }
}

/*
 * Logs "Anim" whenever a renderer on this object becomes visible to a camera; every other callback
 * here is empty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AlertsAnim : MonoBehaviour
{
    public AlertsAnim()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnBecameVisible()
    {
        Debug.Log("Anim");
    }

    public virtual void Main()
    {
    }
}

/*
 * Holds Transform references assigned in the Unity inspector for other scripts to reach; its
 * lifecycle methods are empty and it has no behaviour.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AllMenu : MonoBehaviour
{
    public Transform iconPref;
    public Transform BotMenuPref;
    public Transform OrderCountPref;
    public Transform SimulateMenu;
    public Transform InGameOptions;
    public Transform Indicator;

    public AllMenu()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}

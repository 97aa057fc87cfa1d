/*
 * Gathers inspector-assigned Transform references to tutorial and alert objects in one component;
 * Start, Update and Main are empty, so the fields are only read or assigned from outside.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AllTutorials : MonoBehaviour
{
    public Transform PushPullTutor;
    public Transform RotatorTutor;
    public Transform MoverTutor;
    public Transform SpinerTutor;
    public Transform RPTutor;
    public Transform SwitcherTutor;
    public Transform SwapperTutor;
    public Transform MainObjective;
    public Transform OrderAlert;
    public Transform CollisionAlert;
    public Transform ModuleAlert;

    public AllTutorials()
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

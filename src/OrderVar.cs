/*
 * Holds a module's order number, read by the panel's Link; OrderCount overwrites it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OrderVar : MonoBehaviour {
	public int orderCounter;
	
	void Start () {
	}

	void Update () {
	}

	public void OrderCount (int count) {
		orderCounter = count;
	}
}

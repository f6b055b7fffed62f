/*
 * Brings this window's Canvas in front of every other active Canvas when enabled or shown, by
 * raising its sorting order above the highest found; closing destroys the window.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Canvas))]
public class BaseWindow : MonoBehaviour {
	
	protected virtual void OnEnable() {
	    SetToFront();
	}
	
	private void SetToFront () {
	    transform.SetAsLastSibling();
	
	    var canvases = FindObjectsOfType<Canvas>();
	    if (canvases.Length > 0) {
	        Array.Sort(canvases, (x, y) => {
	            if (x.sortingOrder > y.sortingOrder) { return 1; }
	            if (x.sortingOrder < y.sortingOrder) { return -1; }
	            return 0;
	        });
	        // After the ascending sort the last element holds the highest order, e.g. orders 0, 3,
	        // 5 give this Canvas 6.
	        GetComponent<Canvas>().sortingOrder = canvases[canvases.Length - 1].sortingOrder + 1;
	    }
	}
	
	protected virtual void Show() {
	    SetToFront();
	}
	
	protected virtual void Close() {
	    Destroy(gameObject);
	}
}

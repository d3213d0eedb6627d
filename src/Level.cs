/*
 * Holds two public NavigationNode references, from and to, and its Start body is empty.
 */
using UnityEngine;


public class Level : MonoBehaviour {
	public NavigationNode from; 
	public NavigationNode to;
	public void Start() {
	}
}

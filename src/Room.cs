/*
 * Holds the NavigationNode array from which CharacterBehavior.GotoRoom picks one target at random;
 * its Start and Update bodies are empty.
 */
using UnityEngine;

public class Room : MonoBehaviour {
	public NavigationNode[] navigationNodes;

	void Start () {
	
	}

	void Update () {
	
	}
}

/*
 * Turns mouse input into character selection and move orders. A left press released within 0.1
 * seconds is a click that selects the first Player-tagged collider under the cursor. A longer hold
 * is a drag: OnGUI draws a screen box during it, and on release every Player collider inside the
 * matching world area is selected. A right release sends each selected character to the
 * Room-tagged object under the cursor. ClearSelection keeps SelectedCharacters and each
 * character's IsSelected flag in step.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameManager : MonoBehaviour {

	public List<CharacterBehavior> SelectedCharacters;

	private float mLatestMouseDownTime;
	private Vector3 mLatestMouseDownPosition;

	private bool mIsMouseButtonDown;
	private bool mWasMouseDragDetected;

	// Use this for initialization
	void Start () {
		SelectedCharacters = new List<CharacterBehavior>();
	}
	
	// Update is called once per frame
	void Update () {
		CheckMouseClick();
	}

	void CheckMouseClick () {
		if(Input.GetMouseButtonDown(0)) {
			mLatestMouseDownTime = Time.time;
			mLatestMouseDownPosition = Input.mousePosition;
			mIsMouseButtonDown = true;
		}

		if(Input.GetMouseButtonUp(0)) {
			// A press at 2.00 s released at 2.05 s gives 0.05 < 0.1, so it is a click. A release
			// at 2.50 s selects by area only because the hold check below flagged a drag on an
			// earlier frame.
			if(Time.time - mLatestMouseDownTime < 0.1f) {
				OnMouseClickDetected();
			}else if(mWasMouseDragDetected == true) {
				SelectCharactersInMouseRect();
			}

			mIsMouseButtonDown = false;
			mWasMouseDragDetected = false;
		}

		// Once the button has been held past 0.1 s this flags a drag, which also makes OnGUI start
		// drawing the box.
		if(mIsMouseButtonDown && Time.time - mLatestMouseDownTime > 0.1f) {
			mWasMouseDragDetected = true;
		}

		if(Input.GetMouseButtonUp(1)) {
			OnRightMouseClickDetected();
		}
	}

	void SelectCharactersInMouseRect () {
		Vector2 mouseDownPosition = Camera.main.ScreenToWorldPoint(mLatestMouseDownPosition);
		Vector2 currentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The two points are opposite corners of the area, so a drag in any direction gives the
		// same rectangle.
		Collider2D[] colliders = Physics2D.OverlapAreaAll(mouseDownPosition, currentMousePosition);
		ClearSelection();
		foreach(Collider2D collider in colliders) {
			if(collider.gameObject.tag == "Player") {
				CharacterBehavior character = collider.gameObject.GetComponent<CharacterBehavior>();
				if(!SelectedCharacters.Contains(character)) {
					character.IsSelected = true;
					SelectedCharacters.Add(character);
				}
			}
		}
	}

	void OnGUI () {
		if(mWasMouseDragDetected == true) {
			DrawGUIBox(mLatestMouseDownPosition, Input.mousePosition);
		}
	}

	private static void DrawGUIBox(Vector2 orgBoxPos, Vector2 endBoxPos) {
		// Input.mousePosition counts y upward while GUI rectangles count it downward, so each y is
		// flipped with Screen.height; a corner at exactly (0,0) skips drawing.
		if (orgBoxPos != Vector2.zero && endBoxPos != Vector2.zero)
			GUI.Box(new Rect(
				Mathf.Min(orgBoxPos.x, endBoxPos.x),
				Mathf.Min(Screen.height - orgBoxPos.y, Screen.height - endBoxPos.y),
				Mathf.Abs(endBoxPos.x - orgBoxPos.x),
				Mathf.Abs(Screen.height - orgBoxPos.y - (Screen.height - endBoxPos.y))), string.Empty);
	}
	
	void OnMouseClickDetected () {
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D[] colliders = Physics2D.OverlapCircleAll(worldPosition, 0.1f);
		ClearSelection();
		foreach(Collider2D collider in colliders) {
			// Only the first Player collider found is selected; the break ends the scan.
			if(collider.gameObject.tag == "Player") {
				SelectedCharacters.Add(collider.gameObject.GetComponent<CharacterBehavior>());
				foreach(CharacterBehavior character in SelectedCharacters) {
					character.IsSelected = true;
				}
				break;
			}
		}
	}

	void OnRightMouseClickDetected () {
		if(SelectedCharacters.Count == 0) {
			return;
		}

		// A ray with zero direction acts as a point query at the cursor's world position.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
		if(hit.collider != null && hit.collider.gameObject.tag == "Room") {
			Room room = hit.collider.gameObject.GetComponent<Room>();
			foreach(CharacterBehavior character in SelectedCharacters) {
				character.GotoRoom(room);
			}
		}
	}

	void ClearSelection () {
		foreach(CharacterBehavior character in SelectedCharacters) {
			character.IsSelected = false;
		}
		SelectedCharacters.Clear();
	}
}

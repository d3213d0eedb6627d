// The host's part that a Unity scene would hold: builds the scene in code from the real classes and feeds the mouse.
using System;
using System.Linq;
using UnityEngine;

public static class Scene {
	// The camera shows the world from (0, 0) at this scale, so a world point's pixels are its coordinates times it.
	public const float PixelsPerUnit = 40;

	public static GameManager Manager;
	public static LevelOld Level;
	public static Room RoomA;
	public static Room RoomB;
	public static CharacterBehavior Alice;
	public static CharacterBehavior Bob;

	// Room A and room B, joined by a corridor node; Alice and Bob stand on room A's nodes.
	public static void Build () {
		Engine.Clear();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = Screen.height/PixelsPerUnit/2;
		camera.transform.position = new Vector3(Screen.width/PixelsPerUnit/2, Screen.height/PixelsPerUnit/2, -10);
		Manager = new GameObject("Game Manager").AddComponent<GameManager>();
		Level = new GameObject("Level").AddComponent<LevelOld>();
		Level.width = 24;
		Level.height = 16;

		NavigationNode a1 = AddNode(3, 4), a2 = AddNode(5, 4), corridor = AddNode(10, 4), b1 = AddNode(15, 4), b2 = AddNode(17, 4);
		Link(a1, a2, corridor, b1, b2);
		RoomA = AddRoom(4, 4, 6, 6, a1, a2);
		RoomB = AddRoom(16, 4, 6, 6, b1, b2);
		Alice = AddCharacter("Alice", a1);
		Bob = AddCharacter("Bob", a2);
	}

	public static NavigationNode AddNode (float x, float y) {
		GameObject node = GameObject.CreatePrimitive(PrimitiveType.Quad);
		node.name = "Node";
		node.transform.position = new Vector3(x, y);
		NavigationNode navigationNode = node.AddComponent<NavigationNode>();
		navigationNode.navigationNodes = new NavigationNode[0];
		return navigationNode;
	}

	// Links each node of the chain with the next, both ways.
	public static void Link (params NavigationNode[] chain) {
		for(int i = 1; i < chain.Length; i++) {
			chain[i - 1].navigationNodes = chain[i - 1].navigationNodes.Append(chain[i]).ToArray();
			chain[i].navigationNodes = chain[i].navigationNodes.Append(chain[i - 1]).ToArray();
		}
	}

	static Room AddRoom (float x, float y, float width, float height, params NavigationNode[] nodes) {
		GameObject room = new GameObject("Room");
		room.tag = "Room";
		room.transform.position = new Vector3(x, y);
		room.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		Room script = room.AddComponent<Room>();
		script.navigationNodes = nodes;
		return script;
	}

	static CharacterBehavior AddCharacter (string name, NavigationNode node) {
		GameObject body = new GameObject(name);
		body.tag = "Player";
		body.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		body.AddComponent<Rigidbody2D>().drag = 5;
		GameObject sprite = AddChild(body, new GameObject("Sprite"));
		GameObject gui = AddChild(body, new GameObject("GUI"));
		AddChild(gui, new GameObject("Health Bar")).AddComponent<LineRenderer>();
		AddChild(gui, GameObject.CreatePrimitive(PrimitiveType.Quad)).name = "Selection";
		body.transform.position = node.transform.position;

		CharacterMovement movement = body.AddComponent<CharacterMovement>();
		movement.AccelerationForce = 10;
		movement.CurrentNavigationNode = node;
		movement.CharacterSprite = sprite.transform;
		CharacterBehavior character = body.AddComponent<CharacterBehavior>();
		character.Name = name;
		character.CharacterSpriteAnimator = sprite.AddComponent<Animator>();
		character.SpecialAbility = body.AddComponent<HipsterSpecialAbility>();
		return character;
	}

	static GameObject AddChild (GameObject parent, GameObject child) {
		child.transform.SetParent(parent.transform);
		return child;
	}

	public static bool MarkerShown (CharacterBehavior character) {
		return character.transform.Find("GUI/Selection").gameObject.renderer.enabled;
	}

	public static LineRenderer HealthBar (CharacterBehavior character) {
		return (LineRenderer)character.transform.Find("GUI/Health Bar").gameObject.renderer;
	}

	public static Vector3 Pixels (Vector3 world) {
		return new Vector3(world.x*PixelsPerUnit, world.y*PixelsPerUnit);
	}

	public static void Press (int button, Vector3 pixels) {
		Input.mousePosition = pixels;
		Input.SetMouseButton(button, true);
		Engine.Frame();
	}

	public static void Release (int button, Vector3 pixels) {
		Input.mousePosition = pixels;
		Input.SetMouseButton(button, false);
		Engine.Frame();
	}

	// Pressed and released one frame apart, well within GameManager's 0.1 s for a click.
	public static void Click (int button, Vector3 pixels) {
		Press(button, pixels);
		Release(button, pixels);
	}

	// Presses the left button at one point and holds it at another for 0.2 s, past GameManager's 0.1 s for a click.
	public static void Drag (Vector3 fromPixels, Vector3 toPixels) {
		Press(0, fromPixels);
		Input.mousePosition = toPixels;
		FramesFor(0.2f);
	}

	public static void FramesFor (float seconds) {
		float until = Time.time + seconds;
		FramesWhile(() => Time.time < until);
	}

	// Runs frames while the condition holds, at most a minute's worth; returns how many ran.
	public static int FramesWhile (Func<bool> condition) {
		int frames = 0;
		for(; frames < 3000 && condition(); frames++) {
			Engine.Frame();
		}
		return frames;
	}
}

// The start: plays the host, runs the scene's frames with scripted mouse input and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main () {
		Scene.Build();
		// Frame calls each script's Start once before its first update, so the scripts have set
		// themselves up before the level's direct children are counted below.
		Engine.Frame();
		Console.WriteLine("LevelOld split {0} by {1} into {2} rooms", Scene.Level.width, Scene.Level.height, Scene.Level.transform.Cast<Transform>().Count());

		// Button 0 is the left button. Pixels maps Alice's node at (3, 4) to (120, 160), and the
		// camera built by Scene maps that back to (3, 4).
		Scene.Click(0, Scene.Pixels(Scene.Alice.transform.position));
		Console.WriteLine("Left click on Alice: {0}", Selection());

		CharacterMovement walker = Scene.Alice.GetComponent<CharacterMovement>();
		Scene.Click(1, Scene.Pixels(new Vector3(16, 6)));
		// Counts frames until Alice stops walking, at most 3000. It gives 0 if the click started
		// no walk.
		int frames = Scene.FramesWhile(() => walker.IsWalking);
		NavigationNode reached = walker.CurrentNavigationNode;
		Console.WriteLine("Right click in room B: Alice walked {0} frames, stopped at {1}, on the node at {2}, one of room B's nodes: {3}",
			frames, Show(Scene.Alice.transform.position), Show(reached.transform.position), Scene.RoomB.navigationNodes.Contains(reached));

		// World (1, 2) and (19, 6) are pixels (40, 80) and (760, 240).
		Vector3 from = Scene.Pixels(new Vector3(1, 2)), to = Scene.Pixels(new Vector3(19, 6));
		Scene.Drag(from, to);
		// Each frame clears GUI.Boxes before OnGUI, so only the boxes from the drag's last frame
		// are listed.
		foreach(Rect box in GUI.Boxes) {
			Console.WriteLine("Drag from {0} to {1} held 0.2 s: OnGUI drew a box at ({2}, {3}), {4} by {5}", Show(from), Show(to), box.x, box.y, box.width, box.height);
		}
		Scene.Release(0, to);
		Console.WriteLine("After the drag: {0}", Selection());

		// The second hit, 100, is more than Bob's remaining 70 health.
		foreach(int damage in new[] { 30, 100 }) {
			Scene.Bob.GetHit(damage);
			Engine.Frame();
			Animator animator = Scene.Bob.CharacterSpriteAnimator;
			Console.WriteLine("GetHit({0}) on Bob: Health {1}, health bar ends at x = {2:0.000}, Hit {3}, Death {4}", damage, Scene.Bob.Health,
				Scene.HealthBar(Scene.Bob).GetPosition(1).x, animator.GetBool("Hit"), animator.GetBool("Death"));
		}

		Scene.Alice.DoSpecialAbility();
		Console.WriteLine("DoSpecialAbility on Alice, whose SpecialAbility is a {0}: it has no effect by its own definition", Scene.Alice.SpecialAbility.GetType().Name);
	}

	static string Selection () {
		return "selected " + string.Join(", ", Scene.Manager.SelectedCharacters.Select(character => character.Name))
			+ string.Concat(new[] { Scene.Alice, Scene.Bob }.Select(character =>
				string.Format("; {0}'s marker shown: {1}", character.Name, Scene.MarkerShown(character))));
	}

	static string Show (Vector3 v) {
		return string.Format("({0:0.00}, {1:0.00})", v.x, v.y);
	}
}

/*
 * Builds the example scene before every test and checks what the scripts leave behind. The tests
 * drive the mouse through Scene, call the characters' and nodes' methods directly, or run frames,
 * then read transforms, renderers, animators and the manager's selection. Because Scene.Build
 * starts with Engine.Clear, no objects or clock time carry over from one test to the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene: rooms A and B joined by a corridor node, Alice and Bob in room A.
public class Tests {
	/// <summary>
	/// xUnit makes a new Tests instance for each test, so this constructor runs before each one.
	/// The single frame runs every script's Start before the test acts.
	/// </summary>
	public Tests () {
		Scene.Build();
		Engine.Frame();
	}

	[Fact]
	public void LevelOldTilesItsAreaWithWalledLitRooms () {
		float area = 0;
		foreach(Transform room in Scene.Level.transform) {
			Assert.Equal("Room", room.gameObject.name);
			// Every room must hold exactly eight children whose names start with "Wall ".
			Assert.Equal(8, room.Cast<Transform>().Count(part => part.gameObject.name.StartsWith("Wall ")));
			Assert.NotNull(room.Find("The Light").gameObject.light);
			Vector3 floor = room.Find("Floor").localScale;
			// Each floor is 0.2 smaller than its cell in both directions. Adding that back and
			// summing over all rooms must give the level's 24 by 16 = 384, to two decimals.
			area += (floor.x + 0.2f)*(floor.y + 0.2f);
		}
		Assert.Equal(24*16, area, 2);
	}

	[Fact]
	public void ClickSelectsOneCharacterAndClickOnFloorClears () {
		Scene.Click(0, Scene.Pixels(Scene.Alice.transform.position));
		Assert.Equal(new[] { Scene.Alice }, Scene.Manager.SelectedCharacters);
		Assert.True(Scene.Alice.IsSelected && Scene.MarkerShown(Scene.Alice));
		Assert.False(Scene.Bob.IsSelected || Scene.MarkerShown(Scene.Bob));

		// (4, 6) lies inside room A's collider, which spans y 1 to 7, but away from both
		// characters.
		Scene.Click(0, Scene.Pixels(new Vector3(4, 6)));
		Assert.Empty(Scene.Manager.SelectedCharacters);
		Assert.False(Scene.Alice.IsSelected || Scene.MarkerShown(Scene.Alice));
	}

	[Fact]
	public void DragDrawsItsBoxAndReplacesTheSelectionWithThePlayersInside () {
		Scene.Click(0, Scene.Pixels(Scene.Bob.transform.position));
		// World (2, 3) to (4, 5) is pixels (80, 120) to (160, 200). The expected box's y of 400 is
		// 600 − 200, measured from the top. Alice at (3, 4) is inside the dragged area. Bob's
		// collider spans x 4.75 to 5.25, so it is not.
		Scene.Drag(Scene.Pixels(new Vector3(2, 3)), Scene.Pixels(new Vector3(4, 5)));
		Rect box = Assert.Single(GUI.Boxes);
		Assert.Equal(new[] { 80f, 400f, 80f, 80f }, new[] { box.x, box.y, box.width, box.height });

		Scene.Release(0, Input.mousePosition);
		Assert.Equal(new[] { Scene.Alice }, Scene.Manager.SelectedCharacters);
		Assert.False(Scene.Bob.IsSelected);
	}

	[Fact]
	public void RightClickOnRoomSendsOnlySelectedCharactersThere () {
		CharacterMovement[] movements = { Scene.Alice.GetComponent<CharacterMovement>(), Scene.Bob.GetComponent<CharacterMovement>() };
		Scene.Click(1, Scene.Pixels(new Vector3(16, 6)));
		// Nobody is selected yet, so the right click starts no walk and no frame runs.
		Assert.Equal(0, Scene.FramesWhile(() => movements.Any(movement => movement.IsWalking)));

		// (2, 3) to (6, 5) covers both Alice at (3, 4) and Bob at (5, 4).
		Scene.Drag(Scene.Pixels(new Vector3(2, 3)), Scene.Pixels(new Vector3(6, 5)));
		Scene.Release(0, Input.mousePosition);
		Scene.Click(1, Scene.Pixels(new Vector3(16, 6)));
		Scene.FramesWhile(() => movements.Any(movement => movement.IsWalking));
		foreach(CharacterMovement movement in movements) {
			Assert.False(movement.IsWalking);
			Assert.Contains(Scene.RoomB.navigationNodes, node => (node.transform.position - movement.transform.position).magnitude < 1);
		}
	}

	[Fact]
	public void FindPathTakesTheShorterRouteAndGivesNullWhenUnreachable () {
		// The search meets corner first from alongside, the dearer way, then finds the cheaper way over above.
		NavigationNode start = Scene.AddNode(0, 0), alongside = Scene.AddNode(1, 0), above = Scene.AddNode(0, 1), corner = Scene.AddNode(0, 2), end = Scene.AddNode(10, 0);
		Scene.Link(start, alongside, corner, end);
		Scene.Link(start, above, corner);
		// Via alongside, the cost to corner is 1 + √5 ≈ 3.24. Via above, it is 1 + 1 = 2, so the
		// path through above must win.
		Assert.Equal(new[] { start, above, corner, end }, start.findPath(end));
		// The node at (9, 9) is linked to nothing, so no path exists.
		Assert.Null(start.findPath(Scene.AddNode(9, 9)));

		Engine.Frame();
		// The nodes added in this test have had no frame until now. After one frame, the node's
		// quad renderer must be off.
		Assert.False(start.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void WalkingRightAnimatesAndTurnsTheSpriteToMinus90AboutZ () {
		// Calls GotoRoom directly, so Alice needs no selection to walk.
		Scene.Alice.GotoRoom(Scene.RoomB);
		Scene.FramesFor(1.2f);
		Assert.True(Scene.Alice.CharacterSpriteAnimator.GetBool("IsWalking"));
		Quaternion rotation = Scene.Alice.GetComponent<CharacterMovement>().CharacterSprite.rotation;
		// Room B lies in the +x direction. The expected heading has z = −sin 45° ≈ −0.707 and w ≈
		// 0.707, each checked to within 0.02.
		Quaternion heading = Quaternion.AngleAxis(-90, Vector3.forward);
		Assert.Equal(heading.z, rotation.z, 0.02f);
		Assert.Equal(heading.w, rotation.w, 0.02f);
	}

	[Fact]
	public void HealthIsClampedTo100AndTheBarFollowsIt () {
		LineRenderer bar = Scene.HealthBar(Scene.Alice);
		Scene.Alice.Health = 150;
		Engine.Frame();
		Assert.Equal(100, Scene.Alice.Health);
		// Two points of the bar: health 100 puts its end at x 0.14, and health 50 puts it at 0.
		Assert.Equal(0.14f, bar.GetPosition(1).x, 0.001f);

		Scene.Alice.Health = 50;
		Engine.Frame();
		Assert.Equal(0f, bar.GetPosition(1).x, 0.001f);
	}

	[Fact]
	public void GetHitSetsHitAndALethalHitHoldsHealthAtZeroWithDeath () {
		Animator animator = Scene.Alice.CharacterSpriteAnimator;
		Scene.Alice.GetHit(30);
		Assert.Equal(70, Scene.Alice.Health);
		Assert.True(animator.GetBool("Hit"));
		Assert.False(animator.GetBool("Death"));

		// Only 70 health is left, so a hit of 100 must stop at 0 rather than −30.
		Scene.Alice.GetHit(100);
		Assert.Equal(0, Scene.Alice.Health);
		Assert.True(animator.GetBool("Death"));
	}

	/// <summary>
	/// Counts the calls it receives, so the test can see that DoSpecialAbility reached the ability.
	/// </summary>
	class CountingAbility : SpecialAbility {
		public int Fired;

		public override void FireSpecialAbility () {
			Fired++;
		}
	}

	[Fact]
	public void DoSpecialAbilityFiresTheCharactersAbility () {
		CountingAbility ability = Scene.Alice.gameObject.AddComponent<CountingAbility>();
		Scene.Alice.SpecialAbility = ability;
		Scene.Alice.DoSpecialAbility();
		Assert.Equal(1, ability.Fired);
	}

	[Fact]
	public void SplitRefusesSplitAndShortLeavesAndOtherwiseFillsTheParent () {
		Assert.False(new LevelOld.MapGenerator.Leaf(0, 0, 4, 4).split());

		LevelOld.MapGenerator.Leaf leaf = new LevelOld.MapGenerator.Leaf(2, 3, 10, 6);
		// A 10 by 6 leaf splits once. A second call is refused because the leaf already has
		// children.
		Assert.True(leaf.split());
		Assert.False(leaf.split());
		LevelOld.MapGenerator.Leaf left = leaf.leftChild, right = leaf.rightChild;
		Assert.True(left.width >= 2 && right.width >= 2);
		// Both children keep the parent's y and height, sit side by side from x 2, are at least 2
		// wide, and together span the parent's width of 10.
		Assert.Equal(new[] { 2, 3, 6, 2 + left.width, 3, 6, 10 }, new[] { left.x, left.y, left.height, right.x, right.y, right.height, left.width + right.width });
	}
}

/*
 * Builds a random level of box rooms when the component starts, by binary space partitioning a
 * width by height grid. MapGenerator splits leaf rectangles in passes until a pass splits none. It
 * then walks the tree and creates one Room per unsplit leaf, parenting each Room's object under
 * the level. Each Room assembles a floor, four upright walls with top strips and a soft-shadowed
 * light from quad primitives.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelOld : MonoBehaviour {
	internal struct Tile {
		public Room room;
	}

	public int width;
	public int height;

	List<Room> rooms;


	void Start () {
		MapGenerator.Generate(this);
	}


	internal class MapGenerator {

		public static void Generate(LevelOld level) {
			// Insert root leaf node
			List<Leaf> leafs = new List<Leaf>();
			Leaf root = new Leaf(0, 0, level.width, level.height);
			leafs.Add(root);

			// The for loop rereads leafs.Count, so children appended during a pass are also
			// visited in that same pass.
			bool did_split = true;
			while(did_split) {
				did_split = false;
				for(int i = 0; i < leafs.Count; i++) {
					Leaf l = leafs[i];
					if (l.leftChild == null && l.rightChild == null) { 			// if this Leaf is not already split...
						// Leaves wider or taller than 6 always try to split, and smaller ones try
						// when Random.value > 0.25. A pass in which no small leaf gets that roll
						// and succeeds can end the loop while some could still split.
						if (l.width > 6  || l.height > 6 || Random.value > 0.25) 	// ...and if the width or height is > MAX_LEAF_SIZE...
							if (l.split()) {        // ...split the Leaf in two children
								// If we did split, push the child leaves to the vector so we can loop into them next)
								leafs.Add(l.leftChild);
								leafs.Add(l.rightChild);
								did_split = true;
							}
					}
				}
			}

			// createRooms appends to the list passed in and returns that same list.
			List<Room> rooms = root.createRooms(new List<Room>());
			foreach(Room room in rooms) {
				room.gameObject.transform.SetParent(level.gameObject.transform);
			}
		}

		/// <summary>
		/// Rectangle of grid cells in the partition tree; split sets both children or neither, so a
		/// leaf is either fully split or an end leaf.
		/// </summary>
		internal class Leaf {
			const int MIN_LEAF_SIZE = 2;

			public int y;
			public int x;
			public int width;
			public int height;

			public Leaf leftChild;
			public Leaf rightChild;
			public Room room;

			public Leaf(int X, int Y, int Width, int Height) {
				this.x = X;
				this.y = Y;
				this.width = Width;
				this.height = Height;
			}

			public bool split () {
				// begin splitting the leaf into two children
				if(this.leftChild != null || this.rightChild != null) {
					return false; // we're already split! Abort!
				}

				// The orientation is random unless one side is longer. A wide leaf cuts its width
				// (splitH false) and a tall one cuts its height. Extreme shapes skip the forced
				// choice: 40 by 1 gives 1/40 = 0.025 < 0.05 and stays random.
				bool splitH = Random.value > 0.5;
				if(this.width > this.height && (float)this.height/this.width >= 0.05) {
					splitH = false;
				}else if(this.height > this.width && (float)this.width/this.height >= 0.05) {
					splitH = true;
				}

				// The cut falls in [2, max), so each child keeps at least 2 cells. Width 10 gives
				// max 8, cuts 2..7 and child widths of 2..7 and 8..3. A side of 4 or less gives
				// max ≤ 2 and refuses to split.
				int max = (splitH ? this.height : this.width) - MIN_LEAF_SIZE; // determine the maximum height or width
				if(max <= MIN_LEAF_SIZE) {
					return false;// the area is too small to split any more...
				}

				int split = Random.Range(MIN_LEAF_SIZE, max);

				if(splitH) {
					// A horizontal split cuts along y: the first child takes the split rows
					// starting at y, and the second takes the remaining rows above them.
					this.leftChild = new Leaf(x, y, width, split);
					this.rightChild = new Leaf(x, y + split, width, height - split);
				}else {
					this.leftChild = new Leaf(x, y, split, height);
					this.rightChild = new Leaf(x + split, y, width - split, height);
				}

				return true; // split succesful!
			}

			public List<Room> createRooms(List<Room> rooms) {
				// generate the rooms, if this Leaf is not an end Leaf, go deeper
				if(this.leftChild != null || rightChild != null) {
					if(this.leftChild != null) {
						this.leftChild.createRooms(rooms);
					}
					if(this.rightChild != null) {
						this.rightChild.createRooms(rooms);
					}
				}else {
					// This is an end Leaf generate a room and tell the rooms vector our new room
					room = new Room(new Vector2(x, y), new Vector2(width, height));
					rooms.Add(room);
				}
				if(rooms != null) {
					return rooms;
				}
				return null;
			}
		}
	}

	/// <summary>
	/// Builds one room's geometry in world units straight from its grid origin and size, insetting
	/// floor and walls by WALL_WIDTH.
	/// </summary>
	internal class Room {
		const float WALL_HEIGHT = 0.3f;
		const float WALL_WIDTH = 0.2f;

		public GameObject gameObject;
		public Vector2 origin;
		public Vector2 size;

		public Room (Vector2 _origin, Vector2 _size) {
			this.origin = _origin;
			this.size = _size;

			gameObject = new GameObject ();
			gameObject.name = "Room";

			//Create Floor
			GameObject item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Floor";
			item.transform.SetParent (gameObject.transform);
			// The floor is centered on the rectangle: origin (2,3) with size (4,2) gives center
			// (4,4) and scale 3.8 by 1.8.
			Vector2 position = _origin + _size / 2;
			item.transform.position = new Vector3 (position.x, position.y, 0.0f);
			item.transform.localScale = new Vector3 (_size.x - WALL_WIDTH, _size.y - WALL_WIDTH, 1);

			//Create West Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall West";
			item.transform.SetParent (gameObject.transform);
			// Rotating about the world origin also moves the quad, but the position is set right
			// after, so only the turn matters. It stands the wall upright, with its 0.3 height
			// along z, centered at -0.15 between the floor at 0 and the tops at -0.3.
			item.transform.RotateAround (new Vector3 (), Vector3.up, -90);
			item.transform.position = new Vector3 (origin.x + 0.1f, origin.y + size.y / 2, -0.15f);
			item.transform.localScale = new Vector3 (WALL_HEIGHT, _size.y - WALL_WIDTH, 1);

			//Create West Top Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall Top West";
			item.transform.SetParent (gameObject.transform);
			item.transform.position = new Vector3 (origin.x + 0.05f, origin.y + size.y / 2, -WALL_HEIGHT);
			item.transform.localScale = new Vector3 (0.1f, _size.y - WALL_WIDTH, 1);

			//Create East Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall East";
			item.transform.SetParent (gameObject.transform);
			item.transform.RotateAround (new Vector3 (), Vector3.up, 90);
			item.transform.position = new Vector3 (origin.x + size.x - 0.1f, origin.y + size.y / 2, -0.15f);
			item.transform.localScale = new Vector3 (WALL_HEIGHT, _size.y - WALL_WIDTH, 1);

			//Create East Top Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall Top East";
			item.transform.SetParent (gameObject.transform);
			item.transform.position = new Vector3 (origin.x + size.x - 0.05f, origin.y + size.y / 2, -WALL_HEIGHT);
			item.transform.localScale = new Vector3 (0.1f, _size.y - WALL_WIDTH, 1);

			//Create South Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall South";
			item.transform.SetParent (gameObject.transform);
			item.transform.RotateAround (new Vector3 (), Vector3.left, -90);
			item.transform.position = new Vector3 (origin.x + size.x / 2, origin.y + 0.1f, -0.15f);
			item.transform.localScale = new Vector3 (_size.x - WALL_WIDTH, WALL_HEIGHT, 1);

			//Create South Top Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall Top South";
			item.transform.SetParent (gameObject.transform);
			item.transform.position = new Vector3 (origin.x + size.x / 2, origin.y + size.y - 0.05f, -WALL_HEIGHT);
			item.transform.localScale = new Vector3 (_size.x - WALL_WIDTH, 0.1f, 1);

			//Create North Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall North";
			item.transform.SetParent (gameObject.transform);
			item.transform.RotateAround (new Vector3 (), Vector3.left, 90);
			item.transform.position = new Vector3 (origin.x + size.x / 2, origin.y + size.y - 0.1f, -0.15f);
			item.transform.localScale = new Vector3 (_size.x - WALL_WIDTH, WALL_HEIGHT, 1);

			//Create North Top Wall
			item = GameObject.CreatePrimitive (PrimitiveType.Quad);
			item.name = "Wall Top North";
			item.transform.SetParent (gameObject.transform);
			item.transform.position = new Vector3 (origin.x + size.x / 2, origin.y + 0.05f, -WALL_HEIGHT);
			item.transform.localScale = new Vector3 (_size.x - WALL_WIDTH, 0.1f, 1);


			GameObject light = new GameObject ("The Light");
			light.AddComponent<Light> ();
			light.light.intensity = 1;
			light.light.shadows = LightShadows.Soft;
			// The range is the longer room side, so a 4 by 2 room gets 4. The light sits at the
			// room center at z -0.27, between the floor and the wall tops.
			light.light.range = Mathf.Max(size.x, size.y);
			light.transform.SetParent (gameObject.transform);
			light.transform.position = new Vector3 (origin.x + size.x / 2, origin.y + size.y / 2, -0.27f);
		}
	}
}

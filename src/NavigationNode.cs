/*
 * Forms a graph of scene nodes linked through each node's navigationNodes array and finds routes
 * with A* search. Step costs are straight-line distances between node positions, and the distance
 * to the target is the estimate. findPath returns the route from this node to the target, both
 * included, or null when the target cannot be reached. The node's mesh is hidden at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class NavigationNode : MonoBehaviour {
	public NavigationNode[] navigationNodes;

	public void Start() {
		GetComponent<MeshRenderer>().enabled = false;
	}

	public List<NavigationNode> findPath (NavigationNode to) {

		HashSet<NavigationNode> closed = new HashSet<NavigationNode>();
		HashSet<NavigationNode> open = new HashSet<NavigationNode>();
		Dictionary<NavigationNode, NavigationNode> cameFrom = new Dictionary<NavigationNode, NavigationNode>();

		open.Add(this);

		Dictionary<NavigationNode, float> gScore = new Dictionary<NavigationNode, float>();
		Dictionary<NavigationNode, float> fScore = new Dictionary<NavigationNode, float>();

		gScore [this] = 0f;
		fScore[this] = gScore[this] + distanceBetweenNodes(this, to);

		while (open.Count > 0) {
			NavigationNode current = null;
			foreach (NavigationNode node in open) {
				// Chooses the open node with the lowest estimate: the cost so far plus the distance to
				// the target.
				if (current == null || fScore[node] < fScore[current]) {
					current = node;
				}
			}

			// Stops once the target is the cheapest open node; when this node is itself the
			// target, the path is just [this].
			if (current == to) {
				return reconstruct_path(cameFrom, to);
			}

			open.Remove(current);
			closed.Add(current);

			// Links are followed only in the direction each node lists them.
			foreach (NavigationNode neighbor in current.navigationNodes) {
				if (closed.Contains(neighbor)) {
					continue;
				}

				float tentativeGScore = gScore [current] + distanceBetweenNodes(current, neighbor);
				// A neighbor is updated when it is new or reached more cheaply. If it was at
				// gScore 3 and a new route gives 2.5, its predecessor and scores are replaced.
				if (!open.Contains(neighbor) || tentativeGScore < gScore[neighbor]) {
					cameFrom[neighbor] = current;
					gScore[neighbor] = tentativeGScore;
					fScore[neighbor] = gScore[neighbor] + distanceBetweenNodes(neighbor, to);

					if (!open.Contains(neighbor)) {
						open.Add(neighbor);
					}
				}
			}
		}

		return null;
	}

	List<NavigationNode> reconstruct_path(Dictionary<NavigationNode, NavigationNode> came_from, NavigationNode current) {
		List<NavigationNode> path = new List<NavigationNode>();
		path.Add (current);
		// Follows predecessor links back to the start, which has none, inserting each at the front
		// so the list runs from start to target.
		while (came_from.ContainsKey (current)) {
			current = came_from[current];
			path.Insert(0, current);
		}
		return path;
	}

	float distanceBetweenNodes (NavigationNode from, NavigationNode to) {
		return (from.gameObject.transform.position - to.gameObject.transform.position).magnitude;
	}
}

using UnityEngine;
using Xunit;

// The engine's scene and clock are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {
	public Tests () {
		Engine.Clear();
	}

	[Fact]
	public void NavigationNodeStartHidesItsMesh () {
		GameObject node = GameObject.CreatePrimitive(PrimitiveType.Quad);
		node.AddComponent<NavigationNode>();
		Engine.Frame();
		Assert.False(node.GetComponent<MeshRenderer>().enabled);
	}
}

/*
 * Two engine frames must turn a Rotate object about y by 2 × 1/30 × 80 ≈ 5.333 degrees.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RotateTests {
	[Fact]
	public void RotateSpinsItsObjectEachFrame() {
		GameObject loading = new GameObject("loading");
		loading.AddComponent<Rotate>();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(2 * Engine.step * 80, loading.transform.eulerAngles.y, 3);
	}
}

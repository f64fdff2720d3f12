/*
 * A test component that, when the test runs, rebuilds its BGorgePainter owner from the points of
 * the assigned path.
 */
using UnityEngine;

public class BGTT_GorgePainter : NFTest<BGorgePainter> {
	public BGorgePath Path;
	public Material Mat;
	protected override void DoTest(){
		Owner.Refresh(Path.Vectors);
	}
}

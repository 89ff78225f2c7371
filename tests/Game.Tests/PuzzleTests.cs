/*
 * Plays level 9's light grid through the scene's hot spots and checks the save store and the scene
 * panel. It then restarts to see that the open close-up and the opened cabinet both come back from
 * the save.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
	const string Scene = "Canvas_scene/PanelRoot/scene27(Clone)";

	[Fact]
	public void LightGridOpensWhenAllButTheCentreAreLitAndTheStateSurvivesARestart()
	{
		StartLevel(9);
		Click(Scene + "/btn_1");
		const string grid = "Canvas_scene/PanelRoot/s27_guizi1(Clone)/grid";
		// Lights every cell except 5, the centre, and 9. Holding 9 back keeps the saved result at
		// -1 until that last cell is clicked.
		foreach (var cell in new[] { 1, 2, 3, 4, 6, 7, 8 }) Click(grid + "/btnRoot/" + cell);
		Assert.Equal(-1, SQLManager.GetInstance().GetOverGuiZi(9, 27, 1));
		Click(grid + "/btnRoot/9");
		Assert.Equal(1, SQLManager.GetInstance().GetOverGuiZi(9, 27, 1));
		Assert.True(PanelManager.GetInstance().GetPanel("scene27").GetComponent<scenePanel_common>().isOver1);

		Restart();
		StartLevel(9);
		Assert.True(GameObject.Find("Canvas_scene/PanelRoot/s27_guizi1(Clone)") != null, "the cabinet shown last reopens");
		Click("Canvas_scene/PanelRoot/s27_guizi1(Clone)/return");
		Assert.True(GameObject.Find(Scene + "/openGuiziRoot/gz1") != null, "the opened cabinet is restored from the save");
	}
}

using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : StagePlay
{
	[Fact]
	public void StageOnesBlocksArePlacedAndScaledAsItsFileSays()
	{
		// Checked as the MainGame scene loads, before the game scatters the item.
		selectStage(1, 1, 2);
		while (!Engine.LoadedScenes.Contains("MainGame")) Engine.Tick();
		Vector3[] blocks = Engine.Objects().Where(go => go.name == "BreakBlock(Clone)").Select(go => go.transform.position).ToArray();
		Assert.Equal(new[] { new Vector3(-4, 0, -4), new Vector3(3, 0, -4), new Vector3(-4, 0, 3), new Vector3(3, 0, 3) }, blocks);
		GameObject item = Engine.Objects().Single(go => go.name == "Item(Clone)");
		Assert.Equal(new Vector3(-1, 0, -1), item.transform.position);
		// Parented to the scaled map parent after it is placed, it keeps its own size.
		Assert.Equal(Vector3.one, item.transform.lossyScale);
		Assert.Equal(8, find<GameManager>().GameStageInfo.LevelSizeX);
	}
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play
{
	/// <summary>Loads a scene holding a stopped GameManager (tag GameController) and the map view, on a stage.</summary>
	private GameManager loadMap(int stage)
	{
		startAtTitle().setStage(stage);
		GameManager gm = null;
		Engine.RegisterScene("MapTest", () => {
			GameObject root = View.obj("MainGame");
			gm = View.obj("GameManager", root.transform, "GameController").AddComponent<GameManager>();
			gm.enabled = false;
			MapViews.addTo(root.transform);
		});
		Application.LoadLevel("MapTest");
		return gm;
	}

	[Fact]
	public void StageOnesBlocksArePlacedAndScaledAsItsFileSays()
	{
		GameManager gm = loadMap(1);
		Vector3[] blocks = Engine.Objects().Where(go => go.name == "BreakBlock(Clone)").Select(go => go.transform.position).ToArray();
		Assert.Equal(new[] { new Vector3(-4, 0, -4), new Vector3(3, 0, -4), new Vector3(-4, 0, 3), new Vector3(3, 0, 3) }, blocks);
		GameObject item = Engine.Objects().Single(go => go.name == "Item(Clone)");
		Assert.Equal(new Vector3(-1, 0, -1), item.transform.position);
		// Parented to the scaled map parent after it is placed, it keeps its own size.
		Assert.Equal(Vector3.one, item.transform.lossyScale);
		Assert.Equal(8, gm.GameStageInfo.LevelSizeX);
	}

	[Fact]
	public void ACompressedFileIsReadIntoItsLayersAndCells()
	{
		string file = Path.Combine(DataFolder, "small");
		File.WriteAllText(file + ".csv", "2*3,4/0,2*1\n\n3/5,0\n");
		Assert.Equal(2, CSVReader.getCSVFileSize(file));
		int[][][] map = new GameObject("Map").AddComponent<MapManagerBase>().getCompressedMapArray(file);
		Assert.Equal(new[] { new[] { 3, 3, 4 }, new[] { 0, 1, 1 } }, map[0]);
		Assert.Equal(new[] { new[] { 3 }, new[] { 5, 0 } }, map[1]);
	}
}

/*
 * Expands a run-length compressed CSV map into a jagged [y][z][x] array of cell numbers, then
 * instantiates one prefab per non-zero cell under a parent object. getCompressedMapArray only
 * returns the array and stores nothing, so a subclass must assign g_MapArray and MapParent before
 * initializeMapArray runs.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// マップ管理の基底: 圧縮CSVのマップファイルをマップ配列に展開し、セルごとにプレハブを置く
/// </summary>
public class MapManagerBase : MonoBehaviour
{
	// マップの親（置いた物はすべてこの子）
	protected GameObject MapParent;
	// マップ配列 [段(Y)][奥行き(Z)][幅(X)] のセルの番号
	protected int[][][] g_MapArray;
	// イベント管理
	protected EventManager EventMgr;

	/// <summary>
	/// 圧縮CSVのマップファイルを読み、マップ配列に展開する（形式はCSVReaderの先頭に記載）
	/// </summary>
	/// <returns>マップ配列</returns>
	/// <param name="filename">拡張子なしのファイル名</param>
	public int[][][] getCompressedMapArray(string filename)
	{
		string[] rows = CSVReader.readCSVFile(filename);
		int[][][] map = new int[rows.Length][][];
		for (int y = 0; y < rows.Length; y++) {
			// Each CSV row is one Y layer and its '/'-separated pieces are Z lines, so layers may
			// hold different numbers of lines and lines different widths.
			string[] lines = rows[y].Split('/');
			map[y] = new int[lines.Length][];
			for (int z = 0; z < lines.Length; z++) {
				List<int> cells = new List<int>();
				foreach (string field in lines[z].Split(',')) {
					// "個数*番号" は同じ番号が個数だけ続く
					string[] run = field.Split('*');
					// "3*5" expands to three cells of 5, and a plain "5" is one cell; only the
					// first and last '*' parts are read, and int.Parse throws on an empty or
					// non-numeric field.
					int count = run.Length > 1 ? int.Parse(run[0]) : 1;
					for (int i = 0; i < count; i++) {
						cells.Add(int.Parse(run[run.Length - 1]));
					}
				}
				map[y][z] = cells.ToArray();
			}
		}
		return map;
	}

	/// <summary>
	/// マップ配列のセルの番号に応じてプレハブを置く（0 は空き、1 から引数の順）
	/// セルは1ずつの間隔で、マップの親の位置を角にして置いてから親の子にする
	/// </summary>
	public void initializeMapArray(GameObject playerPrefab, GameObject enemyPrefab, GameObject staticObjPrefab, GameObject itemPrefab, GameObject cameraPrefab)
	{
		// Cell numbers index this array directly, so valid cells are 0 to 5; 0 maps to null and is
		// skipped before any lookup.
		GameObject[] prefabs = { null, playerPrefab, enemyPrefab, staticObjPrefab, itemPrefab, cameraPrefab };
		for (int y = 0; y < g_MapArray.Length; y++) {
			for (int z = 0; z < g_MapArray[y].Length; z++) {
				for (int x = 0; x < g_MapArray[y][z].Length; x++) {
					if (g_MapArray[y][z][x] == 0) {
						continue;
					}
					// The offset is added without applying the parent's rotation: cell [1][2][3]
					// with the parent at (10,0,0) lands at (13,1,2).
					GameObject obj = Instantiate(prefabs[g_MapArray[y][z][x]], MapParent.transform.position + new Vector3(x, y, z), MapParent.transform.rotation) as GameObject;
					obj.transform.parent = MapParent.transform;
				}
			}
		}
	}
}

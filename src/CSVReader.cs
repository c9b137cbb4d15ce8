using System.Collections.Generic;
using System.IO;

/// <summary>
/// CSVファイルの読み込み
/// マップファイル（map_compress_000 ～ 006、ステージ番号の3桁で裏ストは000）はゲームと一緒に
/// 実行ファイルの横の Maps フォルダで配布し、名前に .csv を付けて読む
///
/// マップファイルの圧縮形式（ランレングス）:
///   1行がブロックの1段で、下の段から順に並ぶ（行数が段数）
///   段の中は奥行き(Z)の1列ごとに "/" で区切り、列の中は幅(X)のセルを "," で区切る
///   セルは置く物の番号（0 空き、1 プレイヤー、2 敵、3 ブロック、4 アイテム、5 カメラ）
///   "個数*番号" は同じ番号のセルが個数だけ続くことを表す
///   例: "3*3/3,0,3/3*3" は3×3の段で、真ん中だけ空いたブロックの輪
/// </summary>
public class CSVReader
{
	// マップファイルの置き場所
	private static readonly string MAP_FOLDER = Path.Combine(System.AppContext.BaseDirectory, "Maps");
	// 拡張子
	private static readonly string EXTENSION = ".csv";

	/// <summary>
	/// ファイルの行を読み込む（空行は数えない）
	/// </summary>
	/// <returns>行の配列</returns>
	/// <param name="filename">拡張子なしのファイル名</param>
	public static string[] readCSVFile(string filename)
	{
		List<string> rows = new List<string>();
		foreach (string line in File.ReadAllLines(Path.Combine(MAP_FOLDER, filename + EXTENSION))) {
			if (line.Trim().Length > 0) {
				rows.Add(line.Trim());
			}
		}
		return rows.ToArray();
	}

	/// <summary>
	/// ファイルの行数（マップではブロックの段数）
	/// </summary>
	/// <returns>行数</returns>
	/// <param name="filename">拡張子なしのファイル名</param>
	public static int getCSVFileSize(string filename)
	{
		return readCSVFile(filename).Length;
	}
}

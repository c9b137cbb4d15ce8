/*
 * Entry point: sets UTF-8 console output, registers every view, loads the first scene, then hands
 * console input and output to Host.Run.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 起動: ビューを登録して最初のシーンを読み込み、コンソールの画面で動かす
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		Views.registerAll();
		Application.LoadLevel(Views.FirstScene);
		Host.Run(Console.In, Console.Out);
	}
}

// Stand-in for the Unity engine's WWW: it reads a file:// address, taking half a second of play
// with its progress rising, and gives an error where it can't. No network is reached.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		/// <summary>Seconds that a read takes.</summary>
		public const float ReadSeconds = 0.5f;

		public readonly string url;
		private readonly float startTime;
		private bool finished;
		private string failure;

		public WWW(string url)
		{
			this.url = url;
			startTime = Time.time;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public float progress { get { return isDone ? 1.0f : Mathf.Clamp01((Time.time - startTime) / ReadSeconds); } }

		public bool isDone
		{
			get
			{
				if (!finished && Time.time - startTime >= ReadSeconds) finish();
				return finished;
			}
		}

		public string error { get { return isDone ? failure : null; } }

		private void finish()
		{
			finished = true;
			if (!url.StartsWith("file://"))
			{
				failure = "No network here: " + url;
				return;
			}
			try { File.OpenRead(url.Substring("file://".Length)).Dispose(); }
			catch (Exception e) { failure = e.Message; }
		}
	}
}

/*
 * Shows a spinning indicator and a percentage while a Google Play expansion file is awaited, then
 * opens that file with WWW and switches to the "Title" scene. Update polls the expansion path each
 * frame and starts the loadLevel coroutine once, the first time a path is found. While no main
 * file exists, it also fetches and starts another coroutine every 300 frames. The downloadStarted
 * flag lets only the first coroutine to find the file open it, and setting www makes Update show
 * progress.
 */
using UnityEngine;
using System.Collections;

public class SceneLoader : MonoBehaviour {
	
	private SaveDataManager Save;
	
	public UILabel LabelMessage;
	public UILabel LabelProgress;
	public UITexture TextureLoading;
	
	public string MessageLoading;
	public string MessageErrorNetowork;
	public string MessageErrorStrageNotAvailable;
	
	
	private bool downloadStarted = false;
	private bool alreadyLogged = false;
	
	private WWW www;
	
	void Start () {
		Save = SaveDataManager.getInstance();
	}

	// Update is called once per frame
	void Update () {
	
		// A negative forward axis times 360 degrees per second gives one clockwise turn each
		// second.
		TextureLoading.transform.Rotate (- Vector3.forward * Time.deltaTime * 360);
	
		if (www != null) {
			LabelProgress.gameObject.SetActive(true);
			// The cast truncates, so a progress of 0.456 shows "45%".
			LabelProgress.text = ((int)(www.progress * 100)) + "%";
		} else {
			LabelProgress.gameObject.SetActive(false);
		}
		
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		
		if (expPath != null) {
			TextureLoading.gameObject.SetActive(true);
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			if (!alreadyLogged) {
				alreadyLogged = true;
				if (mainPath != null) {
					StartCoroutine(loadLevel());
				}
			}
			// At 60 frames per second this fires about every five seconds, and each firing adds
			// another waiting coroutine.
			if (mainPath == null && Time.frameCount % 300 == 0) {
				GooglePlayDownloader.FetchOBB();
				StartCoroutine(loadLevel());
			}
		} else {
			LabelMessage.text = MessageErrorStrageNotAvailable;
			TextureLoading.gameObject.SetActive(false);
		}
	}
	
	protected IEnumerator loadLevel() {
		
		LabelMessage.text = MessageLoading;
		
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		string mainPath;
		
		// wait for the expansion file to be downloaded
		do {
			yield return new WaitForSeconds(0.5f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		} while (mainPath == null);
		
		// load the scene if it is not already loaded
		if (!downloadStarted) {
			downloadStarted = true;

			string uri = "file://" + mainPath;
			www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;

			// On error downloadStarted stays true, so no other coroutine tries the file again.
			if (www.error != null) {
				LabelMessage.text = MessageErrorNetowork;
			} else {
				TextureLoading.gameObject.SetActive(false);
				Application.LoadLevel("Title");
			}
		}
	}
}

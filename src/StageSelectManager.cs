/*
 * Drives a stage-select screen. It reads saved clear flags to decide which stages and sub-stages
 * can be picked, fills labels and textures from per-player name assets, and redraws a detail panel
 * every frame. Start loads the save, may restore the last played stage from GameResult statics,
 * and then calls init to lock or unlock stage buttons and show any pending pop-up. Picking a stage
 * runs setSubStage, which fixes SubStageId, then hands the stage pair to SceneMgr and slides the
 * detail window in; updateGUI reads the same pair each frame. startGame uses that pair and the
 * stored clear flag to choose the story scene or the battle scene.
 */
using UnityEngine;
using System;

/// <summary>
/// Almost every field is a UI reference or asset set in the inspector; the state that changes at
/// run time is Save, SceneMgr, StageId, SubStageId and the two tween flags IsCancel and
/// IsTurnOffPopUp.
/// </summary>
public class StageSelectManager : MonoBehaviour {

	/// <summary>
	/// Shared save singleton; Start calls Load on it before init or the first Update reads any
	/// value through getDataAsInt.
	/// </summary>
	private SaveDataManager Save;
	/// <summary>
	/// Found by tag in Start; supplies the current player and receives the chosen stage and
	/// sub-stage through setStage.
	/// </summary>
	private SceneManager SceneMgr;

	/// <summary>
	/// Detail window for the chosen stage; Start hides it and startTween shows it again.
	/// </summary>
	public UIRoot SubWindow;
	public UIRoot PopUp;
	public UILabel LabelPopUpMessage;
	/// <summary>
	/// Message table indexed by GameResult.PopUpMessageId minus one.
	/// </summary>
	public PopUpAsset PopUpMessage;
	/// <summary>
	/// Set only by turnOffPopUp, so turnOffPopDone hides the pop-up after it has been closed but
	/// not after its opening tween.
	/// </summary>
	private bool IsTurnOffPopUp;

	/// <summary>
	/// Stage buttons; a locked button gets TextureStageNotOpen and a disabled collider, so it can't
	/// be clicked.
	/// </summary>
	public UITexture TextureStage01;
	public UITexture TextureStage02;
	public UITexture TextureStage03;
	public UITexture TextureStage04;
	public UITexture TextureStage05;
	public UITexture TextureStage06;
	public UITexture TextureStageEx;
	public Texture TextureStageNotOpen;

	/// <summary>
	/// StageTitle.Data is indexed by stage id: Data[0] is the Ex stage and Data[1] to Data[6] are
	/// stages 1 to 6.
	/// </summary>
	public StageTitleAsset StageTitle;
	public UILabel LabelStage01;
	public UILabel LabelStage02;
	public UILabel LabelStage03;
	public UILabel LabelStage04;
	public UILabel LabelStage05;
	public UILabel LabelStage06;
	public UILabel LabelStageEx;
	/// <summary>
	/// Shown on a locked stage's label in place of its title.
	/// </summary>
	private string StageNameNotOpen = "???";
	/// <summary>
	/// One header-name table per player; updateGUI reads Data[StageId] from the current player's
	/// table.
	/// </summary>
	public StageNameAsset StageNameP01;
	public StageNameAsset StageNameP02;
	public StageNameAsset StageNameP03;

	/// <summary>
	/// Sub-stage names per player and stage. Stages 1 to 5 read Data[0] to Data[3] for their four
	/// tabs, while stage 6 and Ex read only Data[0].
	/// </summary>
	public SubStageNameAsset SubStageNameP01Stage01;
	public SubStageNameAsset SubStageNameP01Stage02;
	public SubStageNameAsset SubStageNameP01Stage03;
	public SubStageNameAsset SubStageNameP01Stage04;
	public SubStageNameAsset SubStageNameP01Stage05;
	public SubStageNameAsset SubStageNameP01Stage06;
	public SubStageNameAsset SubStageNameP01StageEx;
	public SubStageNameAsset SubStageNameP02Stage01;
	public SubStageNameAsset SubStageNameP02Stage02;
	public SubStageNameAsset SubStageNameP02Stage03;
	public SubStageNameAsset SubStageNameP02Stage04;
	public SubStageNameAsset SubStageNameP02Stage05;
	public SubStageNameAsset SubStageNameP02Stage06;
	public SubStageNameAsset SubStageNameP02StageEx;
	public SubStageNameAsset SubStageNameP03Stage01;
	public SubStageNameAsset SubStageNameP03Stage02;
	public SubStageNameAsset SubStageNameP03Stage03;
	public SubStageNameAsset SubStageNameP03Stage04;
	public SubStageNameAsset SubStageNameP03Stage05;
	public SubStageNameAsset SubStageNameP03Stage06;
	public SubStageNameAsset SubStageNameP03StageEx;

	public UILabel LabelStageHeader;
	public UILabel LabelStageName;
	public UILabel LabelBestScore;
	/// <summary>
	/// Detail-panel thumbnail chosen by StageId from the seven textures below; any id outside 1 to
	/// 6, including 0, gets the Ex texture.
	/// </summary>
	public UITexture TextureSumbnail;
	public Texture TextureSumbnailStage01;
	public Texture TextureSumbnailStage02;
	public Texture TextureSumbnailStage03;
	public Texture TextureSumbnailStage04;
	public Texture TextureSumbnailStage05;
	public Texture TextureSumbnailStage06;
	public Texture TextureSumbnailStageEx;

	/// <summary>
	/// Four sub-stage tabs. updateGUI compares each tab's mainTexture with TextureSubStageNotOpen
	/// to tell locked tabs apart, so setSubStage must keep these textures up to date.
	/// </summary>
	public UITexture TextureSubStage01;
	public UITexture TextureSubStage02;
	public UITexture TextureSubStage03;
	public UITexture TextureSubStage04;
	public Texture TextureSubStageOpen;
	public Texture TextureSubStageNotOpen;

	public UILabel LabelSubStage01;
	public UILabel LabelSubStage02;
	public UILabel LabelSubStage03;
	public UILabel LabelSubStage04;

	public UILabel LabelMeshi;
	public UILabel LabelSake;

	public UITexture TextureBadge;
	public UILabel LabelBadge;

	/// <summary>
	/// Badge captions paired with the three grade textures below.
	/// </summary>
	public string TitleBadgeGold;
	public string TitleBadgeSilver;
	public string TitleBadgeBronze;

	public Texture TextureGradeGold;
	public Texture TextureGradeSilver;
	public Texture TextureGradeBronze;

	/// <summary>
	/// 0 for the Ex stage, 1 to 6 for the normal stages. It stays 0 until a stage is picked or
	/// restored in Start.
	/// </summary>
	private int StageId;
	/// <summary>
	/// 1 to 4 for the chosen tab. setSubStage resets it whenever a stage is picked, and the
	/// selectSubStage methods change it.
	/// </summary>
	private int SubStageId;
	/// <summary>
	/// Set by cancel and cleared by startTween; finishTweenSubStage01 hides SubWindow only while it
	/// is true.
	/// </summary>
	private bool IsCancel;

	void Start () {
		// Hidden first so the detail window appears only once a stage is picked or restored.
		SubWindow.gameObject.SetActive(false);
		Save = SaveDataManager.getInstance();
		// Load must come before init and the first Update, since both read values from Save.
		Save.Load();
		SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
		// After a battle or its result screen, the last played stage is restored so the detail
		// window reopens on it.
		if(SceneMgr.getPrevScene().CompareTo("MainGame") == 0 || SceneMgr.getPrevScene().CompareTo("GameResult") == 0){
			StageId = GameResult.StageId;
			// setSubStage must run before the next assignment because it overwrites SubStageId
			// with its own default. For example, with stage 2's sub-stages 1 to 3 cleared,
			// setSubStage sets 4, and then GameResult.SubStageId 2 replaces it.
			setSubStage();
			SubStageId = GameResult.SubStageId;
			SceneMgr.setStage(StageId, SubStageId);
			startTween();
		}
		// Runs on every entry, after any restore, so button locks and the pop-up are set in both
		// cases.
		init();
	}

	void Update(){

		// Redraws from StageId and SubStageId every frame, so the select methods only need to
		// change those fields.
		updateGUI();

	}

	/// <summary>
	/// Marks each stage button open or locked from the current player's sub-stage 4 clear flags,
	/// then shows the pending pop-up if there is one. An open button gets its collider and title; a
	/// locked one loses its collider and shows the locked texture and "???". A locked stage 6 or Ex
	/// button is also deactivated. Unlocked branches leave the texture set in the inspector
	/// untouched.
	/// </summary>
	public void init(){

		// Player 1 starts with stage 1 open. Clearing stage 1 opens stage 3, stage 3 opens stage
		// 2, stages 2 and 3 together open stage 4, and stage 4 opens both stage 5 and Ex.
		switch(SceneMgr.getPlayer()){
		case SceneManager.PLAYER.PLAYER1:

			TextureStage01.collider.enabled = true;
			LabelStage01.text = StageTitle.Data[1].Title;
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 1, 4)) == 1){
				TextureStage03.collider.enabled = true;
				LabelStage03.text = StageTitle.Data[3].Title;
			}else{
				TextureStage03.collider.enabled = false;
				TextureStage03.mainTexture = TextureStageNotOpen;
				LabelStage03.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 3, 4)) == 1){
				TextureStage02.collider.enabled = true;
				LabelStage02.text = StageTitle.Data[2].Title;
			}else{
				TextureStage02.collider.enabled = false;
				TextureStage02.mainTexture = TextureStageNotOpen;
				LabelStage02.text = StageNameNotOpen;
			}
			
			// Both predecessors must be cleared. For example, stage 3 cleared but stage 2 not
			// keeps stage 4 locked.
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 2, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(1, 3, 4)) == 1){
				TextureStage04.collider.enabled = true;
				LabelStage04.text = StageTitle.Data[4].Title;
			}else{
				TextureStage04.collider.enabled = false;
				TextureStage04.mainTexture = TextureStageNotOpen;
				LabelStage04.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 4, 4)) == 1){
				TextureStage05.collider.enabled = true;
				LabelStage05.text = StageTitle.Data[5].Title;
			}else{
				TextureStage05.collider.enabled = false;
				TextureStage05.mainTexture = TextureStageNotOpen;
				LabelStage05.text = StageNameNotOpen;
			}
			
			// Stage 6 needs stage 5 cleared by all three players, so it reads every player's flag
			// whatever the current player is. For example, if players 1 and 2 have cleared stage 5
			// but player 3 has not, stage 6 stays hidden.
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(2, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(3, 5, 4)) == 1){
				TextureStage06.collider.enabled = true;
				LabelStage06.text = StageTitle.Data[6].Title;
			}else{
				// Beyond disabling the collider, the whole object is deactivated, so a locked
				// stage 6 does not appear on screen.
				TextureStage06.gameObject.SetActive(false);
				TextureStage06.collider.enabled = false;
				TextureStage06.mainTexture = TextureStageNotOpen;
				LabelStage06.text = StageNameNotOpen;
			}
			
			// Ex opens on the same flag as stage 5, which is stage 4's sub-stage 4.
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 4, 4)) == 1){
				TextureStageEx.collider.enabled = true;
				LabelStageEx.text = StageTitle.Data[0].Title;
			}else{
				TextureStageEx.gameObject.SetActive(false);
				TextureStageEx.collider.enabled = false;
				TextureStageEx.mainTexture = TextureStageNotOpen;
				LabelStageEx.text = StageNameNotOpen;
			}
			
			break;

		// Player 2 starts with stage 3 open. Stage 3 opens stage 1, stage 1 opens stage 2, stages
		// 1 and 2 together open stage 4, and stage 4 opens stage 5 and Ex.
		case SceneManager.PLAYER.PLAYER2:
			
			TextureStage03.collider.enabled = true;
			LabelStage03.text = StageTitle.Data[3].Title;
			if(Save.getDataAsInt(Save.getKeyIsClearStage(2, 3, 4)) == 1){
				TextureStage01.collider.enabled = true;
				LabelStage01.text = StageTitle.Data[1].Title;
			}else{
				TextureStage01.collider.enabled = false;
				TextureStage01.mainTexture = TextureStageNotOpen;
				LabelStage01.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(2, 1, 4)) == 1){
				TextureStage02.collider.enabled = true;
				LabelStage02.text = StageTitle.Data[2].Title;
			}else{
				TextureStage02.collider.enabled = false;
				TextureStage02.mainTexture = TextureStageNotOpen;
				LabelStage02.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(2, 1, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(2, 2, 4)) == 1){
				TextureStage04.collider.enabled = true;
				LabelStage04.text = StageTitle.Data[4].Title;
			}else{
				TextureStage04.collider.enabled = false;
				TextureStage04.mainTexture = TextureStageNotOpen;
				LabelStage04.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(2, 4, 4)) == 1){
				TextureStage05.collider.enabled = true;
				LabelStage05.text = StageTitle.Data[5].Title;
			}else{
				TextureStage05.collider.enabled = false;
				TextureStage05.mainTexture = TextureStageNotOpen;
				LabelStage05.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(2, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(3, 5, 4)) == 1){
				TextureStage06.collider.enabled = true;
				LabelStage06.text = StageTitle.Data[6].Title;
			}else{
				TextureStage06.gameObject.SetActive(false);
				TextureStage06.collider.enabled = false;
				TextureStage06.mainTexture = TextureStageNotOpen;
				LabelStage06.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(2, 4, 4)) == 1){
				TextureStageEx.collider.enabled = true;
				LabelStageEx.text = StageTitle.Data[0].Title;
			}else{
				TextureStageEx.gameObject.SetActive(false);
				TextureStageEx.collider.enabled = false;
				TextureStageEx.mainTexture = TextureStageNotOpen;
				LabelStageEx.text = StageNameNotOpen;
			}
			
			break;

		// Player 3 starts with stage 2 open. Stage 2 opens stage 3, stage 3 opens stage 1, stages
		// 1 and 3 together open stage 4, and stage 4 opens stage 5 and Ex.
		case SceneManager.PLAYER.PLAYER3:
			
			TextureStage02.collider.enabled = true;
			LabelStage02.text = StageTitle.Data[2].Title;
			if(Save.getDataAsInt(Save.getKeyIsClearStage(3, 2, 4)) == 1){
				TextureStage03.collider.enabled = true;
				LabelStage03.text = StageTitle.Data[3].Title;
			}else{
				TextureStage03.collider.enabled = false;
				TextureStage03.mainTexture = TextureStageNotOpen;
				LabelStage03.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(3, 3, 4)) == 1){
				TextureStage01.collider.enabled = true;
				LabelStage01.text = StageTitle.Data[1].Title;
			}else{
				TextureStage01.collider.enabled = false;
				TextureStage01.mainTexture = TextureStageNotOpen;
				LabelStage01.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(3, 1, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(3, 3, 4)) == 1){
				TextureStage04.collider.enabled = true;
				LabelStage04.text = StageTitle.Data[4].Title;
			}else{
				TextureStage04.collider.enabled = false;
				TextureStage04.mainTexture = TextureStageNotOpen;
				LabelStage04.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(3, 4, 4)) == 1){
				TextureStage05.collider.enabled = true;
				LabelStage05.text = StageTitle.Data[5].Title;
			}else{
				TextureStage05.collider.enabled = false;
				TextureStage05.mainTexture = TextureStageNotOpen;
				LabelStage05.text = StageNameNotOpen;
			}

			if(Save.getDataAsInt(Save.getKeyIsClearStage(1, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(2, 5, 4)) == 1 &&
			   Save.getDataAsInt(Save.getKeyIsClearStage(3, 5, 4)) == 1){
				TextureStage06.collider.enabled = true;
				LabelStage06.text = StageTitle.Data[6].Title;
			}else{
				TextureStage06.gameObject.SetActive(false);
				TextureStage06.collider.enabled = false;
				TextureStage06.mainTexture = TextureStageNotOpen;
				LabelStage06.text = StageNameNotOpen;
			}
			
			if(Save.getDataAsInt(Save.getKeyIsClearStage(3, 4, 4)) == 1){
				TextureStageEx.collider.enabled = true;
				LabelStageEx.text = StageTitle.Data[0].Title;
			}else{
				TextureStageEx.gameObject.SetActive(false);
				TextureStageEx.collider.enabled = false;
				TextureStageEx.mainTexture = TextureStageNotOpen;
				LabelStageEx.text = StageNameNotOpen;
			}
			
			break;

		}

		// PopUpMessageId is 1-based, so an id of 2 shows Data[1]. Any value of 0 or less hides the
		// pop-up.
		if(GameResult.PopUpMessageId > 0){
			PopUp.gameObject.SetActive(true);
			LabelPopUpMessage.text = PopUpMessage.Data[GameResult.PopUpMessageId - 1].Message;
			// Reset to -1 so the same message is not shown again the next time init runs.
			GameResult.PopUpMessageId = -1;
			// The pop-up is opening, so turnOffPopDone must not hide it yet.
			IsTurnOffPopUp = false;
		}else{
			PopUp.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Each selectStage method sets the stage, lets setSubStage open the tabs and choose the
	/// default sub-stage, sends the pair to SceneMgr, and slides the window in. setSubStage must
	/// come before setStage, otherwise the previous SubStageId would be sent.
	/// </summary>
	public void selectStage01(){
		StageId = 1;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStage02(){
		StageId = 2;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStage03(){
		StageId = 3;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStage04(){
		StageId = 4;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStage05(){
		StageId = 5;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStage06(){
		StageId = 6;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	public void selectStageEx(){
		// The Ex stage uses id 0, which setSubStage and startGame both treat as a single-sub-stage
		// stage.
		StageId = 0;
		setSubStage();
		SceneMgr.setStage(StageId, SubStageId);
		startTween();
	}

	/// <summary>
	/// Picking a tab only changes SubStageId and tells SceneMgr; the highlight and best score
	/// follow on the next updateGUI. setSubStage disables the colliders of locked tabs.
	/// </summary>
	public void selectSubStage01(){
		SubStageId = 1;
		SceneMgr.setStage(StageId, SubStageId);
	}

	public void selectSubStage02(){
		SubStageId = 2;
		SceneMgr.setStage(StageId, SubStageId);
	}

	public void selectSubStage03(){
		SubStageId = 3;
		SceneMgr.setStage(StageId, SubStageId);
	}

	public void selectSubStage04(){
		SubStageId = 4;
		SceneMgr.setStage(StageId, SubStageId);
	}

	/// <summary>
	/// Redraws the detail panel for the current player, StageId and SubStageId. It shows the header
	/// name, the stored best score and grade for that triple, and the player's Meshi and Sake
	/// counts, then sets the thumbnail, tab highlight and badge.
	/// </summary>
	public void updateGUI(){

		// Both stay 0 if the player matches no case, so the panel then shows a best score of 0.
		int bestScore = 0;
		int grade = 0;
		switch(SceneMgr.getPlayer()){
		case SceneManager.PLAYER.PLAYER1:
			// Indexed by StageId, so StageId 0 shows the Ex entry Data[0].
			LabelStageHeader.text = StageNameP01.Data[StageId].Name;
			bestScore = Save.getDataAsInt(Save.getKeyBestScoreStage(1, StageId, SubStageId));
			grade = Save.getDataAsInt(Save.getKeyGradeStage(1, StageId, SubStageId));
			LabelMeshi.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_1).ToString ();
			LabelSake.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_1).ToString ();
			break;
		case SceneManager.PLAYER.PLAYER2:
			LabelStageHeader.text = StageNameP02.Data[StageId].Name;
			bestScore = Save.getDataAsInt(Save.getKeyBestScoreStage(2, StageId, SubStageId));
			grade = Save.getDataAsInt(Save.getKeyGradeStage(2, StageId, SubStageId));
			LabelMeshi.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_2).ToString ();
			LabelSake.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_2).ToString ();
			break;
		case SceneManager.PLAYER.PLAYER3:
			LabelStageHeader.text = StageNameP03.Data[StageId].Name;
			bestScore = Save.getDataAsInt(Save.getKeyBestScoreStage(3, StageId, SubStageId));
			grade = Save.getDataAsInt(Save.getKeyGradeStage(3, StageId, SubStageId));
			LabelMeshi.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_3).ToString ();
			LabelSake.text = Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_3).ToString ();
			break;
		}
		
		switch(StageId){
		case 1:
			TextureSumbnail.mainTexture = TextureSumbnailStage01;
			break;
		case 2:
			TextureSumbnail.mainTexture = TextureSumbnailStage02;
			break;
		case 3:
			TextureSumbnail.mainTexture = TextureSumbnailStage03;
			break;
		case 4:
			TextureSumbnail.mainTexture = TextureSumbnailStage04;
			break;
		case 5:
			TextureSumbnail.mainTexture = TextureSumbnailStage05;
			break;
		case 6:
			TextureSumbnail.mainTexture = TextureSumbnailStage06;
			break;
		default:
			TextureSumbnail.mainTexture = TextureSumbnailStageEx;
			break;
		}

		// The selected tab is drawn white and the other open tabs are dimmed to gray 175/255;
		// locked tabs stay white over their locked texture. For example, SubStageId 3 with tab 4
		// locked gives tab 3 white, tabs 1 and 2 gray, and tab 4 white and locked. A SubStageId
		// outside 1 to 4 leaves the colours and LabelStageName as they were.
		switch(SubStageId){
		case 1:
			// The name comes from the tab label text that setSubStage filled in.
			LabelStageName.text = LabelSubStage01.text;
			TextureSubStage01.color = Color.white;
			LabelSubStage01.color = Color.white;
			if(TextureSubStage02.mainTexture != TextureSubStageNotOpen){
				TextureSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage02.color = Color.white;
				LabelSubStage02.color = Color.white;
			}
			if(TextureSubStage03.mainTexture != TextureSubStageNotOpen){
				TextureSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage03.color = Color.white;
				LabelSubStage03.color = Color.white;
			}
			if(TextureSubStage04.mainTexture != TextureSubStageNotOpen){
				TextureSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage04.color = Color.white;
				LabelSubStage04.color = Color.white;
			}
			break;
		case 2:
			LabelStageName.text = LabelSubStage02.text;
			if(TextureSubStage01.mainTexture != TextureSubStageNotOpen){
				TextureSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage01.color = Color.white;
				LabelSubStage01.color = Color.white;
			}
			TextureSubStage02.color = Color.white;
			LabelSubStage02.color = Color.white;
			if(TextureSubStage03.mainTexture != TextureSubStageNotOpen){
				TextureSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage03.color = Color.white;
				LabelSubStage03.color = Color.white;
			}
			if(TextureSubStage04.mainTexture != TextureSubStageNotOpen){
				TextureSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage04.color = Color.white;
				LabelSubStage04.color = Color.white;
			}
			break;
		case 3:
			LabelStageName.text = LabelSubStage03.text;
			if(TextureSubStage01.mainTexture != TextureSubStageNotOpen){
				TextureSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage01.color = Color.white;
				LabelSubStage01.color = Color.white;
			}
			if(TextureSubStage02.mainTexture != TextureSubStageNotOpen){
				TextureSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage02.color = Color.white;
				LabelSubStage02.color = Color.white;
			}
			TextureSubStage03.color = Color.white;
			LabelSubStage03.color = Color.white;
			if(TextureSubStage04.mainTexture != TextureSubStageNotOpen){
				TextureSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage04.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage04.color = Color.white;
				LabelSubStage04.color = Color.white;
			}
			break;
		case 4:
			LabelStageName.text = LabelSubStage04.text;
			if(TextureSubStage01.mainTexture != TextureSubStageNotOpen){
				TextureSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage01.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage01.color = Color.white;
				LabelSubStage01.color = Color.white;
			}
			if(TextureSubStage02.mainTexture != TextureSubStageNotOpen){
				TextureSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage02.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage02.color = Color.white;
				LabelSubStage02.color = Color.white;
			}
			if(TextureSubStage03.mainTexture != TextureSubStageNotOpen){
				TextureSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
				LabelSubStage03.color = new Color(175f/255f, 175f/255f, 175f/255f);
			}else{
				TextureSubStage03.color = Color.white;
				LabelSubStage03.color = Color.white;
			}
			TextureSubStage04.color = Color.white;
			LabelSubStage04.color = Color.white;
			break;
		}
		
		// The badge is shown only for the three listed grade values; any other stored value hides
		// it.
		switch(grade){
		case (int)SaveDataManager.GRADE.GOLD:
			TextureBadge.gameObject.SetActive(true);
			TextureBadge.mainTexture = TextureGradeGold;
			LabelBadge.text = TitleBadgeGold;
			break;
		case (int)SaveDataManager.GRADE.SILVER:
			TextureBadge.gameObject.SetActive(true);
			TextureBadge.mainTexture = TextureGradeSilver;
			LabelBadge.text = TitleBadgeSilver;
			break;
		case (int)SaveDataManager.GRADE.BRONZE:
			TextureBadge.gameObject.SetActive(true);
			TextureBadge.mainTexture = TextureGradeBronze;
			LabelBadge.text = TitleBadgeBronze;
			break;
		default:
			TextureBadge.gameObject.SetActive(false);
			break;
		}

		// Written last so that every player case, or none, still ends with a value shown.
		LabelBestScore.text = bestScore.ToString();
		
	}

	/// <summary>
	/// Lays out the four sub-stage tabs for the current player and StageId. For stages 1 to 5 all
	/// four tabs show names from the player's tables: tab 1 is always open, tab n+1 opens when
	/// sub-stage n is cleared, and SubStageId ends on the last tab opened. Stage 6 and Ex show only
	/// tab 1, with SubStageId 1.
	/// </summary>
	private void setSubStage(){

		switch(SceneMgr.getPlayer()){
		case SceneManager.PLAYER.PLAYER1:

			switch(StageId){
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:

				// All four tab objects are reactivated first, since a previous stage 6 or Ex
				// selection deactivated tabs 2 to 4.
				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(true);
				TextureSubStage03.gameObject.SetActive(true);
				TextureSubStage04.gameObject.SetActive(true);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				switch(StageId){
				case 1:
					LabelSubStage01.text = SubStageNameP01Stage01.Data[0].Name;
					LabelSubStage02.text = SubStageNameP01Stage01.Data[1].Name;
					LabelSubStage03.text = SubStageNameP01Stage01.Data[2].Name;
					LabelSubStage04.text = SubStageNameP01Stage01.Data[3].Name;
					break;
				case 2:
					LabelSubStage01.text = SubStageNameP01Stage02.Data[0].Name;
					LabelSubStage02.text = SubStageNameP01Stage02.Data[1].Name;
					LabelSubStage03.text = SubStageNameP01Stage02.Data[2].Name;
					LabelSubStage04.text = SubStageNameP01Stage02.Data[3].Name;
					break;
				case 3:
					LabelSubStage01.text = SubStageNameP01Stage03.Data[0].Name;
					LabelSubStage02.text = SubStageNameP01Stage03.Data[1].Name;
					LabelSubStage03.text = SubStageNameP01Stage03.Data[2].Name;
					LabelSubStage04.text = SubStageNameP01Stage03.Data[3].Name;
					break;
				case 4:
					LabelSubStage01.text = SubStageNameP01Stage04.Data[0].Name;
					LabelSubStage02.text = SubStageNameP01Stage04.Data[1].Name;
					LabelSubStage03.text = SubStageNameP01Stage04.Data[2].Name;
					LabelSubStage04.text = SubStageNameP01Stage04.Data[3].Name;
					break;
				case 5:
					LabelSubStage01.text = SubStageNameP01Stage05.Data[0].Name;
					LabelSubStage02.text = SubStageNameP01Stage05.Data[1].Name;
					LabelSubStage03.text = SubStageNameP01Stage05.Data[2].Name;
					LabelSubStage04.text = SubStageNameP01Stage05.Data[3].Name;
					break;
				}

				// Every passing check overwrites SubStageId, so it ends on the highest opened tab.
				// For example, with sub-stages 1 and 2 cleared but not 3, tabs 2 and 3 open, tab 4
				// stays locked, and SubStageId is 3. Each check stands alone and does not look at
				// the tabs before it.
				SubStageId = 1;
				if(Save.getDataAsInt(Save.getKeyIsClearStage(1, StageId, 1)) == 1){
					TextureSubStage02.mainTexture = TextureSubStageOpen;
					TextureSubStage02.collider.enabled = true;
					LabelSubStage02.gameObject.SetActive(true);
					SubStageId = 2;
				}else{
					TextureSubStage02.mainTexture = TextureSubStageNotOpen;
					TextureSubStage02.collider.enabled = false;
					LabelSubStage02.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(1, StageId, 2)) == 1){
					TextureSubStage03.mainTexture = TextureSubStageOpen;
					TextureSubStage03.collider.enabled = true;
					LabelSubStage03.gameObject.SetActive(true);
					SubStageId = 3;
				}else{
					TextureSubStage03.mainTexture = TextureSubStageNotOpen;
					TextureSubStage03.collider.enabled = false;
					LabelSubStage03.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(1, StageId, 3)) == 1){
					TextureSubStage04.mainTexture = TextureSubStageOpen;
					TextureSubStage04.collider.enabled = true;
					LabelSubStage04.gameObject.SetActive(true);
					SubStageId = 4;
				}else{
					TextureSubStage04.mainTexture = TextureSubStageNotOpen;
					TextureSubStage04.collider.enabled = false;
					LabelSubStage04.gameObject.SetActive(false);
				}

				break;
			// Covers stage 6 and Ex (id 0), which have one sub-stage. Tabs 2 to 4 are hidden,
			// their labels cleared, and SubStageId forced to 1.
			default:

				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(false);
				TextureSubStage03.gameObject.SetActive(false);
				TextureSubStage04.gameObject.SetActive(false);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				LabelSubStage02.gameObject.SetActive(false);
				LabelSubStage03.gameObject.SetActive(false);
				LabelSubStage04.gameObject.SetActive(false);
				SubStageId = 1;
				
				switch(StageId){
				case 6:
					LabelSubStage01.text = SubStageNameP03Stage06.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				case 0:
					LabelSubStage01.text = SubStageNameP03StageEx.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				}
				break;
			}
			
			break;
		// Same layout as player 1, but using player 2's name tables and clear flags.
		case SceneManager.PLAYER.PLAYER2:
			
			switch(StageId){
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				
				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(true);
				TextureSubStage03.gameObject.SetActive(true);
				TextureSubStage04.gameObject.SetActive(true);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				switch(StageId){
				case 1:
					LabelSubStage01.text = SubStageNameP02Stage01.Data[0].Name;
					LabelSubStage02.text = SubStageNameP02Stage01.Data[1].Name;
					LabelSubStage03.text = SubStageNameP02Stage01.Data[2].Name;
					LabelSubStage04.text = SubStageNameP02Stage01.Data[3].Name;
					break;
				case 2:
					LabelSubStage01.text = SubStageNameP02Stage02.Data[0].Name;
					LabelSubStage02.text = SubStageNameP02Stage02.Data[1].Name;
					LabelSubStage03.text = SubStageNameP02Stage02.Data[2].Name;
					LabelSubStage04.text = SubStageNameP02Stage02.Data[3].Name;
					break;
				case 3:
					LabelSubStage01.text = SubStageNameP02Stage03.Data[0].Name;
					LabelSubStage02.text = SubStageNameP02Stage03.Data[1].Name;
					LabelSubStage03.text = SubStageNameP02Stage03.Data[2].Name;
					LabelSubStage04.text = SubStageNameP02Stage03.Data[3].Name;
					break;
				case 4:
					LabelSubStage01.text = SubStageNameP02Stage04.Data[0].Name;
					LabelSubStage02.text = SubStageNameP02Stage04.Data[1].Name;
					LabelSubStage03.text = SubStageNameP02Stage04.Data[2].Name;
					LabelSubStage04.text = SubStageNameP02Stage04.Data[3].Name;
					break;
				case 5:
					LabelSubStage01.text = SubStageNameP02Stage05.Data[0].Name;
					LabelSubStage02.text = SubStageNameP02Stage05.Data[1].Name;
					LabelSubStage03.text = SubStageNameP02Stage05.Data[2].Name;
					LabelSubStage04.text = SubStageNameP02Stage05.Data[3].Name;
					break;
				}
				
				// As for player 1, SubStageId ends on the highest tab whose predecessor's clear
				// flag is set.
				SubStageId = 1;
				if(Save.getDataAsInt(Save.getKeyIsClearStage(2, StageId, 1)) == 1){
					TextureSubStage02.mainTexture = TextureSubStageOpen;
					TextureSubStage02.collider.enabled = true;
					LabelSubStage02.gameObject.SetActive(true);
					SubStageId = 2;
				}else{
					TextureSubStage02.mainTexture = TextureSubStageNotOpen;
					TextureSubStage02.collider.enabled = false;
					LabelSubStage02.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(2, StageId, 2)) == 1){
					TextureSubStage03.mainTexture = TextureSubStageOpen;
					TextureSubStage03.collider.enabled = true;
					LabelSubStage03.gameObject.SetActive(true);
					SubStageId = 3;
				}else{
					TextureSubStage03.mainTexture = TextureSubStageNotOpen;
					TextureSubStage03.collider.enabled = false;
					LabelSubStage03.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(2, StageId, 3)) == 1){
					TextureSubStage04.mainTexture = TextureSubStageOpen;
					TextureSubStage04.collider.enabled = true;
					LabelSubStage04.gameObject.SetActive(true);
					SubStageId = 4;
				}else{
					TextureSubStage04.mainTexture = TextureSubStageNotOpen;
					TextureSubStage04.collider.enabled = false;
					LabelSubStage04.gameObject.SetActive(false);
				}
				
				break;
			default:
				
				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(false);
				TextureSubStage03.gameObject.SetActive(false);
				TextureSubStage04.gameObject.SetActive(false);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				LabelSubStage02.gameObject.SetActive(false);
				LabelSubStage03.gameObject.SetActive(false);
				LabelSubStage04.gameObject.SetActive(false);
				SubStageId = 1;
				
				switch(StageId){
				case 6:
					LabelSubStage01.text = SubStageNameP03Stage06.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				case 0:
					LabelSubStage01.text = SubStageNameP03StageEx.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				}
				break;
			}
			
			break;
		// Same layout as player 1, but using player 3's name tables and clear flags.
		case SceneManager.PLAYER.PLAYER3:
			
			switch(StageId){
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				
				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(true);
				TextureSubStage03.gameObject.SetActive(true);
				TextureSubStage04.gameObject.SetActive(true);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				switch(StageId){
				case 1:
					LabelSubStage01.text = SubStageNameP03Stage01.Data[0].Name;
					LabelSubStage02.text = SubStageNameP03Stage01.Data[1].Name;
					LabelSubStage03.text = SubStageNameP03Stage01.Data[2].Name;
					LabelSubStage04.text = SubStageNameP03Stage01.Data[3].Name;
					break;
				case 2:
					LabelSubStage01.text = SubStageNameP03Stage02.Data[0].Name;
					LabelSubStage02.text = SubStageNameP03Stage02.Data[1].Name;
					LabelSubStage03.text = SubStageNameP03Stage02.Data[2].Name;
					LabelSubStage04.text = SubStageNameP03Stage02.Data[3].Name;
					break;
				case 3:
					LabelSubStage01.text = SubStageNameP03Stage03.Data[0].Name;
					LabelSubStage02.text = SubStageNameP03Stage03.Data[1].Name;
					LabelSubStage03.text = SubStageNameP03Stage03.Data[2].Name;
					LabelSubStage04.text = SubStageNameP03Stage03.Data[3].Name;
					break;
				case 4:
					LabelSubStage01.text = SubStageNameP03Stage04.Data[0].Name;
					LabelSubStage02.text = SubStageNameP03Stage04.Data[1].Name;
					LabelSubStage03.text = SubStageNameP03Stage04.Data[2].Name;
					LabelSubStage04.text = SubStageNameP03Stage04.Data[3].Name;
					break;
				case 5:
					LabelSubStage01.text = SubStageNameP03Stage05.Data[0].Name;
					LabelSubStage02.text = SubStageNameP03Stage05.Data[1].Name;
					LabelSubStage03.text = SubStageNameP03Stage05.Data[2].Name;
					LabelSubStage04.text = SubStageNameP03Stage05.Data[3].Name;
					break;
				}
				
				// As for player 1, SubStageId ends on the highest tab whose predecessor's clear
				// flag is set.
				SubStageId = 1;
				if(Save.getDataAsInt(Save.getKeyIsClearStage(3, StageId, 1)) == 1){
					TextureSubStage02.mainTexture = TextureSubStageOpen;
					TextureSubStage02.collider.enabled = true;
					LabelSubStage02.gameObject.SetActive(true);
					SubStageId = 2;
				}else{
					TextureSubStage02.mainTexture = TextureSubStageNotOpen;
					TextureSubStage02.collider.enabled = false;
					LabelSubStage02.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(3, StageId, 2)) == 1){
					TextureSubStage03.mainTexture = TextureSubStageOpen;
					TextureSubStage03.collider.enabled = true;
					LabelSubStage03.gameObject.SetActive(true);
					SubStageId = 3;
				}else{
					TextureSubStage03.mainTexture = TextureSubStageNotOpen;
					TextureSubStage03.collider.enabled = false;
					LabelSubStage03.gameObject.SetActive(false);
				}
				if(Save.getDataAsInt(Save.getKeyIsClearStage(3, StageId, 3)) == 1){
					TextureSubStage04.mainTexture = TextureSubStageOpen;
					TextureSubStage04.collider.enabled = true;
					LabelSubStage04.gameObject.SetActive(true);
					SubStageId = 4;
				}else{
					TextureSubStage04.mainTexture = TextureSubStageNotOpen;
					TextureSubStage04.collider.enabled = false;
					LabelSubStage04.gameObject.SetActive(false);
				}
				
				break;
			default:
				
				TextureSubStage01.gameObject.SetActive(true);
				TextureSubStage02.gameObject.SetActive(false);
				TextureSubStage03.gameObject.SetActive(false);
				TextureSubStage04.gameObject.SetActive(false);
				
				TextureSubStage01.mainTexture = TextureSubStageOpen;
				TextureSubStage01.collider.enabled = true;
				LabelSubStage01.gameObject.SetActive(true);
				LabelSubStage02.gameObject.SetActive(false);
				LabelSubStage03.gameObject.SetActive(false);
				LabelSubStage04.gameObject.SetActive(false);
				SubStageId = 1;
				
				switch(StageId){
				case 6:
					LabelSubStage01.text = SubStageNameP03Stage06.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				case 0:
					LabelSubStage01.text = SubStageNameP03StageEx.Data[0].Name;
					LabelSubStage02.text = string.Empty;
					LabelSubStage03.text = string.Empty;
					LabelSubStage04.text = string.Empty;
					break;
				}
				break;
			}
			
			break;
		}

	}

	private void startTween(){
		// The window is activated before searching because GetComponentsInChildren without
		// includeInactive skips inactive objects, so no tweeners would be found while it is
		// hidden.
		SubWindow.gameObject.SetActive(true);
		foreach( UITweener tweener in SubWindow.GetComponentsInChildren<UITweener>() ){
			// Each tweener is re-enabled before it plays, because a finished NGUI tweener disables
			// itself.
			tweener.enabled = true;
            tweener.PlayForward();
			SceneMgr.checkSound();
		}
		// Cleared so that when finishTweenSubStage01 runs after the forward play, the window stays
		// visible.
		IsCancel = false;
	}

	public void back(){
		// Returns to character select; the chosen stage pair stays as last sent to SceneMgr.
		SceneMgr.changeScene(SceneManager.SCENE.CHARACTER_SELECT, true);
	}

	/// <summary>
	/// Plays the window's tweens backwards. The window stays active until finishTweenSubStage01
	/// runs with IsCancel set.
	/// </summary>
	public void cancel(){
		foreach( UITweener tweener in SubWindow.GetComponentsInChildren<UITweener>() ){
			tweener.enabled = true;
            tweener.PlayReverse();
		}
		IsCancel = true;
	}

	public void finishTween(){

	}

	/// <summary>
	/// Hides the window only after a cancel; when it runs after startTween's forward play, the
	/// window stays shown.
	/// </summary>
	public void finishTweenSubStage01(){
		if(IsCancel){
			SubWindow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts play of the chosen stage pair, sending some starts through the story scene first. The
	/// current player's clear flag for the pair decides which scene loads.
	/// </summary>
	public void startGame(){

		// Stays NULL if the player matches no case, which sends play straight to the main game.
		SaveDataManager.SAVE_KEY key = SaveDataManager.SAVE_KEY.NULL;
		switch(SceneMgr.getPlayer()){
		case SceneManager.PLAYER.PLAYER1:
			key = Save.getKeyIsClearStage(1, StageId, SubStageId);
			break;
		case SceneManager.PLAYER.PLAYER2:
			key = Save.getKeyIsClearStage(2, StageId, SubStageId);
			break;
		case SceneManager.PLAYER.PLAYER3:
			key = Save.getKeyIsClearStage(3, StageId, SubStageId);
			break;
		}
		if(StageId != 0){
			// The story scene plays first only on a normal stage whose chosen sub-stage is not yet
			// cleared and is not sub-stage 2. For example, stage 3 sub-stage 1 uncleared goes to
			// the story; stage 3 sub-stage 2 uncleared, or any cleared pair, goes to battle.
			if(key != SaveDataManager.SAVE_KEY.NULL && Save.getDataAsInt(key) == 0 && SubStageId != 2){
				SceneMgr.changeScene(SceneManager.SCENE.STORY_BEFORE_BATTLE, true);
			}else{
				SceneMgr.changeScene(SceneManager.SCENE.MAIN_GAME, true);
			}
		}else{
			SceneMgr.changeScene(SceneManager.SCENE.MAIN_GAME, true);
		}

	}

	/// <summary>
	/// Plays the pop-up's tweens backwards and records the close, so turnOffPopDone deactivates it
	/// when called.
	/// </summary>
	public void turnOffPopUp(){
		foreach( UITweener tweener in PopUp.GetComponentsInChildren<UITweener>() ){
			tweener.PlayReverse();
		}
		IsTurnOffPopUp = true;
	}

	public void turnOffPopDone(){
		// Stays false after init opens the pop-up, so a call while the pop-up is opening leaves it
		// visible.
		if(IsTurnOffPopUp){
			PopUp.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Leaves for the shop scene; on return, Start runs again and rebuilds locks from the save.
	/// </summary>
	public void changeSceneShop(){
		SceneMgr.changeScene(SceneManager.SCENE.SHOP, true);
	}

	/// <summary>
	/// Hands off to SceneMgr, which shows the leaderboard without changing the stage state here.
	/// </summary>
	public void openLeaderboard(){
		SceneMgr.showLeaderBoard();
	}

	/// <summary>
	/// Hands off to SceneMgr, which shows achievements without changing the stage state here.
	/// </summary>
	public void openAchievement(){
		SceneMgr.showAchievement();
	}

}

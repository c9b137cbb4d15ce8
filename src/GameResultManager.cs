/*
 * Plays the result screen as a count-up sequence: each frame Update advances only the first
 * unfinished stage, in the order play time, destroy count, coins, five optional bonus names, then
 * score. Counters ease toward their GameResult values and snap when within 1, and bonus names
 * appear one at a time 0.3 seconds apart, timed by CurrentTime. The finished flag gates the next
 * and retry scene changes, and the count sound plays only when the loaded save data has sound on.
 */
using UnityEngine;

public class GameResultManager : MonoBehaviour
{
    private SaveDataManager Save;
    private SceneManager SceneMgr;
    public string UnitMin;
    public string UnitSec;
    public string UnitDestroy;
    public string UnitCoin;
    public string UnitScore;
    public GameObject ObjPlayTime;
    public UILabel LabelPlayTime;
    private float CountTime;
    public GameObject OjbDestroy;
    public UILabel LabelDestroy;
    private float CountDestroy;
    public GameObject ObjCoin;
    public UILabel LabelCoin;
    /// <summary>
    /// Starting just below zero keeps the coin stage from being skipped when the result is 0 coins,
    /// so the coin panel still appears and the bonus timer still gets set.
    /// </summary>
    private float CountCoin = -0.1f;
    public OptionalBonusNameAsset OptionalBonusName;
    public GameObject ObjOptionalBonus;
    public UILabel LabelOptionalBonus1;
    public UILabel LabelOptionalBonus2;
    public UILabel LabelOptionalBonus3;
    public UILabel LabelOptionalBonus4;
    public UILabel LabelOptionalBonus5;
    public GameObject ObjScore;
    public UILabel LabelScore;
    private float CountScore;
    public float CountSpeed;
    public AudioClip SoundCount;

    private bool IsCountUpDone;
    private float CurrentTime;
    private float ChangeOptionTime;
    /// <summary>
    /// Seconds between one optional bonus name appearing and the next.
    /// </summary>
    private float ChangeOptionTimeBias = 0.3f;
    private bool IsUpdateOptionalBonus1;
    private bool IsUpdateOptionalBonus2;
    private bool IsUpdateOptionalBonus3;
    private bool IsUpdateOptionalBonus4;
    private bool IsUpdateOptionalBonus5;

	// Use this for initialization
	void Start ()
    {
        IsCountUpDone = false;
        CurrentTime = 0.0f;
        IsUpdateOptionalBonus1 = false;
        IsUpdateOptionalBonus2 = false;
        IsUpdateOptionalBonus3 = false;
        IsUpdateOptionalBonus4 = false;
        IsUpdateOptionalBonus5 = false;

        // Every panel starts hidden and is switched on when its stage first runs.
        ObjPlayTime.SetActive(false);
        OjbDestroy.SetActive(false);
        ObjCoin.SetActive(false);
        ObjOptionalBonus.SetActive(false);
        ObjScore.SetActive(false);

        // Loaded here because playCountSound reads the sound setting from this data.
        Save = SaveDataManager.getInstance();
        Save.Load();
 
        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	}

    void Update()
    {
        if (IsCountUpDone == false)
        {
            // A stage runs while its counter differs from the result, so a play time of 0 skips
            // straight to the destroy stage and leaves its panel hidden; destroy count and score
            // behave the same way.
            if (CountTime != GameResult.PlayTime)
            {
                ObjPlayTime.SetActive(true);

                // Each frame Lerp covers the fraction CountSpeed times frame time of the remaining
                // gap, so the count slows near the end; the snap below ends the stage and plays
                // the sound once, since the branch is not entered again.
                CountTime = Mathf.Lerp(CountTime, GameResult.PlayTime, CountSpeed * Time.deltaTime);
                if (Mathf.Abs(CountTime - GameResult.PlayTime) < 1.0f)
                {
                    CountTime = GameResult.PlayTime;
                    playCountSound();
                }
                // 125.5 seconds gives minute 2, second 5 and centisecond 50, shown as 2, UnitMin,
                // 05, UnitSec, 50, with seconds and hundredths padded to two digits.
                int minute = (int)(CountTime / 60.0f);
                int second = (int)(CountTime % 60);
                int centisecond = (int)((CountTime*100) % 100);
                if (minute == 0)
                {
                    LabelPlayTime.text = "0" + UnitMin;
                }
                else
                {
                    LabelPlayTime.text = minute.ToString() + UnitMin;
                }

                if (second == 0)
                {
                    LabelPlayTime.text += "00" + UnitSec;
                }
                else if (second < 10)
                {
                    LabelPlayTime.text += "0" + second.ToString() + UnitSec;
                }
                else
                {
                    LabelPlayTime.text += second.ToString() + UnitSec;
                }

                if (centisecond == 0)
                {
                    LabelPlayTime.text += "00";
                }
                else if (centisecond <= 9)
                {
                    LabelPlayTime.text += "0" + centisecond.ToString();
                }
                else
                {
                    LabelPlayTime.text += centisecond.ToString();
                }
            }
            else if (CountDestroy != GameResult.DestroyCount)
            {
                OjbDestroy.SetActive(true);

                CountDestroy = Mathf.Lerp(CountDestroy, GameResult.DestroyCount, CountSpeed * Time.deltaTime);
                if (Mathf.Abs(CountDestroy - GameResult.DestroyCount) < 1.0f)
                {
                    CountDestroy = GameResult.DestroyCount;
                    playCountSound();
                }
                LabelDestroy.text = ((int)CountDestroy).ToString() + UnitDestroy;
            }
            else if (CountCoin != GameResult.Coin)
            {
                ObjCoin.SetActive(true);

                CountCoin = Mathf.Lerp(CountCoin, GameResult.Coin, CountSpeed * Time.deltaTime);
                if (Mathf.Abs(CountCoin - GameResult.Coin) < 1.0f)
                {
                    CountCoin = GameResult.Coin;
                    playCountSound();
                }
                LabelCoin.text = ((int)CountCoin).ToString() + UnitCoin;
                // Refreshed every frame of the coin stage, so the first bonus name appears 0.3
                // seconds after the coin count finishes.
                ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
            }
            else if ((IsUpdateOptionalBonus1 == false) || (IsUpdateOptionalBonus2 == false) || (IsUpdateOptionalBonus3 == false)
                || (IsUpdateOptionalBonus4 == false) || (IsUpdateOptionalBonus5 == false))
            {
                // One bonus slot is handled each time the timer expires; a negative id means an
                // empty slot, which is marked done without resetting the timer, so the next slot
                // is checked on the following frame.
                if (CurrentTime > ChangeOptionTime)
                {
                    if(IsUpdateOptionalBonus1 == false)
                    {
                        if (GameResult.OptionalBonusId1 >= 0)
                        {
                            // The shared bonus panel is switched on only here, so it shows only if
                            // the first slot holds a bonus.
                            ObjOptionalBonus.SetActive(true);
                            // The id indexes OptionalBonusName.Data directly, so every id of 0 or
                            // more must lie within that list.
                            LabelOptionalBonus1.text = OptionalBonusName.Data[GameResult.OptionalBonusId1].Name;
                            ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
                        }
                        IsUpdateOptionalBonus1 = true;
                    }
                    else if(IsUpdateOptionalBonus2 == false)
                    {
                        if (GameResult.OptionalBonusId2 >= 0)
                        {
                            LabelOptionalBonus2.text = OptionalBonusName.Data[GameResult.OptionalBonusId2].Name;
                            ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
                        }
                        IsUpdateOptionalBonus2 = true;
                    }
                    else if (IsUpdateOptionalBonus3 == false)
                    {
                        if (GameResult.OptionalBonusId3 >= 0)
                        {
                            LabelOptionalBonus3.text = OptionalBonusName.Data[GameResult.OptionalBonusId3].Name;
                            ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
                        }
                        IsUpdateOptionalBonus3 = true;
                    }
                    else if (IsUpdateOptionalBonus4 == false)
                    {
                        if (GameResult.OptionalBonusId4 >= 0)
                        {
                            LabelOptionalBonus4.text = OptionalBonusName.Data[GameResult.OptionalBonusId4].Name;
                            ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
                        }
                        IsUpdateOptionalBonus4 = true;
                    }
                    else if (IsUpdateOptionalBonus5 == false)
                    {
                        if (GameResult.OptionalBonusId5 >= 0)
                        {
                            LabelOptionalBonus5.text = OptionalBonusName.Data[GameResult.OptionalBonusId5].Name;
                            ChangeOptionTime = CurrentTime + ChangeOptionTimeBias;
                        }
                        IsUpdateOptionalBonus5 = true;
                    }
                }
            }
            else if (CountScore != GameResult.Score)
            {
                ObjScore.SetActive(true);

                CountScore = Mathf.Lerp(CountScore, GameResult.Score, CountSpeed * Time.deltaTime);
                if (Mathf.Abs(CountScore - GameResult.Score) < 1.0f)
                {
                    CountScore = GameResult.Score;
                    playCountSound();
                }
                // The label turns gold once the rising count passes the previous best, and keeps
                // that colour for the rest of the screen.
                if (CountScore > GameResult.PrevBestScore)
                {
                    LabelScore.color = new Color(1.0f, 217.0f / 255.0f, 56.0f / 255.0f);
                }
                LabelScore.text = ((int)CountScore).ToString() + UnitScore;
            }
            else
            {
                // Reached only after the score matches, and this also enables next and retry.
                IsCountUpDone = true;
            }
        }
        // The clock keeps running after counting ends; it drives the bonus timing.
        CurrentTime += Time.deltaTime;
    }

    private void playCountSound()
    {
        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_SOUND) == 1)
        {
            AudioSource.PlayClipAtPoint(SoundCount, Camera.main.transform.position);
        }
    }

    public void next()
    {
        // Calls made before the count-up finishes are ignored.
        if (IsCountUpDone == true)
        {
            SceneMgr.changeScene(SceneManager.SCENE.STAGE_SELECT, true);
        }
    }

    public void retry()
    {
        if (IsCountUpDone == true)
        {
            SceneMgr.changeScene(SceneManager.SCENE.MAIN_GAME, true);
        }
    }
}

/*
 * Runs a shop screen where the player returned by SceneMgr.getPlayer() browses weapons or
 * consumable items, compares a weapon's stats with the equipped one, and buys or equips it.
 * IsWeaponTab and ItemIndex hold the browse state. changeTabWeapon, changeTagItem, next and prev
 * change that state and then call updateGUI, which rebuilds the preview model, labels and status
 * textures from the save data. buy and equipWeapon reload the save with LoadForce, change coins,
 * ownership or the equipped weapon, write it back with Save and refresh through updateGUI. Update
 * turns the preview models on touch drags, and popUp and turnOffPopUp show and hide a tweened
 * message panel.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Each value's integer is used directly as an index into ShopMessage.Data by popUp, so that
    /// asset's entries must be in this same order: entry 0 holds the lack-of-money text, entry 1
    /// the already-have text, and so on.
    /// </summary>
    public enum SHOP_MESSAGE
    {
        MESSAGE_LACK_OF_MONEY = 0,
        MESSAGE_ALREADY_HAVE = 1,
        MESSAGE_CAN_NOT_BUY_ANY_MORE = 2,
        INVALID_COMMAND_ERROR = 3
    }

    /// <summary>
    /// Found by tag in Start and read by almost every method, so nothing else here may run before
    /// Start. getPlayer() picks which set of prefabs, assets and per-player save keys (suffix 1, 2
    /// or 3) each method works on.
    /// </summary>
    private SceneManager SceneMgr;
    /// <summary>
    /// Shared save store. Reads and writes go through SAVE_KEY values, and changes reach storage
    /// only when Save.Save() is called, which buy and equipWeapon do at their end.
    /// </summary>
    private SaveDataManager Save;

    // Game Setting
    private float RotateSpeed = 360.0f;

    /// <summary>
    /// Its Data array supplies the name and description of items tab entries, indexed by ItemIndex.
    /// Its length also bounds next and prev on the items tab.
    /// </summary>
    public ShopItemAsset ShopItem;
    /// <summary>
    /// Data entries line up with WeaponPlayer01 by index: entry i names and describes the prefab at
    /// WeaponPlayer01[i]. ShopWeapon02 and ShopWeapon03 pair with WeaponPlayer02 and WeaponPlayer03
    /// in the same way.
    /// </summary>
    public ShopWeaponAsset ShopWeapon01;
    public ShopWeaponAsset ShopWeapon02;
    public ShopWeaponAsset ShopWeapon03;

    /// <summary>
    /// Weapon prefabs for each player, in shop order. Each needs a PlayerController, which supplies
    /// HP, MP, AtackPower and Cost. Index i is weapon number i+1: the HAVE_WEAPON_p_0(i+1) keys and
    /// the 1-based USE_WEAPON_PLAYER_p value use that number.
    /// </summary>
    public GameObject[] WeaponPlayer01;
    public GameObject[] WeaponPlayer02;
    public GameObject[] WeaponPlayer03;

    /// <summary>
    /// Scene objects for the three items tab entries, shown one at a time by updateGUI for
    /// ItemIndex 0, 1 and 2. Each must have an Item component on itself or a child, which supplies
    /// its Cost.
    /// </summary>
    public GameObject ShopItemMeshi;
    public GameObject ShopItemSake;
    public GameObject ShopItemMagnet;

    public GameObject ShopItemGUI;
    public UILabel LabelShopItemName;
    public UILabel LabelShopItemDescription;

    /// <summary>
    /// Parent of the weapon preview. updateGUI keeps at most one instantiated weapon prefab under
    /// it, destroying the old one before adding the new one, and Update turns it on flicks.
    /// </summary>
    public GameObject ShopWeaponObj;

    public GameObject ShopWeaponGUI;
    public UILabel LabelShopWeaponName;
    public UILabel LabelShopWeaponDescription;
    public UILabel LabelShopWeaponHPPrev;
    public UILabel LabelShopWeaponHPNext;
    public UILabel LabelShopWeaponMPPrev;
    public UILabel LabelShopWeaponMPNext;
    public UILabel LabelShopWeaponPowerPrev;
    public UILabel LabelShopWeaponPowerNext;

    /// <summary>
    /// Four status badges, of which updateGUI turns on exactly one for each case its switches
    /// handle: Buy for anything not owned or for consumables, Equip for an owned weapon that is not
    /// equipped, Equiped for the equipped weapon, and Have for an owned magnet.
    /// </summary>
    public UITexture TextureBuyItem;
    public UITexture TextureHaveItem;
    public UITexture TextureEquipItem;
    public UITexture TextureEquipedItem;

    /// <summary>
    /// Turned on at the start of every updateGUI and turned off only when the shown weapon is the
    /// equipped one.
    /// </summary>
    public GameObject ItemCostObj;
    public UILabel LabelCost;

    public UITexture ButtonPrev;
    public UITexture ButtonNext;

    public UILabel LabelMeshi;
    public UILabel LabelSake;

    public GameObject GUIPopUp;
    public UILabel LabelPopUpMessage;
    public ShopMessageAsset ShopMessage;

    /// <summary>
    /// Set by turnOffPopUp and cleared by both popUp overloads. turnOffPopUpDone deactivates the
    /// panel only while it is true.
    /// </summary>
    private bool IsPopUpTurnOff = false;

    // Gameplay variable
    private bool IsWeaponTab;
    /// <summary>
    /// Zero-based position in the current tab's list. On the weapons tab it indexes WeaponPlayer0p
    /// and ShopWeapon0p.Data, and on the items tab it selects Meshi (0), Sake (1) or Magnet (2) and
    /// indexes ShopItem.Data.
    /// </summary>
    private int ItemIndex;
    /// <summary>
    /// One-based number of the equipped weapon, as stored under USE_WEAPON_PLAYER_p. updateGUI
    /// rereads it each time, so after equipWeapon saves a new value the previous-stat labels follow
    /// it.
    /// </summary>
    private int CurrentUseWeaponIndex;
    // Use for Gesture Controller
    private Vector2 PrevTouchPosition;
    /// <summary>
    /// Camera whose screen rays checkIsTapGUI casts to decide whether a touch is on a GUI collider.
    /// </summary>
    public Camera CameraMainGUI;

    public AudioClip BoughtSound;

    /// <summary>
    /// Runs once. It connects to the scene manager and save data, opens on the weapons tab at the
    /// player's equipped weapon, draws the screen and starts with the popup hidden.
    /// </summary>
    void Start()
    {
        // Assumes exactly one object tagged SceneManager that carries a SceneManager component.
        // The lookup runs first because every later step depends on getPlayer().
        SceneMgr = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
        Save = SaveDataManager.getInstance();
        // Loads before any read, so the equipped weapon, coin and item counts shown by the first
        // updateGUI come from the stored data.
        Save.Load();

        //Initialize variable
        IsWeaponTab = true;
        // The shop opens on the equipped weapon. The saved value is 1-based, so a stored 3 gives
        // ItemIndex 2, the third prefab. A stored value below 1 would leave ItemIndex negative,
        // and updateGUI's array reads need it to be at least 1.
        switch (SceneMgr.getPlayer())
        {
            case SceneManager.PLAYER.PLAYER1:
                CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1);
                ItemIndex = CurrentUseWeaponIndex - 1;
                break;
            case SceneManager.PLAYER.PLAYER2:
                CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2);
                ItemIndex = CurrentUseWeaponIndex - 1;
                break;
            case SceneManager.PLAYER.PLAYER3:
                CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3);
                ItemIndex = CurrentUseWeaponIndex - 1;
                break;
        }
        // IsWeaponTab and ItemIndex must be set before this call, because updateGUI reads both to
        // choose what to draw.
        updateGUI();

        // Hidden after the first draw. popUp turns the panel back on when a message is needed.
        GUIPopUp.gameObject.SetActive(false);
    }
    // Use for Gesture Controller
    void Update()
    {
        // Update when has 1 touch_count
        if (Input.touchCount > 0)
        {
            // Only the first touch is examined. Touches whose screen ray hits a GUI collider are
            // skipped, so pressing buttons does not also spin the models.
            if (checkIsTapGUI(Input.GetTouch(0).position) == false)
            {
                // Get gesture value
                Vector2 tmpGesture = flickMovement();
                // Check for flick!
                if (Mathf.Abs(tmpGesture.x) > 10)
                {
                    // Mathf.Abs(x) / -x is the flick's direction, flipped: a drag to the right at
                    // x = 250 gives -1, a drag to the left gives +1. The flick speed beyond the
                    // threshold does not scale the turn. At 60 fps one frame turns by 1 × 0.0167 ×
                    // 360, about 6 degrees. The threshold of 10 is in pixels per second, because
                    // flickMovement divides by deltaTime.
                    ShopWeaponObj.transform.Rotate(Vector3.up * Mathf.Abs(tmpGesture.x) / -tmpGesture.x * Time.deltaTime * RotateSpeed);

                    // The three item models get the same turn as the weapon parent.
                    // Transform.Rotate also works on inactive objects, so hidden models turn too.
                    ShopItemMeshi.transform.Rotate(Vector3.up * Mathf.Abs(tmpGesture.x) / -tmpGesture.x * Time.deltaTime * RotateSpeed);
                    ShopItemSake.transform.Rotate(Vector3.up * Mathf.Abs(tmpGesture.x) / -tmpGesture.x * Time.deltaTime * RotateSpeed);
                    ShopItemMagnet.transform.Rotate(Vector3.up * Mathf.Abs(tmpGesture.x) / -tmpGesture.x * Time.deltaTime * RotateSpeed);
                }
            }
        }
    }

    /// <summary>
    /// Redraws everything for the current IsWeaponTab and ItemIndex. It refreshes the counters and
    /// resets the model turns. On the weapons tab it swaps the preview prefab and fills the name,
    /// stat and cost labels and the status badge. On the items tab it shows one item model with its
    /// cost and badge. It reads only from the save and assets, so it can be called any number of
    /// times after a change.
    /// </summary>
    public void updateGUI()
    {
        // Update Material
        switch (SceneMgr.getPlayer())
        {
            case SceneManager.PLAYER.PLAYER1:
                // Counters shown in the header come straight from the save as text for the current
                // player. They are rewritten on every call, so after buy adds one they show the
                // new count.
                LabelMeshi.text = Save.getData(SaveDataManager.SAVE_KEY.MESHI_1);
                LabelSake.text = Save.getData(SaveDataManager.SAVE_KEY.SAKE_1);
                break;
            case SceneManager.PLAYER.PLAYER2:
                LabelMeshi.text = Save.getData(SaveDataManager.SAVE_KEY.MESHI_2);
                LabelSake.text = Save.getData(SaveDataManager.SAVE_KEY.SAKE_2);
                break;
            case SceneManager.PLAYER.PLAYER3:
                LabelMeshi.text = Save.getData(SaveDataManager.SAVE_KEY.MESHI_3);
                LabelSake.text = Save.getData(SaveDataManager.SAVE_KEY.SAKE_3);
                break;
        }

        //Show Cost 
        ItemCostObj.gameObject.SetActive(true);

        // Reset Rotation
        ShopWeaponObj.transform.localRotation = new Quaternion(0, 0, 0, ShopWeaponObj.transform.localRotation.w);
        // Zeroes the x, y and z parts of each model's local rotation and keeps its current w,
        // clearing the turn that flicks in Update built up before the next item is shown.
        ShopItemMeshi.transform.localRotation = new Quaternion(0, 0, 0, ShopItemMeshi.transform.localRotation.w);
        ShopItemSake.transform.localRotation = new Quaternion(0, 0, 0, ShopItemSake.transform.localRotation.w);
        ShopItemMagnet.transform.localRotation = new Quaternion(0, 0, 0, ShopItemMeshi.transform.localRotation.w);
        
        // The two branches each hide the other tab's GUI panel and 3D models, so only one set is
        // visible at a time.
        if (IsWeaponTab)
        {
            ShopItemGUI.gameObject.SetActive(false);
            ShopWeaponGUI.gameObject.SetActive(true);

            // Item models are hidden on the weapons tab. The items branch turns one of them back
            // on.
            ShopItemMeshi.SetActive(false);
            ShopItemSake.SetActive(false);
            ShopItemMagnet.SetActive(false);

            // Finds the weapon prefab left by the previous call through its PlayerController.
            // There is at most one, because each call removes it before instantiating another.
            PlayerController oldPlayer = ShopWeaponObj.GetComponentInChildren<PlayerController>();
               if (oldPlayer != null)
               {
                // DestroyImmediate removes the old model at once rather than at the end of the
                // frame, so the new model is the only one under ShopWeaponObj when this call
                // returns.
                DestroyImmediate(oldPlayer.gameObject);
               }

            // Show ShopWeapon
            GameObject obj = null;
            switch (SceneMgr.getPlayer())
            {
                case SceneManager.PLAYER.PLAYER1:
                    // Reread on every draw, because equipWeapon may have changed the saved value
                    // since Start.
                    CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1);

                    // Needs 0 ≤ ItemIndex < WeaponPlayer01.Length. next and prev keep ItemIndex in
                    // that range, and a tab change resets it to 0.
                    obj = Instantiate(WeaponPlayer01[ItemIndex]) as GameObject;
                    obj.transform.parent = ShopWeaponObj.transform;
                    // Reparenting keeps the world position, so the local position is zeroed
                    // afterwards to center the new model on ShopWeaponObj.
                    obj.transform.localPosition = Vector3.zero;
                    // Reads the same index as the prefab, so ShopWeapon01.Data must have at least
                    // as many entries as WeaponPlayer01.
                    LabelShopWeaponName.text = ShopWeapon01.Data[ItemIndex].Name;
                    LabelShopWeaponDescription.text = ShopWeapon01.Data[ItemIndex].Description;

                    // The "Prev" column is always the equipped weapon, converted from its 1-based
                    // saved number to an index. When the shown weapon is the equipped one, both
                    // columns read the same PlayerController and every stat draws black.
                    PlayerController prevTankPlayer = WeaponPlayer01[CurrentUseWeaponIndex - 1].GetComponent<PlayerController>();
                    LabelShopWeaponHPPrev.text = prevTankPlayer.HP.ToString();
                    LabelShopWeaponMPPrev.text = prevTankPlayer.MP.ToString();
                    // Power shows ten times AtackPower, the fraction kept: 2.7 shows as 27.
                    LabelShopWeaponPowerPrev.text = ((int)(prevTankPlayer.AtackPower * 10)).ToString();

                    // The "Next" column and the cost come from the prefab being browsed. Cost is
                    // read from the prefab asset itself, not from the instantiated copy.
                    PlayerController nextTankPlayer = WeaponPlayer01[ItemIndex].GetComponent<PlayerController>();
                    LabelCost.text = nextTankPlayer.Cost.ToString();
                    LabelShopWeaponHPNext.text = nextTankPlayer.HP.ToString();
                    LabelShopWeaponMPNext.text = nextTankPlayer.MP.ToString();
                    // The cast to int truncates toward zero, so an AtackPower of 3.49 shows as 34,
                    // not 35.
                    LabelShopWeaponPowerNext.text = ((int)(nextTankPlayer.AtackPower * 10)).ToString();

                    // Compare stat < - > color
                    if (prevTankPlayer.HP < nextTankPlayer.HP)
                    {
                        // Next HP is drawn in a red-dominant color when it is above the equipped
                        // weapon's HP, in a blue-dominant color when it is below, and in black
                        // when it is equal. The MP and Power labels below use the same three
                        // colors.
                        LabelShopWeaponHPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevTankPlayer.HP > nextTankPlayer.HP)
                    {
                        LabelShopWeaponHPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponHPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    // MP uses the same rule: for example, equipped MP 40 against browsed MP 55
                    // draws the next label in the red-dominant color.
                    if (prevTankPlayer.MP < nextTankPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevTankPlayer.MP > nextTankPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponMPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    // The Power color compares the raw AtackPower floats, not the truncated
                    // labels. An equipped 2.71 against a browsed 2.75 shows 27 in both columns,
                    // yet the next label is still colored as higher.
                    if (prevTankPlayer.AtackPower < nextTankPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevTankPlayer.AtackPower > nextTankPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }

                    // Chooses the badge for the browsed weapon. Only indices 0 to 4 have cases.
                    // For any other index, all four badges keep the state the previous call left.
                    switch (ItemIndex)
                    {
                        case 0:
                            // A HAVE key value of 1 means owned. Index 0 pairs with
                            // HAVE_WEAPON_1_01, index 1 with HAVE_WEAPON_1_02, and so on.
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_01) == 1)
                            {
                                // The equipped number is 1-based, so index 0 is equipped when
                                // USE_WEAPON_PLAYER_1 equals 1, index 1 when it equals 2, and so
                                // on.
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1) == 1)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    // The cost is hidden only for the equipped weapon. For an
                                    // owned but unequipped weapon, the cost turned on at the start
                                    // of the method stays visible.
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    // Owned but not equipped: only the Equip badge shows, and
                                    // equipWeapon acts on this state.
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                // Not owned: only the Buy badge shows, and buy acts on this state.
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 1:
                            // Same pattern as index 0, shifted by one: HAVE_WEAPON_1_02 and
                            // equipped number 2.
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_02) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1) == 2)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 2:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_03) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1) == 3)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 3:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_04) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1) == 4)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 4:
                            // Last handled slot: HAVE_WEAPON_1_05 and equipped number 5.
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_05) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1) == 5)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER2:
                    // Second player: same steps as the first, using WeaponPlayer02, ShopWeapon02
                    // and the keys ending in 2.
                    CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2);

                    obj = Instantiate(WeaponPlayer02[ItemIndex]) as GameObject;
                    obj.transform.parent = ShopWeaponObj.transform;
                    obj.transform.localPosition = Vector3.zero;
                    LabelShopWeaponName.text = ShopWeapon02.Data[ItemIndex].Name;
                    LabelShopWeaponDescription.text = ShopWeapon02.Data[ItemIndex].Description;

                    // The equipped number from USE_WEAPON_PLAYER_2, minus one, selects the prefab
                    // for the "Prev" column.
                    PlayerController prevSoldierPlayer = WeaponPlayer02[CurrentUseWeaponIndex - 1].GetComponent<PlayerController>();
                    LabelShopWeaponHPPrev.text = prevSoldierPlayer.HP.ToString();
                    LabelShopWeaponMPPrev.text = prevSoldierPlayer.MP.ToString();
                    LabelShopWeaponPowerPrev.text = ((int)(prevSoldierPlayer.AtackPower * 10)).ToString();

                    PlayerController nextSoldierPlayer = WeaponPlayer02[ItemIndex].GetComponent<PlayerController>();
                    LabelCost.text = nextSoldierPlayer.Cost.ToString();
                    LabelShopWeaponHPNext.text = nextSoldierPlayer.HP.ToString();
                    LabelShopWeaponMPNext.text = nextSoldierPlayer.MP.ToString();
                    LabelShopWeaponPowerNext.text = ((int)(nextSoldierPlayer.AtackPower * 10)).ToString();

                    // Compare stat < - > color
                    if (prevSoldierPlayer.HP < nextSoldierPlayer.HP)
                    {
                        LabelShopWeaponHPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevSoldierPlayer.HP > nextSoldierPlayer.HP)
                    {
                        LabelShopWeaponHPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponHPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    if (prevSoldierPlayer.MP < nextSoldierPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevSoldierPlayer.MP > nextSoldierPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponMPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    if (prevSoldierPlayer.AtackPower < nextSoldierPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (prevSoldierPlayer.AtackPower > nextSoldierPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }

                    // Badge selection for the second player, pairing index i with
                    // HAVE_WEAPON_2_0(i+1) and equipped number i+1.
                    switch (ItemIndex)
                    {
                        case 0:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_01) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2) == 1)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 1:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_02) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2) == 2)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 2:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_03) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2) == 3)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 3:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_04) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2) == 4)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 4:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_05) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2) == 5)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER3:
                    // Third player: same steps again, using WeaponPlayer03, ShopWeapon03 and the
                    // keys ending in 3.
                    CurrentUseWeaponIndex = Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3);

                    obj = Instantiate(WeaponPlayer03[ItemIndex]) as GameObject;
                    obj.transform.parent = ShopWeaponObj.transform;
                    obj.transform.localPosition = Vector3.zero;
                    LabelShopWeaponName.text = ShopWeapon03.Data[ItemIndex].Name;
                    LabelShopWeaponDescription.text = ShopWeapon03.Data[ItemIndex].Description;

                    // "Prev" stats come from the third player's equipped prefab, 1-based number
                    // minus one.
                    PlayerController preRobotPlayer = WeaponPlayer03[CurrentUseWeaponIndex - 1].GetComponent<PlayerController>();
                    LabelShopWeaponHPPrev.text = preRobotPlayer.HP.ToString();
                    LabelShopWeaponMPPrev.text = preRobotPlayer.MP.ToString();
                    LabelShopWeaponPowerPrev.text = ((int)(preRobotPlayer.AtackPower * 10)).ToString();

                    PlayerController NextRobotPlayer = WeaponPlayer03[ItemIndex].GetComponent<PlayerController>();
                    LabelCost.text = NextRobotPlayer.Cost.ToString();
                    LabelShopWeaponHPNext.text = NextRobotPlayer.HP.ToString();
                    LabelShopWeaponMPNext.text = NextRobotPlayer.MP.ToString();
                    LabelShopWeaponPowerNext.text = ((int)(NextRobotPlayer.AtackPower * 10)).ToString();

                    // Compare stat < - > color
                    if (preRobotPlayer.HP < NextRobotPlayer.HP)
                    {
                        LabelShopWeaponHPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (preRobotPlayer.HP > NextRobotPlayer.HP)
                    {
                        LabelShopWeaponHPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponHPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    if (preRobotPlayer.MP < NextRobotPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (preRobotPlayer.MP > NextRobotPlayer.MP)
                    {
                        LabelShopWeaponMPNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponMPNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }
                    if (preRobotPlayer.AtackPower < NextRobotPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.7882353f, 0.101960786f, 0.101960786f);
                    }
                    else if (preRobotPlayer.AtackPower > NextRobotPlayer.AtackPower)
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.11764706f, 0.23529412f, 0.7882353f);
                    }
                    else
                    {
                        LabelShopWeaponPowerNext.color = new Color(0.0f, 0.0f, 0.0f);
                    }

                    // Badge selection for the third player, pairing index i with
                    // HAVE_WEAPON_3_0(i+1) and equipped number i+1.
                    switch (ItemIndex)
                    {
                        case 0:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_01) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3) == 1)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 1:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_02) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3) == 2)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 2:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_03) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3) == 3)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 3:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_04) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3) == 4)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case 4:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_05) == 1)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3) == 5)
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(false);
                                    TextureEquipedItem.gameObject.SetActive(true);
                                    ItemCostObj.gameObject.SetActive(false);
                                }
                                else
                                {
                                    TextureBuyItem.gameObject.SetActive(false);
                                    TextureHaveItem.gameObject.SetActive(false);
                                    TextureEquipItem.gameObject.SetActive(true);
                                    TextureEquipedItem.gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                    }

                    break;
            }
        }
        else
        {
            // Items tab: the items panel replaces the weapon stat panel.
            ShopItemGUI.gameObject.SetActive(true);
            ShopWeaponGUI.gameObject.SetActive(false);

            // The weapon preview is destroyed, not hidden, so the next weapons tab draw always
            // instantiates a fresh copy.
            PlayerController oldPlayer = ShopWeaponObj.GetComponentInChildren<PlayerController>();
            if (oldPlayer != null)
            {
                DestroyImmediate(oldPlayer.gameObject);
            }

            // Only ItemIndex 0, 1 and 2 have cases. With a higher index no model or badge is
            // changed, and ShopItem.Data[ItemIndex] below must still exist.
            switch (ItemIndex)
            {
                case 0:
                    ShopItemMeshi.SetActive(true);
                    ShopItemSake.SetActive(false);
                    ShopItemMagnet.SetActive(false);
                    // Cost comes from the Item component on the shown object or its children, the
                    // same source buy reads for the price it charges.
                    LabelCost.text = ShopItemMeshi.GetComponentInChildren<Item>().Cost.ToString();

                    // Consumables can be bought again until their cap, so they always show Buy.
                    // The cap is checked only when buy runs.
                    TextureBuyItem.gameObject.SetActive(true);
                    TextureHaveItem.gameObject.SetActive(false);
                    TextureEquipItem.gameObject.SetActive(false);
                    TextureEquipedItem.gameObject.SetActive(false);
                    break;
                case 1:
                    ShopItemMeshi.SetActive(false);
                    ShopItemSake.SetActive(true);
                    ShopItemMagnet.SetActive(false);
                    LabelCost.text = ShopItemSake.GetComponentInChildren<Item>().Cost.ToString();

                    TextureBuyItem.gameObject.SetActive(true);
                    TextureHaveItem.gameObject.SetActive(false);
                    TextureEquipItem.gameObject.SetActive(false);
                    TextureEquipedItem.gameObject.SetActive(false);
                    break;
                // Unlike the consumables, the magnet is a one-time purchase, so its badge depends
                // on the player's HAVE_MAGNET key.
                case 2:
                    ShopItemMeshi.SetActive(false);
                    ShopItemSake.SetActive(false);
                    ShopItemMagnet.SetActive(true);
                    LabelCost.text = ShopItemMagnet.GetComponentInChildren<Item>().Cost.ToString();

                    switch (SceneMgr.getPlayer())
                    {
                        case SceneManager.PLAYER.PLAYER1:
                            // Owned magnet: Have replaces Buy, and buy answers with the
                            // already-have message if pressed anyway.
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_1) == 1)
                            {
                                TextureBuyItem.gameObject.SetActive(false);
                                TextureHaveItem.gameObject.SetActive(true);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case SceneManager.PLAYER.PLAYER2:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_2) == 1)
                            {
                                TextureBuyItem.gameObject.SetActive(false);
                                TextureHaveItem.gameObject.SetActive(true);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                        case SceneManager.PLAYER.PLAYER3:
                            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_3) == 1)
                            {
                                TextureBuyItem.gameObject.SetActive(false);
                                TextureHaveItem.gameObject.SetActive(true);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            else
                            {
                                TextureBuyItem.gameObject.SetActive(true);
                                TextureHaveItem.gameObject.SetActive(false);
                                TextureEquipItem.gameObject.SetActive(false);
                                TextureEquipedItem.gameObject.SetActive(false);
                            }
                            break;
                    }

                    break;
            }

            // Name and description are read by index, so ShopItem.Data must list entries in the
            // same order as the switch: Meshi, Sake, Magnet.
            LabelShopItemName.text = ShopItem.Data[ItemIndex].Name;
            LabelShopItemDescription.text = ShopItem.Data[ItemIndex].Description;
        }

        // Called after every redraw on either tab.
        SceneMgr.checkSound();
    }
    /// <summary>
    /// Resets to the first entry, because an index left over from the items tab may not fit the
    /// weapon list, and the reverse holds in the other tab method.
    /// </summary>
    public void changeTabWeapon()
    {
        IsWeaponTab = true;
        ItemIndex = 0;
        updateGUI();
    }
    /// <summary>
    /// Items tab counterpart of changeTabWeapon: sets the tab, starts at index 0 and redraws.
    /// </summary>
    public void changeTagItem()
    {
        IsWeaponTab = false;
        ItemIndex = 0;
        updateGUI();
    }
    /// <summary>
    /// Moves one entry forward with wrap-around, then redraws. The bound is the length of the list
    /// the current tab shows.
    /// </summary>
    public void next()
    {
        ItemIndex++;

        if (IsWeaponTab)
        {
            switch (SceneMgr.getPlayer())
            {
                case SceneManager.PLAYER.PLAYER1:
                    // Wraps to the start: with five weapons, index 4 becomes 5, which is not below
                    // Length 5, so it returns to 0.
                    if (ItemIndex >= WeaponPlayer01.Length)
                    {
                        ItemIndex = 0;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER2:
                    if (ItemIndex >= WeaponPlayer02.Length)
                    {
                        ItemIndex = 0;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER3:
                    if (ItemIndex >= WeaponPlayer03.Length)
                    {
                        ItemIndex = 0;
                    }
                    break;
            }
        }
        else
        {
            // The items tab is bounded by ShopItem.Data.Length, so that asset decides how many
            // entries next visits.
            if (ItemIndex >= ShopItem.Data.Length)
            {
                ItemIndex = 0;
            }
        }

        updateGUI();
    }
    /// <summary>
    /// Moves one entry back with wrap-around to the end of the current tab's list, then redraws.
    /// </summary>
    public void prev()
    {
        ItemIndex--;

        // Only a step below zero needs correcting. With five weapons, index 0 becomes -1 and is
        // then set to 4.
        if (ItemIndex < 0)
        {
            if (IsWeaponTab)
            {
                switch (SceneMgr.getPlayer())
                {
                    case SceneManager.PLAYER.PLAYER1:
                        ItemIndex = WeaponPlayer01.Length - 1;
                        break;
                    case SceneManager.PLAYER.PLAYER2:
                        ItemIndex = WeaponPlayer02.Length - 1;
                        break;
                    case SceneManager.PLAYER.PLAYER3:
                        ItemIndex = WeaponPlayer03.Length - 1;
                        break;
                }
            }
            else
            {
                // On the items tab the last index comes from ShopItem.Data, matching the bound
                // next uses.
                ItemIndex = ShopItem.Data.Length - 1;
            }
        }

        updateGUI();
    }
    /// <summary>
    /// Leaves the shop for the stage select screen. The second argument's meaning is defined by
    /// SceneManager.changeScene.
    /// </summary>
    public void back()
    {
        SceneMgr.changeScene(SceneManager.SCENE.STAGE_SELECT, true);
    }
    // Use for Gesture Controller
    public Vector2 flickMovement()
    {
        // Returns the first touch's movement since the previous call, in screen pixels per second,
        // or zero when there is no touch. It keeps the last position in PrevTouchPosition, so it
        // should be called once per frame, as Update does.
        Vector2 moveMent = Vector2.zero;
        if (Input.touchCount == 0)
        {
            return moveMent;
        }
        // On a new touch the stored position is reset to where the finger landed, so the first
        // frame gives zero movement instead of a jump from the last touch.
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            PrevTouchPosition = Input.GetTouch(0).position;
        }

        // Dividing by deltaTime turns the pixel step into a speed: a 5-pixel move in a 0.02 s
        // frame gives 250, well past the threshold of 10 that Update uses.
        moveMent = (Input.GetTouch(0).position - PrevTouchPosition) / Time.deltaTime;
        // Stored after the speed is computed, so the next call measures only the next frame's
        // move.
        PrevTouchPosition = Input.GetTouch(0).position;

        return moveMent;
    }
    // Use for Gesture Controller
    public bool checkIsTapGUI(Vector3 position)
    {
        // Casts a ray from the GUI camera through the screen point and returns true if it hits any
        // collider on the "GUI" layer within 100 world units. The position is a Vector3 so a
        // touch's Vector2 converts to it with z set to 0.
        RaycastHit hit;
        Ray ray = CameraMainGUI.ScreenPointToRay(position);

        // The mask is one bit at the layer's number: a GUI layer numbered 8 gives 1 << 8 = 256, so
        // colliders on other layers are ignored.
        if (Physics.Raycast(
            ray,
            out hit,
            100f, 1 << LayerMask.NameToLayer("GUI")))
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Tries to buy the entry shown by IsWeaponTab and ItemIndex for the current player. On success
    /// it sets ownership or adds one to a count, subtracts the cost and plays a sound; otherwise it
    /// shows a popup. Every call then reports achievements when connected, saves and redraws.
    /// </summary>
    public void buy()
    {
        int cost = 0;

        // Reloads from storage before any check, so the coin and ownership values compared below
        // are the stored ones rather than older values held in memory.
        Save.LoadForce();

        // Get money
        int playerCoin = 0;
        // Coins are read once here for the price check. The deduction in each branch below reads
        // the same key again, which gives the same value because nothing changes it in between.
        switch(SceneMgr.getPlayer())
        {
            case SceneManager.PLAYER.PLAYER1:
                playerCoin = Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1);
                break;
            case SceneManager.PLAYER.PLAYER2:
                playerCoin = Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2);
                break;
            case SceneManager.PLAYER.PLAYER3:
                playerCoin = Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3);
                break;
        }

        if (IsWeaponTab)
        {
            switch (SceneMgr.getPlayer())
            {
                case SceneManager.PLAYER.PLAYER1:
                    // Weapon purchases cover indices 1 to 4 only. Index 0 has no case, so buying
                    // it changes nothing, though the achievement checks, Save and redraw below
                    // still run.
                    switch (ItemIndex)
                    {
                        case 1:
                            // The price is the Cost on the prefab, the same value updateGUI shows
                            // in LabelCost for this index.
                            cost = WeaponPlayer01[1].GetComponent<PlayerController>().Cost;
                            // Money is checked before ownership, so a player who already owns the
                            // weapon but has too few coins sees the lack-of-money message. Equal
                            // coins and cost is enough: 300 coins buys a 300 weapon and leaves 0.
                            if (playerCoin >= cost)
                            {
                                // Only an unowned weapon (key equals 0) is sold. A second press on
                                // an owned weapon pops up the already-have message and charges
                                // nothing.
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_02) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_02, 1);
                                    // Ownership is set before the coin deduction, and both are
                                    // kept only in memory until the Save call at the end. For
                                    // example, 500 coins and a cost of 300 store 200.
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 2:
                            cost = WeaponPlayer01[2].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_03) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_03, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 3:
                            cost = WeaponPlayer01[3].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_04) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_04, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 4:
                            cost = WeaponPlayer01[4].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_05) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_05, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER2:
                    // Second player's weapon purchases: same checks, using WeaponPlayer02, the
                    // HAVE_WEAPON_2 keys and COIN_2.
                    switch (ItemIndex)
                    {
                        case 1:
                            cost = WeaponPlayer02[1].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_02) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_02, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 2:
                            cost = WeaponPlayer02[2].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_03) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_03, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 3:
                            cost = WeaponPlayer02[3].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_04) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_04, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 4:
                            cost = WeaponPlayer02[4].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_05) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_05, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                    }
                    break;
                case SceneManager.PLAYER.PLAYER3:
                    // Third player's weapon purchases: same checks, using WeaponPlayer03, the
                    // HAVE_WEAPON_3 keys and COIN_3.
                    switch (ItemIndex)
                    {
                        case 1:
                            cost = WeaponPlayer03[1].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_02) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_02, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 2:
                            cost = WeaponPlayer03[2].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_03) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_03, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 3:
                            cost = WeaponPlayer03[3].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_04) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_04, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                        case 4:
                            cost = WeaponPlayer03[4].GetComponent<PlayerController>().Cost;
                            if (playerCoin >= cost)
                            {
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_05) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_05, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                            }
                            else
                            {
                                popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                            }
                            break;
                    }
                    break;

            }
        }
        else
        {
            // Item purchases: the price comes from the shown item object, and the per-player
            // switch picks which counter or flag changes.
            switch (ItemIndex)
            {
                case 0:
                    // Price from the Item component under ShopItemMeshi, the same object updateGUI
                    // took the displayed cost from.
                    cost = ShopItemMeshi.GetComponentInChildren<Item>().Cost;
                    if (playerCoin >= cost)
                    {
                        switch(SceneMgr.getPlayer())
                        {
                            case SceneManager.PLAYER.PLAYER1:
                                // A count below its MAX key allows one more. With a maximum of 10,
                                // a count of 9 rises to 10, and the next buy is refused with the
                                // can-not-buy-any-more message and no charge.
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_1) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_MESHI_1))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.MESHI_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_1) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER2:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_2) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_MESHI_2))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.MESHI_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_2) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER3:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_3) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_MESHI_3))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.MESHI_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.MESHI_3) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                        }
                    }
                    else
                    {
                        popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                    }
                    break;
                case 1:
                    // Sake follows the Meshi rules, using the SAKE and MAX_SAKE keys.
                    cost = ShopItemSake.GetComponentInChildren<Item>().Cost;
                    if (playerCoin >= cost)
                    {
                        switch (SceneMgr.getPlayer())
                        {
                            case SceneManager.PLAYER.PLAYER1:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_1) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_SAKE_1))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.SAKE_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_1) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER2:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_2) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_SAKE_2))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.SAKE_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_2) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER3:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_3) < Save.getDataAsInt(SaveDataManager.SAVE_KEY.MAX_SAKE_3))
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.SAKE_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.SAKE_3) + 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_CAN_NOT_BUY_ANY_MORE);
                                }
                                break;
                        }
                    }
                    else
                    {
                        popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                    }
                    break;
                case 2:
                    // The magnet is a one-time purchase like a weapon: a HAVE_MAGNET value of 0
                    // means it can be bought, and any other value gives the already-have message.
                    cost = ShopItemMagnet.GetComponentInChildren<Item>().Cost;
                    if (playerCoin >= cost)
                    {
                        switch (SceneMgr.getPlayer())
                        {
                            case SceneManager.PLAYER.PLAYER1:
                                // HAVE_MAGNET_1 goes to 1 on purchase, which turns updateGUI's
                                // badge from Buy to Have.
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_1) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_MAGNET_1, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_1, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_1) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER2:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_2) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_MAGNET_2, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_2, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_2) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                                break;
                            case SceneManager.PLAYER.PLAYER3:
                                if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_MAGNET_3) == 0)
                                {
                                    Save.setData(SaveDataManager.SAVE_KEY.HAVE_MAGNET_3, 1);
                                    Save.setData(SaveDataManager.SAVE_KEY.COIN_3, Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_3) - cost);
                                    playSoundTransactionSuccess();
                                }
                                else
                                {
                                    popUp(SHOP_MESSAGE.MESSAGE_ALREADY_HAVE);
                                }
                                break;
                        }
                    }
                    else
                    {
                        popUp(SHOP_MESSAGE.MESSAGE_LACK_OF_MONEY);
                    }
                    break;
            }
        }

        // Runs after every buy attempt, successful or not, and only while the Play Games
        // connection state is connected. Nothing is reported otherwise.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            // Checks COIN_AMOUNT, a separate key from the per-player COIN values that purchases
            // deduct from, against 10000 here and 50000 below.
            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT) >= 10000)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_Coin01");
            }
            if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.COIN_AMOUNT) >= 50000)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_Coin02");
            }
            // Adds the total grade of players 1, 2 and 3 and reports when the sum reaches 300.
            if (Save.getTotalGrade(1) + Save.getTotalGrade(2) + Save.getTotalGrade(3) >= 300f)
            {
                Singletone<GooglePlayManager>.instance.reportAchievement("achievement_CompleteAll");
            }
        }

        // Writing comes before the redraw, so the counters and badges updateGUI reads reflect this
        // purchase.
        Save.Save();
        updateGUI();
    }
    /// <summary>
    /// Equips the browsed weapon for the current player if its HAVE key is 1, storing its 1-based
    /// number under USE_WEAPON_PLAYER_p. An unowned weapon or an unhandled index changes nothing
    /// and shows no message. It always saves and redraws.
    /// </summary>
    public void equipWeapon()
    {
        // Reloads first so the ownership check uses stored values.
        Save.LoadForce();
        switch (SceneMgr.getPlayer())
        {
            case SceneManager.PLAYER.PLAYER1:
                switch (ItemIndex)
                {
                    case 0:
                        // The weapon's own ownership flag is the only condition: owning a weapon
                        // is enough to equip it, and equipping the one already equipped writes the
                        // same number again.
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_01) == 1)
                        {
                            // Stored 1-based: ItemIndex 0 writes 1, and Start and updateGUI
                            // subtract one again to get the prefab index.
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1, 1);
                        }
                        break;
                    case 1:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_02) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1, 2);
                        }
                        break;
                    case 2:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_03) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1, 3);
                        }
                        break;
                    case 3:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_04) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1, 4);
                        }
                        break;
                    case 4:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_1_05) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_1, 5);
                        }
                        break;
                }
                break;
            case SceneManager.PLAYER.PLAYER2:
                switch (ItemIndex)
                {
                    case 0:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_01) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2, 1);
                        }
                        break;
                    case 1:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_02) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2, 2);
                        }
                        break;
                    case 2:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_03) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2, 3);
                        }
                        break;
                    case 3:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_04) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2, 4);
                        }
                        break;
                    case 4:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_2_05) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_2, 5);
                        }
                        break;
                }
                break;
            case SceneManager.PLAYER.PLAYER3:
                switch (ItemIndex)
                {
                    case 0:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_01) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3, 1);
                        }
                        break;
                    case 1:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_02) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3, 2);
                        }
                        break;
                    case 2:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_03) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3, 3);
                        }
                        break;
                    case 3:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_04) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3, 4);
                        }
                        break;
                    case 4:
                        if (Save.getDataAsInt(SaveDataManager.SAVE_KEY.HAVE_WEAPON_3_05) == 1)
                        {
                            Save.setData(SaveDataManager.SAVE_KEY.USE_WEAPON_PLAYER_3, 5);
                        }
                        break;
                }
                break;

        }
        // After saving, updateGUI rereads USE_WEAPON_PLAYER_p, so the "Prev" stats switch to the
        // new weapon and its badge becomes Equiped with the cost hidden.
        Save.Save();
        updateGUI();
    }
    /// <summary>
    /// Shows a message from ShopMessage by enum value. It activates the panel, plays every
    /// UITweener under it forward and clears IsPopUpTurnOff.
    /// </summary>
    public void popUp(SHOP_MESSAGE messageType)
    {
        // The enum's integer value is the index: MESSAGE_CAN_NOT_BUY_ANY_MORE (2) reads
        // ShopMessage.Data[2].
        LabelPopUpMessage.text = ShopMessage.Data[(int)messageType].Message;
        GUIPopUp.gameObject.SetActive(true);
        // GetComponentsInChildren runs after SetActive(true), so the tweeners are found on an
        // active hierarchy and each plays its forward animation.
        foreach (UITweener uiTweener in GUIPopUp.GetComponentsInChildren<UITweener>())
        {
            uiTweener.Play();
        }
        // Cleared so a turnOffPopUpDone still pending from an earlier close does not hide this new
        // message.
        IsPopUpTurnOff = false;
    }
    /// <summary>
    /// Same as the enum overload, but shows the given text directly instead of reading it from
    /// ShopMessage.
    /// </summary>
    public void popUp(string message)
    {
        LabelPopUpMessage.text = message;
        GUIPopUp.gameObject.SetActive(true);
        foreach (UITweener uiTweener in GUIPopUp.GetComponentsInChildren<UITweener>())
        {
            uiTweener.Play();
        }
        IsPopUpTurnOff = false;
    }
    /// <summary>
    /// Starts closing the popup by playing each tweener backward. The panel stays active until
    /// turnOffPopUpDone runs.
    /// </summary>
    public void turnOffPopUp()
    {
        foreach (UITweener uiTweener in GUIPopUp.GetComponentsInChildren<UITweener>())
        {
            uiTweener.PlayReverse();
        }
        // Marks the close as requested, so turnOffPopUpDone hides the panel unless a popUp call
        // clears the flag first.
        IsPopUpTurnOff = true;
    }
    /// <summary>
    /// Completes a close: the panel is deactivated only if turnOffPopUp was the last call. If popUp
    /// reopened it since then, the flag is false and the panel stays visible.
    /// </summary>
    public void turnOffPopUpDone()
    {
        if (IsPopUpTurnOff)
        {
            GUIPopUp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Plays BoughtSound once on this object's AudioSource, so overlapping purchases layer their
    /// sounds rather than cutting each other off.
    /// </summary>
    private void playSoundTransactionSuccess()
    {
        gameObject.audio.PlayOneShot(BoughtSound);
    }
}

/*
 * Builds a stage map when this object wakes: it reads the stage's compressed CSV map and creates a
 * scaled map parent under this object. It then writes the level size into the game manager's stage
 * info and passes the loaded prefabs to initializeMapArray. MapParent, g_MapArray and EventMgr are
 * not declared here, so they are inherited fields that Awake fills.
 */
using UnityEngine;

public class BaseMapManager : MapManagerBase
{
    public int LevelSizeX;
    public int LevelSizeZ;
    private int BlockLevel;
    public Vector3 BlockSize;
    private GameManager GameMgr;

    private readonly string CSV_MAP_DATA_FILE_NAME = "map_compress_";
    private readonly string PLAYER_PREFAB_FILE_NAME = "Prefab/Mob/Mob";
    private readonly string ENEMY_PREFAB_FILE_NAME = "Prefab/Mob/Enemy";
    private readonly string STATIC_OBJ_PREFAB_FILE_NAME = "Prefab/BreakBlock";
    private readonly string MAP_PARENT_PREFAB_FILE_NAME = "Prefab/MapParent";
    private readonly string ITEM_PREFAB_FILE_NAME = "Prefab/Item";
    private readonly string GAME_CAMERA_PREFAB_FILE_NAME = "Prefab/GameCamera";

    void Awake()
    {
        GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();

        // The stage number is padded to three digits, so stage 7 reads "map_compress_007"; the
        // same name serves both the size lookup and the map data.
        string filename = CSV_MAP_DATA_FILE_NAME + GameMgr.GameStageInfo.StageNo.ToString("000");
        BlockLevel = CSVReader.getCSVFileSize(filename);

        MapParent = Instantiate(Resources.Load(MAP_PARENT_PREFAB_FILE_NAME), transform.position, transform.rotation) as GameObject;
        MapParent.transform.parent = transform;
        // Each axis scales by one over block count times block size, e.g. LevelSizeX 10 with
        // BlockSize.x 2 gives 0.05; every count and size must be nonzero for a finite scale.
        Vector3 mapParentScale = new Vector3((1.0f / LevelSizeX) / BlockSize.x, (1.0f / BlockLevel) / BlockSize.y, (1.0f / LevelSizeZ) / BlockSize.z);
        // Moves the parent back by half the level footprint so the map is centred horizontally on
        // this object; the same example shifts it 10 units on x, with no vertical shift.
        MapParent.transform.position -= new Vector3(BlockSize.x * LevelSizeX / 2.0f, 0.0f, BlockSize.z * LevelSizeZ / 2.0f);
        MapParent.transform.localScale = mapParentScale;

        GameMgr = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManager>();
        GameMgr.GameStageInfo.LevelSizeX = LevelSizeX;
        GameMgr.GameStageInfo.LevelSizeZ = LevelSizeZ;

        g_MapArray = getCompressedMapArray(filename);

        GameObject playerPrefab = Resources.Load(PLAYER_PREFAB_FILE_NAME) as GameObject;
        GameObject enemyPrefab = Resources.Load(ENEMY_PREFAB_FILE_NAME) as GameObject;
        GameObject staticObjPrefab = Resources.Load(STATIC_OBJ_PREFAB_FILE_NAME) as GameObject;
        GameObject itemPrefab = Resources.Load(ITEM_PREFAB_FILE_NAME) as GameObject;
        GameObject cameraPrefab = Resources.Load(GAME_CAMERA_PREFAB_FILE_NAME) as GameObject;
        initializeMapArray(playerPrefab, enemyPrefab, staticObjPrefab, itemPrefab, cameraPrefab);

        EventMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<EventManager>();
    }
}

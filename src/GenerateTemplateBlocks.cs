using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps three spawn slots filled below the board, spawns a fresh batch once every slot is used or
/// empty, and ends the game when no remaining block fits.
/// </summary>
public class GenerateTemplateBlocks : MonoBehaviour
{

    //	Prefabs vị trí các block
    private GameObject blockPrefabs;

    private GameObject blockTemp;
    //	Biến tham chiếu tới block để kiểm tra
    public static BlockScript[] blocksInBottoms;

    //	Tổng số block cần tạo
    public static int countTempBlocks = 0;
    //	Biến chỉ số thay đổi theo số block vừa tạo ví dụ 3 khối tạo lần đầu thì giá trị là [0,1,2]	
    public static int indexHide = -1;
    //	Số vị trí có the đặt khối trên map
    public static int countAvailablePosi = 0;

    /// <summary>
    /// Set two seconds after a spawn or a placement, and consumed once in LateUpdate.
    /// </summary>
    public static bool isNeedCheck = false;

    #region Danh sách khối để tạo ngẫu nhiên
    private int[] _top20 = new int[] {0, 1, 2};
    private int[] _top25 = new int[] {3, 4, 5, 6, 7, 8};
    private int[] _top30 = new int[] {9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 26, 27, 28, 29};
    private int[] _top15 = new int[] {20, 21, 22, 23, 24, 25};
    private bool isCreateGuide = false;
    #endregion

    /// <summary>
    /// Static fields outlive a scene reload, so they are reset here for each new game.
    /// </summary>
    void Start()
    {
        countAvailablePosi = 0;
        isNeedCheck = false;
        blocksInBottoms = new BlockScript[3];
        countTempBlocks = 0;
        indexHide = -1;
    }

    void Update()
    {
        // A new batch starts when the count reaches zero, whether from placement or from empty
        // saved slots.
        if (!GameController.isEndGame && countTempBlocks == 0)
        {
            GenerateBlocks();
        }
    }

    void LateUpdate()
    {
        if (isNeedCheck)
        {
            isNeedCheck = false;
            countAvailablePosi = 0;
            // The count is reset first so only this round's checks can raise it. If it is still
            // zero afterwards, no block fits and the game ends.
            for (int i = 0; i < 3; i++)
            {
                if (blocksInBottoms[i] != null)
                {
                    blocksInBottoms[i].checkAvailabe();
                }
            }
            if (countAvailablePosi == 0)
            {
                GameController.isEndGame = true;
            }

        }
    }

    /// <summary>
    /// Xóa tất cả các block
    /// </summary>
    public void ClearBlocks()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        countTempBlocks = 0;
        indexHide = -1;
        blocksInBottoms[0] = null;
        blocksInBottoms[1] = null;
        blocksInBottoms[2] = null;
    }

    /// <summary>
    /// Tạo nhưng block mới
    /// </summary>
    private void GenerateBlocks()
    {
        //Xóa block cũ
        if (transform.childCount != 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays stable while this
            // loops.
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
        //Tạo 3 khối mới
        for (int i = 0; i < 3; i++)
        {
            GenerateOneBlock(i);
        }
        if (GuideController.isGuide != 0)
        {
            isCreateGuide = true;
        }
        StartCoroutine(CheckMe());
    }

    /// <summary>
    /// Hàm tạo 1 khối
    /// </summary>
    /// <param name="id"></param>
    private void GenerateOneBlock(int id)
    {
        //	Cap nhat ID
        if (SaveMap.isSaveData)
        {
            // A slot value of -1 marks an empty slot, which gets no block and is not counted.
            if (SaveMap.blockIngame[id] != -1)
            {
                //	Lay thong tin cac block dang nam tren ban co de tao
                blockPrefabs = (GameObject)Resources.Load("Prefabs/Blocks/Block" + SaveMap.blockIngame[id]);
            }
            else
            {
                blockPrefabs = null;
            }

            // This runs once per batch, after the last slot is read.
            if (id == 2)
            {
                Debug.Log("Đọc data đã lưu");
                //	Data da duoc doc - hoan thi; hanh cong viec save game last
                StartCoroutine(CompleteReadData());
                // Neu he thong đã load san data ra
                // Thi ko the tạo ra block duoc,
                // Nhưng nếu tạo ra Block 2. Svà block 2 null thì bug không thể chơi nữa do hàm checkme và isVisible ko thể dược gọi đc nữa.
            }
        }
        else
        {
            if (GuideController.isGuide == 0)
            {
                blockPrefabs = (GameObject)Resources.Load("Prefabs/Blocks/Block" + getIndexBlock());
            }
            else
            {
                // While the tutorial is active, the first batch is three Block0 shapes. Once
                // isCreateGuide is set, later batches are random.
                if (isCreateGuide)
                {
                    blockPrefabs = (GameObject)Resources.Load("Prefabs/Blocks/Block" + getIndexBlock());
                }
                else
                {
                    blockPrefabs = (GameObject)Resources.Load("Prefabs/Blocks/Block0");
                }
            }
            //Tạo mới từ đầu.
        }
        if (blockPrefabs != null)
        {
            blockTemp = Instantiate(blockPrefabs);
            blockTemp.transform.SetParent(transform);
            blockTemp.transform.localScale = Vector3.one;
            //Tham chieu toi CLAI OBJ
            blocksInBottoms[id] = blockTemp.GetComponent<BlockScript>();
            // Slots sit at x = -220, 0 and 220 for ids 0, 1 and 2.
            blocksInBottoms[id].CreateMoveForMe(new Vector3(-220 + 220 * id, BlockScript.startY), 21, id);
            countTempBlocks++;
        }
        else
        {
            blocksInBottoms[id] = null;
        }
    }


    public IEnumerator CompleteReadData()
    {
        // After one second the flag is cleared and both saved keys are emptied, so the next launch
        // starts fresh unless the game is saved again.
        yield return new WaitForSeconds(1f);
        SaveMap.isSaveData = false;
        SaveMap.SaveRegister();
    }

    private IEnumerator CheckMe()
    {
        yield return new WaitForSeconds(2.0f);
        isNeedCheck = true;
    }

    /// <summary>
    /// Lay ngau nhien chỉ số loại block
    /// </summary>
    /// <returns></returns>
    private int getIndexBlock()
    {
        // Values 0–19, 20–44, 45–74 and 75–89 pick a list, and 90–99 gives block 30. Example: ran
        // 23 picks _top25[23 % 6] = 8.
        int ran = UnityEngine.Random.Range(0, 1250)%100;
        if (ran < 20)
        {
            ran = _top20[ran % _top20.Length];
        }
        else if (ran < 45)
        {
            ran = _top25[ran % _top25.Length];
        }
        else if (ran < 75)
        {
            ran = _top30[ran % _top30.Length];
        }
        else if (ran < 90)
        {
            ran = _top15[ran % _top15.Length];
        }
        else
        {
            return 30; //Ô đá
        }
        return ran;
    }

    /// <summary>
    /// Hoan hanh cong viec tao block
    /// </summary>
    public void CompleteBlock(int index, bool check = true)
    {
        // Frees the slot. When the count reaches zero, Update spawns a new batch. Passing check
        // false skips the fit check.
        countTempBlocks--;
        indexHide = index;
        blocksInBottoms[index] = null;
        if(check)
            StartCoroutine(CheckMe());
    }
}

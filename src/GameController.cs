/*
 * Runs a 10x10 block-placement puzzle whose board is a flat array of 100 color indexes, with
 * CellsManager showing the cell visuals and kept in step on every write. A placement request tests
 * a piece shape against the array, fills its cells for one point each, and queues any row or
 * column it completes. Update then empties queued lines over ten frames, adds a bonus based on how
 * many lines went at once, refreshes the score texts, and on end of game runs a frame countdown
 * before showing the game-over panel. Start must load saved data before RESETGAME, because the
 * reset restores a saved board and score when one exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour
{
    #region InFor
    /// <summary>
    /// Set in Awake so other scripts, such as the game-over panel, reach the live controller.
    /// </summary>
    public static GameController instance;
    /// <summary>
    /// While true, Update skips clearing and score refresh and runs only the end-game countdown;
    /// RESETGAME sets it back to false.
    /// </summary>
    public static bool isEndGame;
    public static bool isHelpMe;

    /// <summary>
    /// Static so the game-over panel can read them; the best score follows the current score in
    /// Update but is written to PlayerPrefs only when the game-over panel opens.
    /// </summary>
    public static int _myScore, _bestScore;
    public GameObject panelOver;
    public GameObject panelGamePage;
    public GameObject panelSetting;
    public GameObject panelRanking;
    public GameObject panelSaveMe;
    public GameObject panelAsk;
    public GameObject _myShop;
    public GenerateTemplateBlocks _generates;
    #endregion

    #region Create Blocks
    /// <summary>
    /// Local position of the top-left cell and the spacing between cells; rows go downward, so row
    /// r sits at startY - 68*r. getIndexOfBlock and ShowMagicBlock both rely on these, so they must
    /// agree.
    /// </summary>
    int startX = -305, startY = 417;
    int indexX, indexY;
    int stepUp = 68;
    int tempIndex;
    public GameObject _cellPrefabs;
    GameObject _tempObject;
    GameObject _tempObject2;
    int ModeGame;

    #endregion
    #region Status Game
    public Text _txtBEST;
    public Text _txtYOUR;

    /// <summary>
    /// Starts at -1 so the first Update writes the score texts even when the score is 0.
    /// </summary>
    int _oldScore = -1;
    /// <summary>
    /// End-game frame countdown: at 30 every cell is hidden, and at 0 or below the game-over panel
    /// opens.
    /// </summary>
    int counterOver;

    #endregion
    #region Set Color Image
    /// <summary>
    /// Clearing animation counter: it drops by 2 each frame from 20, giving ten steps, one for each
    /// cell along a line. Because it stays even, the per-step branch in Update runs on every frame.
    /// </summary>
    int tempCount = 20;
    /// <summary>
    /// Bonus indexed by how many lines cleared together; for example, 2 lines add 50 and 3 add 80.
    /// Slot 0 is never read, because the lookup only happens when the queue is non-empty.
    /// </summary>
    int[] bonusComplete = new int[] { 0, 20, 50, 80, 110, 140, 170 };
    /// <summary>
    /// Cell index is row*10 + column, with row 0 at the top. A non-zero value v is drawn with
    /// _myColorBlocks[v - 1].
    /// </summary>
    int[] dataInBlocks = new int[100]; //0 is empty, others is colorIndex
    /// <summary>
    /// Queue of completed lines: values 0-9 are columns, and values 10-19 are rows stored as row +
    /// 10.
    /// </summary>
    List<int> countComPlete = new List<int>();
    public Sprite[] _myColorBlocks = new Sprite[10];

    #endregion
    #region MagicBlock

    /// <summary>
    /// Id of the piece currently built inside the preview; -1 forces a build on the first call.
    /// </summary>
    int oldIDBLOCK = -1;
    public GameObject MagicBlock;
    GameObject _myMagic;
    GameObject tempObjectMagic;
    #endregion

    public AudioSource _myAudio;

    /// <summary>
    /// Sets the shared instance before any Start runs, and listens for guide requests whose
    /// parameter is an int guide id.
    /// </summary>
    void Awake()
    {
        instance = this;
        this.RegisterListener(EventID.NeedGuide, (sender, param) => ShowGuide((int)param));
    }

    /// <summary>
    /// Prefills the board for a tutorial step. Guide 1 fills row 4 except cell 44, guide 2 fills
    /// column 4 except cell 44, and any other id fills both column 5 and row 5 except cell 55.
    /// isAvailablePickDown accepts only those holes during a guide.
    /// </summary>
    void ShowGuide(int idGuide)
    {
        if (idGuide == 1)
        {
            for (int a = 40; a < 50; a++)
            {
                if (a != 44)
                {
                    // Line checks are off so the prefill never queues a clear itself; each
                    // prefilled cell still adds one point through setCell.
                    setCell(a, 1, false, false);
                }
            }
        }
        else
        {
            if (idGuide == 2)
            {
                for (int a = 0; a < 10; a++)
                {
                    if (a != 4)
                    {
                        setCell(a * 10 + 4, 1, false, false);
                    }
                }
            }
            else
            {
                for (int a = 0; a < 10; a++)
                {
                    if (a != 5)
                    {
                        setCell(a * 10 + 5, 1, false, false);
                        // Column 5 and row 5 each get nine cells, so a single piece at 55
                        // completes both lines at once.
                        setCell(50 + a, 1, false, false);
                    }
                }
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        // Saved data must be read first, because ResetMatrix inside RESETGAME checks
        // SaveMap.isSaveData and copies SaveMap.mapInGame.
        SaveMap.ReadRegister();
        CreateMyMatrix();
        RESETGAME();
    }

    /// <summary>
    /// Stores the current width and height, switches the screen mode, waits two end-of-frame
    /// yields, then sets the stored size again.
    /// </summary>
    IEnumerator WaitForScreenChange(bool fullscreen)
    {
        int width = Screen.width;
        int height = Screen.height;

        // this will trigger the screen mode change
        Screen.fullScreen = fullscreen;

        // When running in the webplayer your window may not be Screen.currentResolution
        // directly after going fullscreen, so we need to wait until the window catches up
        // again before we set our own resolution. Otherwise we would get some odd resolution
        // changes.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Screen.SetResolution(width, height, Screen.fullScreen);
    }

    /// <summary>
    /// Starts a fresh round. The best score is reloaded from PlayerPrefs, so an in-memory best that
    /// was never written at game over is replaced.
    /// </summary>
    public void RESETGAME()
    {
        _bestScore = PlayerPrefs.GetInt("BEST_SCORE", 0);
        panelOver.SetActive(false);
        isEndGame = false;
        isHelpMe = false;
        // Re-arms the end-game countdown so the next game over hides all cells again on its first
        // frame.
        counterOver = 30;
        // Zeroed before ResetMatrix, so a saved game's curScore can overwrite it.
        _myScore = 0;
        ResetMatrix();
        _generates.ClearBlocks();

        FenvoRoManage.ShowAds(false, false, false);
        GoogleAnalytics.instance.LogScreen("Play game !");
    }
    /// <summary>
    /// Each frame handles debug and back keys, then either the end-game countdown or the
    /// line-clearing animation, and finally refreshes the score texts when the score has changed.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            GameController.isEndGame = true;
        }
        else if (Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log("Chụp ảnh");
            // File name gets a random number from 0 to 1249 inside the persistent data folder.
            Application.CaptureScreenshot(Application.persistentDataPath + "/Screenshot" + UnityEngine.Random.Range(0, 1250).ToString() + ".png");
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back closes one open panel in a fixed priority order: ranking, shop, save-me,
            // settings, ask. Closing save-me also restarts the game, back on the game-over panel
            // quits, and with nothing open it opens settings.
            SoundController.instance.PlayMusic(0);
            if (panelRanking.activeSelf)
                panelRanking.SetActive(false);
            else if (_myShop != null && _myShop.activeSelf)
                _myShop.SetActive(false);
            else if (panelSaveMe != null && panelSaveMe.activeSelf)
            {
                panelSaveMe.SetActive(false);
                RESETGAME();
            }
            else if (panelSetting.activeSelf)
                panelSetting.SetActive(false);
            else if (panelAsk.activeSelf)
                panelAsk.SetActive(false);
            else if (panelOver.activeSelf)
                Application.Quit();
            else BtnSetting();
        }

        if (isEndGame)
        {
            // Trace: the first end-game frame sees 30 and hides all cells. Frames at 29 through 1
            // do nothing, and the 31st frame sees 0 and opens the panel. The activeSelf test stops
            // the panel logic from repeating while the counter keeps going negative.
            if (counterOver == 30)
            {
                CellsManager._instance.DeActiveAll();
            }
            else if (counterOver <= 0 && !panelOver.activeSelf)
            {
                SoundController.instance.PlayMusic(2);
                // The best score is written and submitted only when it beats the stored value.
                if (_bestScore > PlayerPrefs.GetInt("BEST_SCORE", 0))
                {
                    StartCoroutine(HTTPControllerScript.SubmitScore(_bestScore));
                    PlayerPrefs.SetInt("BEST_SCORE", _bestScore);
                }
                panelOver.SetActive(true);
                FenvoRoManage.ShowAds(false, true, false);
            }
            counterOver--;
            // Return skips line clearing and the score refresh for as long as the game is over.
            return;
        }

        if (countComPlete.Count > 0)
        {
            tempCount -= 2;
            if (tempCount % 2 == 0)
            {
                // Runs one clearing step for every queued line at the same time.
                for (int a = 0; a < countComPlete.Count; a++)
                {
                    // A column entry walks downward, from row 0 at counter 18 to row 9 at counter
                    // 0. A row entry walks from column 0 to column 9. For example, at counter 18,
                    // column 3 clears cell 3 and row entry 12 clears cell 20.
                    if (countComPlete[a] < 10)
                        tempIndex = (9 - tempCount / 2) * 10 + countComPlete[a];
                    else
                        tempIndex = (countComPlete[a] - 10) * 10 + (9 - tempCount / 2);
                    dataInBlocks[tempIndex] = 0;
                    CellsManager._instance.DeActiveCell(tempIndex);
                }
            }
            if (tempCount == 0)
            {
                tempCount = 20;
                // After the tenth step the bonus is read from the queue size before the queue is
                // cleared; for example, one line gives 20.
                _myScore += bonusComplete[countComPlete.Count];
                SoundController.instance.PlayMusic(3);
                countComPlete.Clear();

                // During a tutorial, finishing the clear tells listeners the guide step is done.
                if (GuideController.isGuide != 0)
                    this.PostEvent(EventID.GuideDone);
            }
        }

        if (_oldScore != _myScore)
        {
            _oldScore = _myScore;
            _txtYOUR.text = _myScore.ToString();
            // The best score tracks the current score live, so the best text rises with play.
            _bestScore = _bestScore <= _myScore ? _myScore : _bestScore;
            _txtBEST.text = _bestScore.ToString();
        }
    }

    #region InGame

    /// <summary>
    /// Zeroes the board array only; cell visuals are left untouched.
    /// </summary>
    void CreateMyMatrix()
    {
        for (int a = 0; a < 100; a++)
        {
            dataInBlocks[a] = 0;

        }

    }

    /// <summary>
    /// With saved data, this copies each cell, shows the non-empty ones with sprite value-1, and
    /// restores the saved score. Without it, the array is zeroed and every cell visual is hidden.
    /// </summary>
    void ResetMatrix()
    {
        if (SaveMap.isSaveData)
        {
            for (int a = 0; a < 100; a++)
            {
                dataInBlocks[a] = SaveMap.mapInGame[a];
                if (SaveMap.mapInGame[a] != 0)
                {
                    CellsManager._instance.ActiveCell(_myColorBlocks[SaveMap.mapInGame[a] - 1], a);
                }
            }
            _myScore = SaveMap.curScore;
        }
        else
        {
            for (int a = 0; a < 100; a++)
            {
                dataInBlocks[a] = 0;
            }
            CellsManager._instance.DeActiveAll();
        }
    }

    /// <summary>
    /// index must be a column from 0 to 9. It checks that column's ten cells from top to bottom and
    /// returns false at the first empty one; for example, column 3 checks cells 3, 13, …, 93.
    /// </summary>
    public bool checkCompleteColum(int index)
    {
        if (dataInBlocks[index] == 0) return false;
        if (dataInBlocks[index + 10] == 0) return false;
        if (dataInBlocks[index + 20] == 0) return false;
        if (dataInBlocks[index + 30] == 0) return false;
        if (dataInBlocks[index + 40] == 0) return false;
        if (dataInBlocks[index + 50] == 0) return false;
        if (dataInBlocks[index + 60] == 0) return false;
        if (dataInBlocks[index + 70] == 0) return false;
        if (dataInBlocks[index + 80] == 0) return false;
        if (dataInBlocks[index + 90] == 0) return false;
        return true;
    }


    /// <summary>
    /// index must be a row from 0 to 9. It checks cells row*10 through row*10+9 and returns false
    /// at the first empty one.
    /// </summary>
    public bool checkCompleteRow(int index)
    {
        if (dataInBlocks[index * 10 + 0] == 0) return false;
        if (dataInBlocks[index * 10 + 1] == 0) return false;
        if (dataInBlocks[index * 10 + 2] == 0) return false;
        if (dataInBlocks[index * 10 + 3] == 0) return false;
        if (dataInBlocks[index * 10 + 4] == 0) return false;
        if (dataInBlocks[index * 10 + 5] == 0) return false;
        if (dataInBlocks[index * 10 + 6] == 0) return false;
        if (dataInBlocks[index * 10 + 7] == 0) return false;
        if (dataInBlocks[index * 10 + 8] == 0) return false;
        if (dataInBlocks[index * 10 + 9] == 0) return false;
        return true;
    }

    /// <summary>
    /// index is the anchor cell and typeBlock picks the shape. Each case first checks the anchor's
    /// row and column so every offset stays in 0..99 and on the intended row, then checks that all
    /// target cells are empty. With isAction false it only answers whether the piece fits. With
    /// isAction true, the setCell flags are set so each row and column the piece touches is checked
    /// exactly once, on the call that writes the piece's last cell in that line.
    /// </summary>
    public bool isAvailablePickDown(int typeBlock, int index, int indexColor, bool isAction = true)
    {
        if (index < 0 || index > 99) return false;
        // During a tutorial the shape is ignored: only cell 44, or 55 for guide 3, is accepted,
        // and just that one cell is written with full line checks.
        if (GuideController.isGuide != 0)
        {
            if (GuideController.isGuide != 3)
            {
                if (index == 44)
                {
                    if (isAction)
                        setCell(index, indexColor);
                    return true;
                }
            }
            else
            {
                if (index == 55)
                {
                    if (isAction)
                        setCell(index, indexColor);
                    return true;
                }
            }
            return false;
        }
        switch (typeBlock)
        {
            case 0:
                if (dataInBlocks[index] == 0)
                {
                    if (isAction)
                        setCell(index, indexColor);
                    return true;
                }
                break;
            case 1:
                // index < 90 keeps index+10 on the board. The first cell checks only its row, and
                // the second checks its row and the shared column.
                if (index < 90 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor);
                    }
                    return true;
                }
                break;
            case 2:
                // The last-column test prevents wrapping: anchor 19 would otherwise put its second
                // cell at 20 on the next row.
                if (index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor);
                    }
                    return true;
                }
                break;
            case 3:
                // Cells are index-1, index and index+9. The second write checks the top row and
                // the anchor's column, and the third checks column index-1 and the lower row.
                if (index % 10 != 0 && index / 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 9] == 0 && dataInBlocks[index - 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index - 1, indexColor, false, false);
                        setCell(index, indexColor);
                        setCell(index + 9, indexColor);
                    }
                    return true;
                }
                break;
            case 4:
                if (index % 10 != 0 && index / 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index - 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 1, indexColor);
                        setCell(index + 10, indexColor);
                    }
                    return true;
                }
                break;
            case 5:
                if (index % 10 != 0 && index / 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 9] == 0)
                {
                    if (isAction)
                    {
                        setCell(index + 10, indexColor, false, false);
                        setCell(index + 9, indexColor);
                        setCell(index, indexColor);
                    }
                    return true;
                }
                break;
            case 6:
                if (index % 10 != 9 && index / 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 11] == 0)
                {
                    if (isAction)
                    {
                        setCell(index + 10, indexColor, false, false);
                        setCell(index + 11, indexColor);
                        setCell(index, indexColor);
                    }
                    return true;
                }
                break;
            case 7:
                if (index % 10 > 1 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 2] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index - 2, indexColor);
                    }
                    return true;
                }
                break;
            case 8:
                if (index < 80 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 20] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor, false);
                        setCell(index + 20, indexColor);
                    }
                    return true;
                }
                break;
            case 9:
                // 2x2 square: the writes check the top row after index+1, the left column after
                // index+10, and the right column and bottom row after index+11.
                if (index / 10 != 9 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 11] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index + 1, indexColor, false);
                        setCell(index + 10, indexColor, true, false);
                        setCell(index + 11, indexColor);
                    }
                    return true;
                }
                break;
            case 10:
                // T shape with cells left, right and above the anchor. The anchor's row is checked
                // only on the index+1 write, once all three of its cells are set.
                if (index / 10 != 0 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 10] == 0 && dataInBlocks[index + 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index - 10, indexColor);
                        setCell(index + 1, indexColor);
                    }
                    return true;
                }
                break;
            case 11:
                if (index / 10 != 9 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index + 10, indexColor);
                        setCell(index + 1, indexColor);
                    }
                    return true;
                }
                break;
            case 12:
                if (index / 10 != 9 && index / 10 != 0 && index % 10 != 0 && dataInBlocks[index] == 0 && dataInBlocks[index - 10] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index - 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 10, indexColor, false);
                        setCell(index + 10, indexColor);
                        setCell(index - 1, indexColor);
                    }
                    return true;
                }
                break;
            case 13:
                if (index / 10 != 9 && index / 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index - 10] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 1] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 10, indexColor, false);
                        setCell(index + 10, indexColor);
                        setCell(index + 1, indexColor);
                    }
                    return true;
                }
                break;
            case 14:
                if (index / 10 < 7 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 20] == 0 && dataInBlocks[index + 30] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor, false);
                        setCell(index + 20, indexColor, false);
                        setCell(index + 30, indexColor);
                    }
                    return true;
                }
                break;
            case 15:
                // index % 10 < 7 keeps four cells in one row; for example, anchor 46 fills 46-49,
                // while anchor 47 is rejected.
                if (index % 10 < 7 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 2] == 0 && dataInBlocks[index + 3] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index + 2, indexColor, true, false);
                        setCell(index + 3, indexColor);
                    }
                    return true;
                }
                break;
            case 16:
                // Cells index-1, index, index+1 and index-11. The row is checked when index-1 is
                // written, with all three row cells set; column index-1 waits for the index-11
                // write.
                if (index / 10 != 0 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 11] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index - 1, indexColor, false);
                        setCell(index - 11, indexColor);
                    }
                    return true;
                }
                break;
            case 17:
                if (index / 10 != 0 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 9] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index + 1, indexColor, false);
                        setCell(index - 9, indexColor);
                    }
                    return true;
                }
                break;
            case 18:
                if (index / 10 != 9 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index + 11] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index + 1, indexColor, false);
                        setCell(index + 11, indexColor);
                    }
                    return true;
                }
                break;
            case 19:
                if (index / 10 != 9 && index % 10 != 0 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index + 9] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index - 1, indexColor, false);
                        setCell(index + 9, indexColor);
                    }
                    return true;
                }
                break;
            case 20:
                if (index % 10 < 6 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 2] == 0 && dataInBlocks[index + 3] == 0 && dataInBlocks[index + 4] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index + 2, indexColor, true, false);
                        setCell(index + 3, indexColor, true, false);
                        setCell(index + 4, indexColor);
                    }
                    return true;
                }
                break;
            case 21:
                if (index / 10 < 6 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 20] == 0 && dataInBlocks[index + 30] == 0 && dataInBlocks[index + 40] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor, false);
                        setCell(index + 20, indexColor, false);
                        setCell(index + 30, indexColor, false);
                        setCell(index + 40, indexColor);
                    }
                    return true;
                }
                break;
            case 22:
                // Corner shape of two cells leftward and two cells downward. The row is checked on
                // index-2, and the anchor's column on index+20.
                if (index / 10 < 8 && index % 10 > 1 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 2] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 20] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index - 2, indexColor);
                        setCell(index + 10, indexColor, false);
                        setCell(index + 20, indexColor);
                    }
                    return true;
                }
                break;
            case 23:
                if (index / 10 < 8 && index % 10 < 8 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 2] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 20] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index + 2, indexColor);
                        setCell(index + 10, indexColor, false);
                        setCell(index + 20, indexColor);
                    }
                    return true;
                }
                break;
            case 24:
                if (index / 10 > 1 && index % 10 > 1 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index - 2] == 0 && dataInBlocks[index - 10] == 0 && dataInBlocks[index - 20] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index - 1, indexColor, true, false);
                        setCell(index - 2, indexColor);
                        setCell(index - 10, indexColor, false);
                        setCell(index - 20, indexColor);
                    }
                    return true;
                }
                break;
            case 25:
                if (index / 10 > 1 && index % 10 < 8 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 2] == 0 && dataInBlocks[index - 10] == 0 && dataInBlocks[index - 20] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index + 1, indexColor, true, false);
                        setCell(index + 2, indexColor);
                        setCell(index - 10, indexColor, false);
                        setCell(index - 20, indexColor);
                    }
                    return true;
                }
                break;
            case 26:
                // Cells index, index+1, index+11 and index+12 over two rows. Column index+1 is
                // checked on index+11, once both of its cells exist.
                if (index / 10 != 9 && index % 10 < 8 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 11] == 0 && dataInBlocks[index + 12] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index + 1, indexColor, false);
                        setCell(index + 11, indexColor, true, false);
                        setCell(index + 12, indexColor);
                    }
                    return true;
                }
                break;
            case 27:
                if (index / 10 != 9 && index % 10 > 1 && dataInBlocks[index] == 0 && dataInBlocks[index - 1] == 0 && dataInBlocks[index + 9] == 0 && dataInBlocks[index + 8] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, true, false);
                        setCell(index - 1, indexColor, false);
                        setCell(index + 9, indexColor, true, false);
                        setCell(index + 8, indexColor);
                    }
                    return true;
                }
                break;
            case 28:
                if (index / 10 < 8 && index % 10 != 9 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 11] == 0 && dataInBlocks[index + 21] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor, true, false);
                        setCell(index + 11, indexColor, false);
                        setCell(index + 21, indexColor);
                    }
                    return true;
                }
                break;
            case 29:
                if (index / 10 < 8 && index % 10 != 0 && dataInBlocks[index] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 9] == 0 && dataInBlocks[index + 19] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false);
                        setCell(index + 10, indexColor, true, false);
                        setCell(index + 9, indexColor, false);
                        setCell(index + 19, indexColor);
                    }
                    return true;
                }
                break;
            case 30:
                // 3x3 square. Rows are checked on index+2, index+12 and index+22, and columns on
                // the bottom-row writes.
                if (index / 10 < 8 && index % 10 < 8 && dataInBlocks[index] == 0 && dataInBlocks[index + 1] == 0 && dataInBlocks[index + 2] == 0 && dataInBlocks[index + 10] == 0 && dataInBlocks[index + 11] == 0 && dataInBlocks[index + 12] == 0 && dataInBlocks[index + 20] == 0 && dataInBlocks[index + 21] == 0 && dataInBlocks[index + 22] == 0)
                {
                    if (isAction)
                    {
                        setCell(index, indexColor, false, false);
                        setCell(index + 1, indexColor, false, false);
                        setCell(index + 2, indexColor, false);
                        setCell(index + 10, indexColor, false, false);
                        setCell(index + 11, indexColor, false, false);
                        setCell(index + 12, indexColor, false);
                        setCell(index + 20, indexColor, true, false);
                        setCell(index + 21, indexColor, true, false);
                        setCell(index + 22, indexColor);
                    }
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Writes one cell and its visual and adds one point for the cell, including when indexColor is
    /// 0. Optional checks queue its column (index % 10) and its row (index / 10 + 10); for example,
    /// cell 47 can queue column 7 and row entry 14.
    /// </summary>
    void setCell(int index, int indexColor, bool checkC = true, bool checkR = true)
    {
        dataInBlocks[index] = indexColor;
        if (indexColor == 0)
        {
            CellsManager._instance.DeActiveCell(index);
        }
        else
        {
            CellsManager._instance.ActiveCell(_myColorBlocks[indexColor - 1], index);
        }
        _myScore++;
        if (checkC)
            if (checkCompleteColum(index % 10))
                countComPlete.Add(index % 10);
        if (checkR)
            if (checkCompleteRow(index / 10))
                countComPlete.Add(index / 10 + 10);
    }

    /// <summary>
    /// Maps a dragged position to a cell index. The piece's first-cell offset, scaled by
    /// ClickScale, is added, and the result is rounded to the nearest grid step, so a point within
    /// 34 units of a cell snaps to it. For example, (-101, 281) gives x (−101+305)/68 = 3 and y
    /// (281−417)/−68 = 2, which is cell 23. Off the board it returns -1, which isAvailablePickDown
    /// rejects.
    /// </summary>
    public int getIndexOfBlock(Vector3 curPosition, Vector3 firstCell)
    {
        curPosition += firstCell * BlockScript.ClickScale;

        indexX = (int)Math.Round((curPosition.x - startX) / stepUp);
        if (indexX < 0 || indexX > 9)
            return -1;

        indexY = (int)Math.Round((curPosition.y - startY) / -stepUp);
        if (indexY < 0 || indexY > 9)
            return -1;

        return indexY * 10 + indexX;
    }

    /// <summary>
    /// Shows a grey ghost of the dragged piece snapped to a cell. The ghost is rebuilt only when
    /// the piece id changes; otherwise it is just moved to the cell's local position.
    /// </summary>
    public void ShowMagicBlock(bool isEnable, int idBlock, int index, Vector3 _offest)
    {
        if (isEnable)
        {
            MagicBlock.SetActive(true);
            if (idBlock != oldIDBLOCK)
            {
                foreach (Transform child in MagicBlock.transform)
                {
                    // Clears the previous ghost; Unity destroys these objects at the end of the
                    // frame.
                    Destroy(child.gameObject);
                }
                // The prefab is loaded from Resources by the name Block plus the id, so each
                // idBlock needs a matching prefab.
                _myMagic = Instantiate((GameObject)Resources.Load("Prefabs/Blocks/Block" + idBlock.ToString()));
                _myMagic.GetComponent<BlockScript>().isMagicBlock = true;
                // The collider is disabled so the ghost cannot be hit by pointer input meant for
                // the real piece.
                _myMagic.GetComponent<BoxCollider2D>().enabled = false;

                _myMagic.transform.SetParent(MagicBlock.transform);
                _myMagic.transform.localScale = Vector3.one * BlockScript.ClickScale;
                // Shifted by the scaled first-cell offset so the ghost's first cell lines up with
                // the target cell.
                _myMagic.transform.localPosition = Vector3.zero - _offest * BlockScript.ClickScale;
                foreach (Transform child in _myMagic.transform)
                {
                    // Each child cell is tinted grey (150,150,150) so the ghost reads as a
                    // preview.
                    child.GetComponent<Image>().color = new Color32(150, 150, 150, 255);

                }
                oldIDBLOCK = idBlock;
            }
            MagicBlock.transform.localPosition = new Vector3(startX + stepUp * (index % 10), startY - stepUp * (index / 10));

        }
        else MagicBlock.SetActive(false);

    }


    #endregion

    public void BtnSetting()
    {
        SoundController.instance.PlayMusic(1);
        panelSetting.SetActive(true);
    }
    public void BtnReplay()
    {
        SoundController.instance.PlayMusic(1);
        panelAsk.SetActive(true);
    }

    /// <summary>
    /// Saves the board, score and the three tray pieces, storing -1 for any empty tray slot.
    /// </summary>
    public void SaveAndExit()
    {
        int[] _tempB = new int[3];
        if (GenerateTemplateBlocks.blocksInBottoms[0] == null) _tempB[0] = -1;
        else _tempB[0] = GenerateTemplateBlocks.blocksInBottoms[0].idBlock;

        if (GenerateTemplateBlocks.blocksInBottoms[1] == null) _tempB[1] = -1;
        else _tempB[1] = GenerateTemplateBlocks.blocksInBottoms[1].idBlock;

        if (GenerateTemplateBlocks.blocksInBottoms[2] == null) _tempB[2] = -1;
        else _tempB[2] = GenerateTemplateBlocks.blocksInBottoms[2].idBlock;
        SaveMap.SaveData(dataInBlocks, _myScore, _tempB);
    }
    /// <summary>
    /// Random.Range with ints excludes 1250, so the value is 0..1249, and taking it modulo 4 picks
    /// one of four board-clearing methods.
    /// </summary>
    public void SaveMeSuccessed()
    {
        int _tempIndex = UnityEngine.Random.Range(0, 1250) % 4;
        if (_tempIndex == 0)
        {
            SaveMeMethod0();
        }
        else if (_tempIndex == 1)
        {
            SaveMeMethod1();
        }
        else if (_tempIndex == 2)
        {
            SaveMeMethod2();
        }
        else if (_tempIndex == 3)
        {
            SaveMeMethod3();
        }
    }

    /// <summary>
    /// Empties rows 0-4, the top half; the score is unchanged.
    /// </summary>
    void SaveMeMethod0()
    {
        for (int a = 0; a < 50; a++)
        {
            if (dataInBlocks[a] != 0)
            {
                dataInBlocks[a] = 0;
                CellsManager._instance.DeActiveCell(a);
            }
        }
    }

    /// <summary>
    /// Empties rows 5-9, the bottom half.
    /// </summary>
    void SaveMeMethod1()
    {
        for (int a = 50; a < 100; a++)
        {
            if (dataInBlocks[a] != 0)
            {
                dataInBlocks[a] = 0;
                CellsManager._instance.DeActiveCell(a);
            }
        }
    }

    /// <summary>
    /// Empties columns 0-4, the left half, in every row.
    /// </summary>
    void SaveMeMethod2()
    {
        for (int a = 0; a < 100; a++)
        {
            if (a % 10 < 5)
                if (dataInBlocks[a] != 0)
                {
                    dataInBlocks[a] = 0;
                    CellsManager._instance.DeActiveCell(a);
                }
        }
    }

    /// <summary>
    /// Empties columns 5-9, the right half, in every row.
    /// </summary>
    void SaveMeMethod3()
    {
        for (int a = 0; a < 100; a++)
        {
            if (a % 10 > 4)
                if (dataInBlocks[a] != 0)
                {
                    dataInBlocks[a] = 0;
                    CellsManager._instance.DeActiveCell(a);
                }
        }
    }

    /// <summary>
    /// Sound 1 plays only for index 1; every other index plays sound 0.
    /// </summary>
    public void BlockSound(int index)
    {
        if (index == 0)
        {
            SoundController.instance.PlayMusic(0);
        }
        else
        {
            if (index == 1)
            {
                SoundController.instance.PlayMusic(1);
            }
            else
            {
                SoundController.instance.PlayMusic(0);
            }
        }
    }
}

/*
 * Runs the game-over panel: each time the panel is enabled it copies GameController's static
 * current and best scores into its two texts. Each button plays sound 1, then restarts the game,
 * opens sharing, opens rating, or shows the ranking panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverController : MonoBehaviour
{
    public Text _txtScore;
    public Text _txtBest;
    void OnEnable()
    {
        _txtScore.text = GameController._myScore.ToString();
        _txtBest.text = GameController._bestScore.ToString();
    }
    public void PlayAgain()
    {
        SoundController.instance.PlayMusic(1);
        GameController.instance.RESETGAME();
    }
    public void ShareMe()
    {
        SoundController.instance.PlayMusic(1);
        StartCoroutine(FenvoRoManage.SharePicture("Block Legend", "Puzzle ", "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
    }
    public void VoteMe()
    {
        SoundController.instance.PlayMusic(1);
        FenvoRoManage.VoteMe(Application.bundleIdentifier);
    }
    public void ViewLeaderBoard()
    {
        SoundController.instance.PlayMusic(1);
        GameController.instance.panelRanking.SetActive(true);
    }
}

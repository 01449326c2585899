/*
 * Confirmation popup: OK resets the game through GameController, Cancel only closes it; both play
 * sound 1 and hide the popup.
 */
using UnityEngine;

public class PopupAskScript : MonoBehaviour
{

    public void OKBtnClicked()
    {
        GameController.instance.RESETGAME();
        SoundController.instance.PlayMusic(1, false);
        gameObject.SetActive(false);
    }

    public void CancelBtnClicked()
    {
        gameObject.SetActive(false);
        SoundController.instance.PlayMusic(1, false);
    }

}

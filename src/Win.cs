using UnityEngine;

public class Win : MonoBehaviour
{
    private bool over = false;

    // PlayerCamera (the photo) and FoodManage (no food left) send the outcome here; the first one
    // stands, and stops the enemy hands, the player's hand and the frame.
    void SendWinMesg(bool win)
    {
        if (over)
        {
            return;
        }
        over = true;
        Debug.Log(win ? "You win!" : "You lose!");
        foreach (var item in GameObject.FindGameObjectsWithTag("PlayerHand"))
        {
            item.SendMessage("SetOver");
        }
        GameObject.FindObjectOfType<LeftHandCtrl>().gameObject.SendMessage("SetOver");
        GameObject.FindObjectOfType<PlayerCamera>().gameObject.SendMessage("SetOver");
    }
}

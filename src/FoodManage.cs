/*
 * Watches the Food-tagged objects: while none remain it sends SendWinMesg(false) to the "Win"
 * object every frame, and it hands out random food to hands.
 */
using System;
using UnityEngine;

public class FoodManage : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("Food");

        if (list.Length == 0)
        {
            GameObject.Find("Win").SendMessage("SendWinMesg", false);
        }
    }

    public GameObject getRandomFood()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("Food");

        if (list.Length == 0)
        {
            return null;
        }

        // Integer Range excludes its maximum, so every index drawn is valid.
        return list[UnityEngine.Random.Range(0, list.Length)];
    }
}

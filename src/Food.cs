using UnityEngine;

public class Food : MonoBehaviour
{
    public bool IsClamped;
    // Use this for initialization
    void Start()
    {
        IsClamped = false;
        // Tagging at start lets FoodManage find this item; HandAI retags it once clamped, removing
        // it from the pool.
        tag = "Food";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void setClamp(bool b)
    {
        IsClamped = b;
    }
}

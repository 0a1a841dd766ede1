using UnityEngine;


public class PlayerSkill : MonoBehaviour
{

    public KeyCode SkillKey;
    public GameObject[] HandInSceen;

	// Use this for initialization
	void Start ()
    {
        // Collected once at start; hands spawned later never get the freeze.
        HandInSceen = GameObject.FindGameObjectsWithTag("PlayerHand");
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (Input.GetKeyDown(SkillKey))
        {
            foreach (var item in HandInSceen)
            {
                // Each object tagged PlayerHand needs a StopSkill receiver, or SendMessage logs an
                // error.
                item.SendMessage("StopSkill");
            }
        }
	}
}

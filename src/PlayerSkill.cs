/*
 * Pressing SkillKey sends StopSkill to every object tagged PlayerHand.
 */
using UnityEngine;
using UnityEngine.Serialization;


public class PlayerSkill : MonoBehaviour
{

    public KeyCode SkillKey;
    [FormerlySerializedAs("HandInSceen")]
    public GameObject[] HandInScene;

	// Use this for initialization
	void Start ()
    {
        // The lookup runs once here, so objects tagged later are not included.
        HandInScene = GameObject.FindGameObjectsWithTag("PlayerHand");
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (Input.GetKeyDown(SkillKey))
        {
            foreach (var item in HandInScene)
            {
                item.SendMessage("StopSkill");
            }
        }
	}
}

using System;
using UnityEngine;

public class HandAI : MonoBehaviour
{

	
	public bool CanSkillEffect;
	public float StopSkillTime;
	private float StopSkillTimeCount;
	
    /// <summary>
    /// Hands start forward, switch to back on grabbing or being hit, and sit in Stop once frozen or
    /// when the game is over.
    /// </summary>
    public enum HandStage{forward,Stop,back};
    public HandStage stage;
    public GameObject TigerObject;

    private bool Clamped;
    private Vector3 PoisionOriginal;

    public float HandeSpeed;
    public float DisJudge;
    // Use this for initialization
    void Start()
    {
        stage = HandStage.forward;
        PoisionOriginal = transform.position;
        Clamped = false;
        // Each hand gets its own speed in [2,4], so hands arrive at different times.
        HandeSpeed = UnityEngine.Random.Range(2.0f, 4.0f);
    }

    // Update is called once per frame
    void Update()
    {
        switch (stage)
        {
            //手在运动状态
            case HandStage.forward:
                // Retarget if the target was destroyed or another hand already took it.
                if (TigerObject == null || TigerObject.GetComponent<Food>().IsClamped )
                {
                    Clamped = false;
                    // May return null; the next frame tries again.
                    TigerObject = GameObject.FindObjectOfType<FoodManage>().getRandromFood();


                }
                else
                {
            
                    // DisJudge is the grab radius; Lerp alone never quite reaches the target.
                    if (Vector3.Distance(transform.position, TigerObject.transform.position)< DisJudge)
                    {
                        Clamped = true;
                        stage = HandStage.back;
                        // Parenting makes the food ride back with the hand.
                        TigerObject.transform.parent = transform;
                        TigerObject.GetComponent<Food>().IsClamped = true;
                        // The new tag drops the item from getRandromFood and from the loss count.
                        TigerObject.tag = "Clemped";
                    }
                    else
                    {
                        // Lerp by speed*deltaTime closes a fraction of the gap each frame, e.g.
                        // 3*0.016 ≈ 5%, so the hand slows as it nears.
                        transform.position = Vector3.Lerp(transform.position, TigerObject.transform.position, HandeSpeed*Time.deltaTime);
                    }

                    }
                break;
            //手在停止状态
            case HandStage.Stop:
                // A frozen hand thaws once StopSkillTime has passed; SetOver turns the skill off for good.
                if (CanSkillEffect)
                {
                    StopSkillTimeCount -= Time.deltaTime;
                    if (StopSkillTimeCount <= 0)
                    {
                        stage = Clamped ? HandStage.back : HandStage.forward;
                    }
                }
                break;
            //手在运回状态
            case HandStage.back:
                if (Vector3.Distance(transform.position, PoisionOriginal) < DisJudge)
                {
                    // Home with food: destroy it; the hand stays in back and idles there.
                    if (Clamped)
                    {
                        Clamped = false;
                        Destroy(TigerObject);
                    }
                    else
                    {
                        // Home without food, after being knocked back: pick a new target and
                        // resume only if one exists.
                        TigerObject = GameObject.FindObjectOfType<FoodManage>().getRandromFood();
                        if (TigerObject != null)
                        {
                            stage = HandStage.forward;
                            Clamped = false;
                        }
                    }


                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, PoisionOriginal, HandeSpeed * Time.deltaTime);
                }
                break;
            default:
                break;
        }
    }
	
	void StopSkill()
	{
		if (CanSkillEffect)
		{
			// Update counts StopSkillTimeCount down in the Stop stage, then the hand goes on.
			stage = HandStage.Stop;
			StopSkillTimeCount = StopSkillTime;
		}
    }

    void BackSkill()
    {
        // A hand already carrying food ignores the knock-back.
        if (Clamped == false)
        {
            stage = HandStage.back;
        }
    }

    void SetOver()
    {
        stage = HandStage.Stop;
        CanSkillEffect = false;
    }
}

/*
 * Drives one enemy hand through a loop of stages: forward toward a random unclamped food from
 * FoodManage, then back to its start point, then forward again. Grabbing parents the food to the
 * hand and marks it clamped so other hands give it up, and reaching the start while holding it
 * destroys it. StopSkill pauses the hand for StopSkillTime, BackSkill recalls an empty hand, and
 * SetOver leaves it stopped for good.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class HandAI : MonoBehaviour
{

	
	public bool CanSkillEffect;
	public float StopSkillTime;
	/// <summary>
	/// Seconds left in the current pause; it only counts down while CanSkillEffect is true.
	/// </summary>
	private float StopSkillTimeCount;
	
    public enum HandStage{forward,Stop,back};
    public HandStage stage;
    [FormerlySerializedAs("TigerObject")]
    public GameObject TargetObject;

    private bool Clamped;
    private Vector3 PositionOriginal;

    [FormerlySerializedAs("HandeSpeed")]
    public float HandSpeed;
    /// <summary>
    /// Distance below which the hand counts as touching its food or its start point.
    /// </summary>
    public float DisJudge;
    // Use this for initialization
    void Start()
    {
        stage = HandStage.forward;
        PositionOriginal = transform.position;
        Clamped = false;
        // This overrides any inspector value, so each hand gets its own speed in [2, 4).
        HandSpeed = UnityEngine.Random.Range(2.0f, 4.0f);
    }

    // Update is called once per frame
    void Update()
    {
        switch (stage)
        {
            //手在运动状态
            case HandStage.forward:
                // Another hand may have grabbed this target first, so a new one is drawn; a null
                // result just retries next frame.
                if (TargetObject == null || TargetObject.GetComponent<Food>().IsClamped )
                {
                    Clamped = false;
                    TargetObject = GameObject.FindObjectOfType<FoodManage>().getRandomFood();


                }
                else
                {
            
                    if (Vector3.Distance(transform.position, TargetObject.transform.position)< DisJudge)
                    {
                        Clamped = true;
                        stage = HandStage.back;
                        TargetObject.transform.parent = transform;
                        TargetObject.GetComponent<Food>().IsClamped = true;
                        // The new tag drops the item from getRandomFood and from the loss count.
                        TargetObject.tag = "Clemped";
                    }
                    else
                    {
                        // Lerp moves a fixed fraction of the remaining gap, so the hand slows as
                        // it closes in: with HandSpeed 3 and a 0.02 s frame it covers 6% of the
                        // gap per frame.
                        transform.position = Vector3.Lerp(transform.position, TargetObject.transform.position, HandSpeed*Time.deltaTime);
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
                        // Clamped records whether the hand was carrying food when it was paused.
                        stage = Clamped ? HandStage.back : HandStage.forward;
                    }
                }
                break;
            //手在运回状态
            case HandStage.back:
                if (Vector3.Distance(transform.position, PositionOriginal) < DisJudge)
                {
                    if (Clamped)
                    {
                        Clamped = false;
                        // The stage stays back, so next frame the empty branch below fetches new
                        // food and turns the hand forward.
                        Destroy(TargetObject);
                    }
                    else
                    {
                        // With no food left the hand waits at its start and retries each frame.
                        TargetObject = GameObject.FindObjectOfType<FoodManage>().getRandomFood();
                        if (TargetObject != null)
                        {
                            stage = HandStage.forward;
                            Clamped = false;
                        }
                    }


                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, PositionOriginal, HandSpeed * Time.deltaTime);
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
        // A hand that is carrying food ignores the recall.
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

/*
 * A camera frame that follows the mouse cursor and tracks Food-layer and other colliders inside
 * its trigger. On a click outside cooldown it tells the "Win" object whether the shot counts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	public float CameraCD;
	/// <summary>
	/// Seconds until the next shot is allowed; a click resets it to CameraCD, so a value of 1.5
	/// blocks shots for 1.5 seconds.
	/// </summary>
	private float CameraCDCount;
    public int HandInCameraCount;
    public int FoodInCameraCount;
    public int WinNeedFood;
    public ArrayList HandInCamera = new ArrayList();
    public ArrayList FoodInCamera = new ArrayList();

    private bool canMove = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        HandInCameraCount = HandInCamera.Count;
        FoodInCameraCount = FoodInCamera.Count;
        if (canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (CameraCDCount > 0)
            {
                CameraCDCount -= Time.deltaTime;
            }
            if (Input.GetMouseButtonDown(0) && CameraCDCount <= 0)
            {
                CameraCDCount = CameraCD;
                GetComponent<AudioSource>().Play();

                // A shot succeeds only with no hand in frame and at least WinNeedFood food items;
                // otherwise false is sent.
                if (HandInCameraCount == 0 && FoodInCameraCount >= WinNeedFood)
                {
                    GameObject.Find("Win").SendMessage("SendWinMesg", true);
                }
                else
                {
                    GameObject.Find("Win").SendMessage("SendWinMesg", false);
                }
            }
        }
        


    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Food"))
        {
            FoodInCamera.Add(collider.gameObject);
        }
        else
        {
            // Any collider that is not on the Food layer is counted as a hand.
            HandInCamera.Add(collider.gameObject);
        }

    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Food"))
        {
            FoodInCamera.Remove(collider.gameObject);
        }
        else
        {
            HandInCamera.Remove(collider.gameObject);
        }
    }

    void SetOver()
    {
        // This stops cursor following and shooting, while the counts keep updating.
        canMove = false;
    }
}

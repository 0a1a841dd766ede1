/*
 * Moves the player hand with WASD inside the orthographic camera's view. It keeps a list of the
 * "Hand" layer objects that overlap its trigger, and pressing HitKey sends BackSkill up each of
 * their hierarchies so that empty enemy hands retreat. SetOver locks both movement and the hit
 * key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeftHandCtrl : MonoBehaviour
{
    public int HandIn;
    public ArrayList ObjectInLefthand = new ArrayList();
    public float Speed;
    public KeyCode HitKey;
    private bool canMove = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the list size into a public field each frame.
        HandIn = ObjectInLefthand.Count;

        if (canMove)
        {
            if (Input.GetKey(KeyCode.W))
            {
                // Each axis is bounded by the view's half extents, measured from world origin:
                // half-height is orthographicSize and half-width is that times aspect, so size 5
                // at 16:9 gives ±5 vertically and about ±8.89 horizontally. A step that would
                // overshoot is skipped whole.
                if (transform.position.y + Speed * Time.deltaTime <= Camera.main.orthographicSize)
                {
                    transform.position += new Vector3(0, Speed * Time.deltaTime, 0);
                }

            }

            if (Input.GetKey(KeyCode.S))
            {
                if (transform.position.y - Speed * Time.deltaTime >= -Camera.main.orthographicSize)
                {
                    transform.position += new Vector3(0, -Speed * Time.deltaTime, 0);
                }
            }

            if (Input.GetKey(KeyCode.A))
            {
                if (transform.position.x - Speed * Time.deltaTime >= -Camera.main.orthographicSize * Camera.main.aspect)
                {
                    transform.position += new Vector3(-Speed * Time.deltaTime, 0, 0);
                }
            }

            if (Input.GetKey(KeyCode.D))
            {
                if (transform.position.x + Speed * Time.deltaTime <= Camera.main.orthographicSize * Camera.main.aspect)
                {
                    transform.position += new Vector3(Speed * Time.deltaTime, 0, 0);
                }
            }

            if (Input.GetKeyDown(HitKey))
            {

                foreach (var item in ObjectInLefthand)
                {
                    (item as GameObject).SendMessageUpwards("BackSkill");
                }
                // The sound plays on every press, even with no hand in range.
                GetComponent<AudioSource>().Play();
            }
        }
        




    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Hand"))
        {
            ObjectInLefthand.Add(collider.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("Hand"))
        {
            ObjectInLefthand.Remove(collider.gameObject);
        }
    }

    void SetOver()
    {
        canMove = false;
    }
}

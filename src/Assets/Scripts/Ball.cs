/*
 * Each physics step, this tracks whether the ball is moving. Once it slows below a speed
 * threshold, it stops horizontal drift, locks rotation and applies any pending reposition that
 * other code stored in positionToMoveTo. Stroke totals are capped at two.
 */
using System;
using UnityEngine;

[Serializable]
public class Ball : MonoBehaviour
{
    public GameObject mallot;
    public GameObject currentMallot;
    public GameObject ball;
    public int colliderIndex;
    public int currentWicketIndex;
    public int numberOfHits;
    public int strokeCount;
    public bool isMoving;
    public bool isPoison;
    public int positionInArray;
    public string theColor;
    public Color poisonColor = new Color(0.2f, 0.3f, 0.4f, 0.5f);
    private GamePlay gamePlayScript;
    public GameObject overheadImage;
    public Vector3 positionToMoveTo;

    public virtual void Awake()
    {
        Debug.Log("BEGIN: Awake Ball");
        this.positionToMoveTo = Vector3.zero;
        this.gamePlayScript = GamePlay.gmPlayScript;
        this.isPoison = false;
        this.GetComponent<Rigidbody>().useConeFriction = false;
    }

    public virtual void FixedUpdate()
    {
        // Any speed above 0.3 counts as moving and lets the ball spin freely.
        if (this.GetComponent<Rigidbody>().velocity.magnitude > 0.3f)
        {
            this.isMoving = true;
            this.GetComponent<Rigidbody>().freezeRotation = false;
        }
        else
        {
            if (!this.GetComponent<Rigidbody>().isKinematic)
            {
                // Zeroes x and then z velocity while keeping y, so a slowed ball can still fall
                // under gravity.
                this.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.GetComponent<Rigidbody>().velocity.y, this.GetComponent<Rigidbody>().velocity.z);
                this.GetComponent<Rigidbody>().velocity = new Vector3(this.GetComponent<Rigidbody>().velocity.x, this.GetComponent<Rigidbody>().velocity.y, 0f);
                this.GetComponent<Rigidbody>().freezeRotation = true;

                // Rounds an odd index down to even, so 5 becomes 4.
                if (this.colliderIndex % 2 == 1)
                    this.colliderIndex--;

                // Vector3.zero means no pending move, so a target at the exact origin is never
                // applied.
                if (this.positionToMoveTo != Vector3.zero)
                {
                    this.gameObject.transform.position = this.positionToMoveTo;

                    // For wicket index 8, x is forced to -0.95 after the move.
                    if (this.currentWicketIndex == 8)
                    {
                        Vector3 pos = this.gameObject.transform.position;
                        pos.x = -0.95f;
                        this.gameObject.transform.position = pos;
                    }

                    // Cleared so the reposition happens only once.
                    this.positionToMoveTo = Vector3.zero;
                }
            }
            this.isMoving = false;
        }
    }

    public virtual void addStrokes(int strokesToAdd)
    {
        // Caps both the amount added and the total. For example, a count of 1 plus 3 adds only 2,
        // and the resulting 3 is clamped to 2.
        if (strokesToAdd > 2)
            strokesToAdd = 2;
        this.strokeCount += strokesToAdd;
        if (this.strokeCount > 2)
            this.strokeCount = 2;
    }

    public virtual void makePoison()
    {
        Debug.Log("Make Poison");
        this.GetComponent<Renderer>().material.color = this.poisonColor;
        this.isPoison = true;
    }
}

/*
 * Swings a barrel cap open and shut when a mob shape enters or stays in this trigger. A trigger
 * sets isAttacking and isOpening. Each frame, Update then turns the cap by rotationSpeed until
 * rotationCounter reaches maxRotation, and closes it at double speed back to zero. flipX mirrors
 * the turn direction for caps with negative x scale. Because OnTriggerStay2D re-arms the cycle
 * once it finishes, a mob that stays in the trigger keeps the cap opening and closing.
 */
using UnityEngine;

public class BarrelCapDetector : MonoBehaviour
{
    public Transform cap;
    public bool isAttacking;
    public bool isOpening;
    public bool isClosing;

    [Header("Cap Setting")]
    public float rotationSpeed;
    float newRotationSpeed;
    public float maxRotation;
    public float rotationCounter;
    public bool flipX;

    // Start is called before the first frame update
    void Start()
    {
        // The mirror state is read only once, so a later change to the cap's scale is not picked
        // up.
        if(cap.localScale.x < 0)
        {
            flipX = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isAttacking)
        {
            if (!flipX)
            {
                // Steps are per frame, not scaled by frame time, so the swing speed depends on
                // frame rate.
                if (rotationCounter < maxRotation && isOpening)
                {
                    cap.Rotate(0, 0, -rotationSpeed);
                    rotationCounter += rotationSpeed;

                    // The counter can overshoot maxRotation by up to one step. Closing undoes the
                    // full counter, so the cap still returns to its start angle.
                    if (rotationCounter >= maxRotation)
                    {
                        isOpening = false;
                        isClosing = true;
                    }
                }
                else if (isClosing)
                {
                    // The last closing step is clamped to the remaining angle. Example: speed 10
                    // and max 45 open through 10, 20, 30, 40, 50, then close 50 to 30, then 30 to
                    // 10. A step of 20 would now go below zero, so the last step is 10 and ends at
                    // 0.
                    if(rotationCounter - (rotationSpeed * 2) < 0)
                    {
                        newRotationSpeed = rotationCounter;
                    }
                    else
                    {
                        newRotationSpeed = rotationSpeed * 2;
                    }

                    cap.Rotate(0, 0, newRotationSpeed);
                    rotationCounter -= newRotationSpeed;

                    if (rotationCounter <= 0)
                    {
                        isClosing = false;
                        // Clearing isAttacking lets the next trigger event start a new cycle.
                        isAttacking = false;
                    }
                }
            }
            else
            {
                // This is the same cycle as above with rotation signs swapped for a mirrored cap.
                if (rotationCounter < maxRotation && isOpening)
                {
                    cap.Rotate(0, 0, rotationSpeed);
                    rotationCounter += rotationSpeed;

                    if (rotationCounter >= maxRotation)
                    {
                        isOpening = false;
                        isClosing = true;
                    }
                }
                else if (isClosing)
                {
                    if (rotationCounter - (rotationSpeed * 2) < 0)
                    {
                        newRotationSpeed = rotationCounter;
                    }
                    else
                    {
                        newRotationSpeed = rotationSpeed * 2;
                    }

                    cap.Rotate(0, 0, -newRotationSpeed);
                    rotationCounter -= newRotationSpeed;

                    if (rotationCounter <= 0)
                    {
                        isClosing = false;
                        isAttacking = false;
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The !isAttacking check stops a trigger in mid-swing from restarting the cycle.
        if (collision.transform.GetComponent<MobShape>() != null && !isAttacking)
        {
            isAttacking = true;

            isOpening = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.transform.GetComponent<MobShape>() != null && !isAttacking)
        {
            isAttacking = true;

            isOpening = true;
        }
    }
}

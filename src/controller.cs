/*
 * Drives a Rigidbody2D with forces from the horizontal and vertical axes, flipping the sprite to
 * face the input. It allows one jump impulse until the collider touches groundCollider again, and
 * Jump gives buttons the same impulse.
 */
using UnityEngine;

public class controller : MonoBehaviour
{
    private Rigidbody2D mRigid;
    public float speed = 1f;
    private Animator mAnimator;
    private SpriteRenderer mSpRendererer;
    private BoxCollider2D mCollider;
    public BoxCollider2D groundCollider;
    private bool flipX;
    private bool flipY;
    private bool isJumping;
    public float jumpForce;
    private Vector2 forceVector;
    private bool buttonJump = false;

    void Awake()
    {
        mRigid = GetComponent<Rigidbody2D>();
        mSpRendererer = GetComponent<SpriteRenderer>();
        mCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

        // HORIZONTAL MOVEMENT
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        bool jump = Input.GetButtonDown("Jump");

        // Only ground contact clears isJumping, so a second jump in mid-air is ignored.
        if (mCollider.IsTouching(groundCollider) && isJumping)
        {
            isJumping = false;
        }

        // MOVEMENT CHECK
        if (x != 0 || y != 0 || jump)
        {
            // A flag flips only when input points against it: with flipX false, x < 0 sets it
            // true, and x > 0 later sets it back.
            flipX = x > 0 && flipX || x < 0 && !flipX ? !flipX : flipX;
            flipY = y > 0 && flipY || y < 0 && !flipY ? !flipY : flipY;
            mSpRendererer.flipX = flipX;
            mSpRendererer.flipY = flipY;

            // Movement force is scaled by deltaTime, but jumpForce below is a one-off impulse and
            // is not scaled.
            forceVector = new Vector2(speed * x * Time.deltaTime, speed * y * Time.deltaTime);

            if (jump && !isJumping)
            {
                forceVector.y += jumpForce;
                isJumping = true;
            }

            mRigid.AddForce(forceVector);
        }
    }

    public void Jump()
    {
        if(!isJumping)
        {
            isJumping = true;
            mRigid.AddForce(new Vector2(0, jumpForce));
        }
    }
}

/*
 * Drives a character with physics: horizontal input pushes it while controls are unlocked and
 * dManager.hasTotem is false, and Jump gives an upward push that can't repeat until the character
 * touches groundCollider again. While walking it keeps the linked camera parented to this
 * character, with street background scrolling on, only inside an x range set by the camera's start
 * position. Database locks and unlocks the controls around dialogues. Clicking another character
 * while holding the active totem either opens a hint dialogue or greys out the totem in slot 0 and
 * possesses that character.
 */
using UnityEngine;
using UnityEngine.UI;

public class charactermove : MonoBehaviour
{
    public float speed = 1f;
    private Rigidbody2D mRigid;
    private Animator mAnimator;
    private SpriteRenderer mSpRendererer;
    private BoxCollider2D mCollider, mActivePlayerCollider;
    private CircleCollider2D mInteract;
    public BoxCollider2D groundCollider;
    private bool flipX;
    private bool isJumping; //è a true quando Ayin salta
    public float jumpForce;
    Vector2 forceVector;
    bool buttonJump;
    public Camera linkedCamera;
    Vector3 linkedCameraInitPosition;
    GameObject streetCar;
    GameObject lamp;
    public bool controlsEnabled = true;

    public Database manager;
    public string whoami;
    public drag dManager;
    public Button backToAyin;
    
    // Start is called before the first frame update
    void Start()
    {
        mRigid = GetComponent<Rigidbody2D>();
        mSpRendererer = GetComponent<SpriteRenderer>();
        mAnimator = GetComponent<Animator>();
        mCollider = GetComponent<BoxCollider2D>();

        linkedCameraInitPosition = linkedCamera.transform.position;

        streetCar = GameObject.Find("streetCar");
        lamp = GameObject.Find("streetLamp");

        
        mInteract = GetComponent<CircleCollider2D>();
        mActivePlayerCollider = GameObject.Find("detective").GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float move_x = Input.GetAxis("Horizontal");
        Debug.Log(controlsEnabled);
        Debug.Log(dManager.hasTotem);

        // Touching groundCollider ends a jump, so Jump pushes again once the character has landed.
        if (mCollider.IsTouching(groundCollider) && isJumping)
        {
            isJumping = false;
        }

        if ( move_x != 0 && controlsEnabled && !dManager.hasTotem )
        {
            mAnimator.SetBool("isWalking", true);

            // Flips only when input opposes the current facing: flipX false with move_x < 0
            // becomes true, and flipX true with move_x > 0 becomes false.
            flipX = (move_x > 0 && flipX) || (move_x < 0 && !flipX) ? !flipX : flipX;
            mSpRendererer.flipX = flipX;
            // Scaled by frame time, so with speed 1 and full input at 60 fps each frame adds about
            // 0.0167 of force.
            forceVector = new Vector2((speed * move_x) * Time.deltaTime, 0f);
            mRigid.AddForce(forceVector);

            // With a start x of -10, the camera follows and the street scrolls only while the
            // character's x is between -10 and 10; beyond either end the camera is detached and
            // scrolling stops.
            if ((this.transform.position.x < linkedCameraInitPosition.x || this.transform.position.x > -linkedCameraInitPosition.x))
            {
                linkedCamera.transform.SetParent(null);
                streetCar.GetComponent<bgscroll>().BlockScroll();
                lamp.GetComponent<bgscroll>().BlockScroll();
            }else
            {
                streetCar.GetComponent<bgscroll>().UnblockScroll();
                lamp.GetComponent<bgscroll>().UnblockScroll();

                linkedCamera.transform.SetParent(this.transform);
            }
        }else
        {
            mAnimator.SetBool("isWalking", false);
        }
    }

    public void Jump()
    {
        // isJumping is cleared only in Update on ground contact, so a second press in the air adds
        // no force.
        if (!isJumping)
        {
            isJumping = true;
            mRigid.AddForce(new Vector2(0f, jumpForce));
        }
    }
    
    public void FlipX() { mSpRendererer.flipX = !mSpRendererer.flipX; }

    public void LockControls() { controlsEnabled = false; }
    public void UnlockControls() { controlsEnabled = true; }

    public void MakeMeNPC()
    {
        // Without gravity and with a trigger box, the character hangs in place and no longer
        // blocks others; its interaction circle is turned on, and Possess is enabled only when
        // whoami is "ayin".
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<BoxCollider2D>().isTrigger = true;
        GetComponent<CircleCollider2D>().enabled = true;
        if (whoami.Equals("ayin")){
            GetComponent<Possess>().enabled = true;
        }
    }

    private void OnMouseDown()
    {
        Debug.Log(whoami);
        // Comparing box colliders leaves out the character currently named "detective", so the
        // player can't target itself.
        if (dManager.hasTotem && GetComponent<BoxCollider2D>() != GameObject.Find("detective").GetComponent<BoxCollider2D>())
        {
            if (this.whoami.Equals("jessica") && GetComponent<jessica>().conv1)
            {
                manager.TriggerText(6);
            }
            else
            {
                // The spent totem always goes into slot 0, with the grey sprite, before the totem
                // object is destroyed and this character is possessed.
                manager.inventory[0] = "voodoo_spento";
                manager.inv[0].sprite = Resources.Load<Sprite>("Sprites/garage-totem-grey");
                manager.inv[0].color = Color.white;

                Destroy(dManager.totem.gameObject);

                GetComponent<Possess>().enabled = true;
                GetComponent<Possess>().PossessMe();

                dManager.hasTotem = false;
            }

        }else if(dManager.hasTotemSpento && GetComponent<BoxCollider2D>() != GameObject.Find("detective").GetComponent<BoxCollider2D>())
        {
            // Once the totem is spent, clicking another character only opens dialogue 8.
            manager.TriggerText(8);
        }
    }
}

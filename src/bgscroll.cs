using UnityEngine;

public class bgscroll : MonoBehaviour
{

    private Rigidbody2D mRigid;
    public float speed = 1f;
    private Animator mAnimator;
    private SpriteRenderer mSpRendererer;
    private Vector2 forceVector;
    private CharacterController mCharacterController;
    public BoxCollider2D border1;
    public BoxCollider2D border2;
    private bool isLocked = false;

    public drag dManager;
    private Database db;

    // Start is called before the first frame update
    void Start()
    {
        mCharacterController = GetComponent<CharacterController>();
        mSpRendererer = GetComponent<SpriteRenderer>();
        db = GameObject.Find("GameManager").GetComponent<Database>();
    }

    // Update is called once per frame
    void Update()
    {

        // HORIZONTAL MOVEMENT
        float x = Input.GetAxis("Horizontal");
        // Possession keeps db.characterCollider on the controlled character, so the border check
        // follows it.
        if (x != 0 && !db.characterCollider.IsTouching(border1) && !isLocked && !dManager.hasTotem && !db.textIsShown)
        {
            // The negative sign moves the background against the input, so the scene scrolls
            // opposite to the walking direction.
            mCharacterController.Move(new Vector3(-speed * x * Time.deltaTime, 0, 0));

        }

    }

    public void BlockScroll()
    {
        isLocked = true;
    }

    public void UnblockScroll()
    {
        isLocked = false;
    }
}

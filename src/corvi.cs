using UnityEngine;

public class corvi : MonoBehaviour
{
    public AudioSource sound;
    public BoxCollider2D ayin;
    public BoxCollider2D jessica;
    public Animator corvibg;
    public Animator corvifg;

    private bool done;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame. Either character touching the circle fires it.
        if(GetComponent<CircleCollider2D>().IsTouching(this.ayin) || GetComponent<CircleCollider2D>().IsTouching(this.jessica))
        {
            // done makes the sound and both crow animations play only the first time.
            if (!done){
                done = true;
                sound.Play();
                corvibg.SetTrigger("corvi");
                corvifg.SetTrigger("corvi");
            }
        }
    }
}

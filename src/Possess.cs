/*
 * Hands player control to the object this component sits on. PossessMe demotes the object
 * currently named "detective" to an NPC, takes that name itself, reparents the street camera and
 * points the shared Database fields at its own components. Update then slides the camera into
 * place and watches database.lastTextCompleted to chain text 5 into a splash and text 7, and text
 * 7 into notebook entries. Start disables the component, so Update runs only once something
 * enables it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Possess : MonoBehaviour
{
    public Camera streetCamera;
    public Database database;
    private bool transition = false;
    private float lerpTime = 1;
    private float currentLerpTime;
    public charactermove controller;
    public Button backToAyin;
    public AudioClip possess;
    public Animator splashAnimator;
    public taccuino taccuino;
    public AudioSource splash;

    void Start()
    {
        GetComponent<Possess>().enabled = false;
    }

    void Update()
    {
        if (transition)
        {
            // perc climbs from 0 to 1 over lerpTime seconds. Because each Lerp starts from the
            // current position, the camera eases in and snaps onto the target once perc reaches 1.
            currentLerpTime += Time.deltaTime;
            if (currentLerpTime > lerpTime)
            {
                currentLerpTime = lerpTime;
            }

            float perc = currentLerpTime / lerpTime;
            streetCamera.transform.localPosition = Vector3.Lerp(streetCamera.transform.localPosition, new Vector3(0, streetCamera.transform.localPosition.y, -10), perc);

            // The 0.05 tolerance ends the transition before the camera lands exactly on the
            // target.
            if ((streetCamera.transform.localPosition - new Vector3(0, streetCamera.transform.localPosition.y, -10)).magnitude <= 0.05f) //offset
            {
                transition = false;
            }
        } 
         // Resetting lastTextCompleted to 0 makes each branch run once per completed text. Text 5
         // triggers text 7, whose completion then adds the notebook entries below.
         if (database.lastTextCompleted == 5)
        {
            database.lastTextCompleted = 0;
            splashAnimator.SetTrigger("splash");
            splash.Play();
            database.TriggerText(7);
        }
        if(database.lastTextCompleted == 7)
        {
            database.lastTextCompleted = 0;
            taccuino.AddToTaccuino("Il nome della vittima è Marlin");
            taccuino.UpdateTaccuino("Una donna sembra aver visto \n qualcosa ma...", "Una donna di nome Jessica \n lo conosceva");
            taccuino.AddToTaccuino("Il gestore della locanda \n c'entra qualcosa");
        }
    }

    public void PossessMe()
    {
        Debug.Log("PossessMe Called of "+ name);
        // The check reads whoami on the inspector-assigned controller, not on this object.
        if(controller.whoami.Equals("jessica")) {
            
            database.mDetective.GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().Play();
            if (GetComponent<jessica>().conv2)
            {
                database.TriggerText(5);
                GetComponent<jessica>().conv2 = false;
                controller.controlsEnabled = false;
            }
        } else {
            GetComponent<AudioSource>().Stop();
        }

        // The lookup must come before this object renames itself to "detective", or it would find
        // itself.
        GameObject g = GameObject.Find("detective");
        g.GetComponent<charactermove>().MakeMeNPC();
        g.GetComponent<charactermove>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;

        // The old detective gets back its whoami name, so only this object is left named
        // "detective".
        g.name = GameObject.Find("detective").GetComponent<charactermove>().whoami;
      
        name = "detective";
        // The camera is detached and then attached here, keeping its world position, so the lerp
        // in Update starts from where the camera was.
        streetCamera.transform.SetParent(null);
        streetCamera.transform.SetParent(GetComponent<Transform>());
        transition = true;
        currentLerpTime = 0;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<BoxCollider2D>().isTrigger = false;
        // Scripts that read these Database fields, such as the scroll border check, now follow
        // this object.
        database.mDetective = GetComponent<charactermove>();
        database.characterTransform = GetComponent<Transform>();
        database.characterCollider = GetComponent<BoxCollider2D>();
        GetComponent<charactermove>().enabled = true;

        if (controller.whoami.Equals("ayin")) {
            backToAyin.image.color = new Color (0f, 0f, 0f, 0f);
            backToAyin.interactable = false;
            GetComponent<Animator>().SetBool("gemmaOpen", false);
            GetComponent<charactermove>().controlsEnabled = true;
        } else {
            backToAyin.image.color = Color.white;
            backToAyin.interactable = true;
        }
    }
}

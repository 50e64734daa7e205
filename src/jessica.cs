/*
 * Drives one character's dialogue: the first contact with the detective plays text 4 once, the
 * completion of that text adds a clue to the notebook, and the first time the object named doctor
 * enters its trigger, text 11 plays once.
 */
using UnityEngine;

public class jessica : MonoBehaviour
{

    private Database database;
    public charactermove controller;
    public bool conv1 = true, conv2 = true;

    public taccuino taccuino;

    private bool doctor = true;
    
    private void Awake() {
        controller.whoami = "jessica";
    }

    private void Start() {
        database = GameObject.Find("GameManager").GetComponent<Database>();
    }

       // Update is called once per frame
    void Update()
    {
        if (GetComponent<CircleCollider2D>().IsTouching(GameObject.Find("detective").GetComponent<BoxCollider2D>()) 
            && conv1){
            conv1 = false;
            database.TriggerText(4);
        }

        if (database.lastTextCompleted == 4){
            // Reset so the clue is added only once per completion of text 4.
            database.lastTextCompleted = 0;
            taccuino.AddToTaccuino("Una donna sembra aver visto \n qualcosa ma...");
        }
    }

    void OnTriggerEnter2D( Collider2D collision ) {
        if (collision.gameObject.name.Equals("doctor") && doctor){
            database.TriggerText(11);
            doctor = false;
    } else if (collision.gameObject.name.Equals("barman")){
        
    }
    }
}

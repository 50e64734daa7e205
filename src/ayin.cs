/*
 * Makes its object the player detective and opens one-time dialogues when it first meets the
 * objects named "doctor" and "barman".
 */
using UnityEngine;
using UnityEngine.UI;

public class ayin : MonoBehaviour
{
    public charactermove controller;
    public Button backToAyin;

    public Database db;
    /// <summary>
    /// Each flag drops to false after its dialogue, so meeting that character again triggers
    /// nothing.
    /// </summary>
    private bool doctor = true;
    private bool barman = true;

    // Start is called before the first frame update
    void Awake()
    {
        this.gameObject.name = "detective";
        controller.whoami = "ayin";
        this.GetComponent<CircleCollider2D>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name.Equals("doctor") && doctor){
            db.TriggerText(9);
            doctor = false;
        }
        else if (collision.gameObject.name.Equals("barman") && barman){
            db.TriggerText(10);
            barman = false;
        }
        
    }
}

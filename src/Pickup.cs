using UnityEngine;

public class Pickup : MonoBehaviour
{
    private Database manager;
    public bool pickupEnabled;
    public taccuino taccuino;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged GameController that carries a Database.
        manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<Database>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnMouseDown()
    {
        // Database clears this while a conversation runs and sets it when one closes outside the
        // opening sequence.
        if (pickupEnabled)
        {
            manager.AddObjectToInventory("voodoo");
            manager.TriggerText(2);
            taccuino.AddToTaccuino("L'assassino ha perso un totem");
            // Destroyed after the first pickup, so the totem is added only once.
            Destroy(this.gameObject);
        }
    }

}

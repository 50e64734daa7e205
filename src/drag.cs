/*
 * Lets the player drag the voodoo totem out of inventory slot 0 and put it back. NotifyPickup
 * empties the slot, keeps the item name in temp and raises pickup; the next Update spawns the
 * matching prefab at the mouse and sets the held flags, and each later frame moves it with the
 * cursor. A second NotifyPickup while holding refills slot 0 and destroys the spawned totem.
 */
using UnityEngine;

public class drag : MonoBehaviour
{
    private bool pickup;
    public Transform dragImage;
    public Transform dragImageSpento;
    public Camera garageCamera;

    public Transform totem;
    private Database db;

    public Animator animator;

    public bool hasTotem, hasTotemSpento;
    
    private string temp;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object named GameManager that carries a Database component.
        db = GameObject.Find("GameManager").GetComponent<Database>();
    }

    // Update is called once per frame
    void Update()
    {
        if (pickup){

            if (temp.Equals("voodoo")){
                    totem = Instantiate(dragImage, db.activeCamera.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
                hasTotem = true;
            } else if (temp.Equals("voodoo_spento")){
                totem = Instantiate(dragImageSpento, db.activeCamera.ScreenToWorldPoint(Input.mousePosition), Quaternion.identity);
                hasTotem = false;
                hasTotemSpento = true;
            }

            // Cleared so only one totem is spawned per pickup.
            pickup = false;
        }

        
        if (totem != null){
            if (hasTotem || hasTotemSpento){
                totem.position = db.activeCamera.ScreenToWorldPoint(Input.mousePosition);
                // The mouse position has z 0, so ScreenToWorldPoint returns a point at the
                // camera's depth; z is reset to 0 to keep the totem on the scene plane.
                totem.position = new Vector3(totem.transform.position.x, totem.transform.position.y, 0);
            }
        }

    }

    public void NotifyPickup(int inv){

        if (db.inventory[0].Equals("voodoo") && !hasTotem){
            pickup = true;

            animator.SetBool("gemmaOpen", true);
            temp = db.inventory[0];
            // An empty name marks the slot free, and alpha 0 hides its image.
            db.inventory[0] = string.Empty;
            db.inv[0].sprite = null;
            db.inv[0].color = new Color(1, 1, 1, 0);
            
        } else if (db.inventory[0].Equals("voodoo_spento") && !hasTotem){
            pickup = true;
            temp = db.inventory[0];
            db.inventory[0] = string.Empty;
            db.inv[0].sprite = null;
            db.inv[0].color = new Color(1, 1, 1, 0);            

        } else if (hasTotem){
            animator.SetBool("gemmaOpen", false);

            db.inventory[0] = "voodoo";
            db.inv[0].color = Color.white;
            // The sprite is reloaded from Resources because it was set to null when the totem left
            // the slot.
            db.inv[0].sprite = Resources.Load<Sprite>("Sprites/garage-totem");
            Destroy(totem.gameObject);
            hasTotem = false;

        } else if (hasTotemSpento){
            db.inventory[0] = "voodoo_spento";
            db.inv[0].color = Color.white;
            db.inv[0].sprite = Resources.Load<Sprite>("Sprites/garage-totem-grey");
            Destroy(totem.gameObject);
            hasTotemSpento = false;
            
        }

    }
}

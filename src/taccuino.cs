/*
 * A notebook with five entry slots, copied into the Text array every frame, so taccuinoUI needs at
 * least five elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class taccuino : MonoBehaviour
{
    public Animator taccuinoAnimator;
    private bool taccuinoState = false;

    public Text[] taccuinoUI;
    public Image[] strokes;

    private string[] taccuinoData = {string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

    public AudioSource paperFlip;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int x = 0; x < taccuinoData.Length; x++){
            taccuinoUI[x].text = taccuinoData[x];
        }
    }

    public void switchTaccuino(){
        paperFlip.Play();
        taccuinoAnimator.SetBool("taccuino", !taccuinoState);
        taccuinoState = !taccuinoState;
    }

    public void AddToTaccuino(string str){
        for (int x = 0; x < taccuinoData.Length; x++){
            // Fills the first empty slot; with all five full, the entry is dropped and no sound
            // plays.
            if (taccuinoData[x].Equals(string.Empty)){
                taccuinoData[x] = str;
                GetComponent<AudioSource>().Play();
                break;
            }
        }
    }

    public void UpdateTaccuino(string str, string newstr){
        // Only the first matching entry is struck. Example: with entries a and b,
        // UpdateTaccuino(a, c) whitens strokes[0] and writes c into slot 2; if no entry matches, c
        // is still added.
        for (int x = 0; x < taccuinoData.Length; x++){
            if (str.Equals(taccuinoData[x])){
                strokes[x].color = Color.white;
                break;
            }
        }

        AddToTaccuino(newstr);
    }
}

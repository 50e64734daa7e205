/*
 * Runs the game's dialogue, area switching and inventory. Start fills paired tables of lines and
 * speaker names, then opens dialogue 0. TriggerText starts a dialogue block, AnimateText types its
 * current line, and each NextText click either completes the line, types the next one or closes
 * the block. Update shows the continue arrow once the full line is on screen. It also moves the
 * character and changes cameras and background scrolling when the character touches one of two
 * switch colliders. A five-slot string inventory is drawn through the inv images.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Database : MonoBehaviour
{
    public Text test;
    public float textSpeed = 0.1f;
    private string str;
    /// <summary>
    /// Indexed as texts[textNumber][textBlock]; only slots 0–11 are filled in Start, so passing any
    /// other number to TriggerText reaches a null row. Each row must be as long as the matching row
    /// of names, because every typed line also reads its speaker from names.
    /// </summary>
    string[][] texts = new string[1000][];
    string[][] names = new string[1000][];
    /// <summary>
    /// textNumber picks the dialogue block and textBlock the line inside it; Update compares
    /// against texts[textNumber][textBlock] every frame, which works from the first frame because
    /// Start fills block 0.
    /// </summary>
    int textNumber;
    int textBlock;
    /// <summary>
    /// Handle of the typing coroutine, so IENextText can stop it before showing a whole line or
    /// starting another.
    /// </summary>
    Coroutine mCoroutine;
    /// <summary>
    /// Reset to false whenever a new line or block starts, so the first click on a half-typed line
    /// completes it instead of advancing.
    /// </summary>
    private bool textWall;
    /// <summary>
    /// Stays true until the first dialogue block closes, which then runs the intro sequence instead
    /// of giving control back.
    /// </summary>
    private bool firstRun = true;
    public Animator mTextBoxAnimator;
    public Animator mBlackAnimator;

    public Camera garageCamera;
    public Camera linkedCamera;
    public Camera dinerCamera;
    public BoxCollider2D garageStreetSwitch;
    public BoxCollider2D streetDinerSwitch;
    public BoxCollider2D characterCollider;
    public Transform characterTransform;

    //SWITCH VAR
    //GARAGE
    Vector3 initPosition;

    //DINER
    Vector3 dinerPosition;

    //LINKED CAMERA POSITIONS
    public Vector3 linkedCameraInitPosition;
    Vector3 linkedCameraFinalPosition;

    public charactermove mDetective;
    public Image[] inv;
    public Transform streetSpawnPosition;
    /// <summary>
    /// One 0/1 flag shared by both switch colliders, so the branch each switch takes depends on
    /// whichever switch last changed it.
    /// </summary>
    int place;

    //fine switch

    public Animator arrowAnimator;
    /// <summary>
    /// True from TriggerText until the last line of the block is dismissed.
    /// </summary>
    public bool textIsShown;

    //BG
    GameObject garageColumns;
    GameObject garageHand;
    GameObject streetCar;
    GameObject lamp;

    //COMMON
    public string[] inventory = {"", "", "", "", ""};
    public Animator cameraAnimator;
    public Text textName;
    public Camera activeCamera;

    //BG END
    public Pickup totem;
    /// <summary>
    /// Set to the number of the block that just closed.
    /// </summary>
    public int lastTextCompleted;

    void Start()
    {
        // The garage camera is the starting view; each switch branch reassigns activeCamera to the
        // camera it leaves in use.
        activeCamera = garageCamera;

        texts[0] = new string[] {
            "Era da molto tempo che non vedevo qualcosa del genere...",
            "Un serial killer, a quanto pare, che compie dei rituali macabri con le sue vittime..."
        };
        names[0] = new string[] {
            "AYIN", "AYIN"
        };

        texts[1] = new string[] {
            "Devo vedere se l'assassino ha lasciato qualcosa nei paraggi, stavolta.",
            "Poi dovrò dedicarmi ai testimoni..."
        };

        names[1] = new string[] {
            "AYIN", "AYIN"
        };

        texts[2] = new string[] {
            "E' uno strano oggetto, forse un totem per qualche evocazione...",
            "Lo porterò con me per analizzarlo meglio. Comunque...",
            "...non penso ci sia molto altro di utile qui. Forse dovrei dare un'occhiata fuori."
        };

        names[2] = new string[] {
            "AYIN", "AYIN", "AYIN"
        };

        texts[3] = new string[] {
            "Non penso che potrò farci qualcosa, almeno per ora."
        };

        names[3] = new string[] {
            "AYIN"
        };

        texts[4] = new string[] {
            "Sigh...sigh...", "C'è qualcosa che non va?", "Sigh...il mio uomo è stato...è stato...", "Conosceva la vittima?", "So cosa sta tentando di insinuare...sigh! Se ne vada!", "Non le dirò niente!", "Hmm...mi chiedo se..."
        };
        names[4] = new string[] {
            "JESSICA", "AYIN", "JESSICA", "AYIN", "JESSICA", "JESSICA", "AYIN"
        };

        texts[5] = new string[] {
            "Un attimo...questo totem si sta attivando...",
            "Sembra che stia iniziando un qualche tipo di rituale..."
        };

        names[5] = new string[] {
            "AYIN", "AYIN"
        };

        texts[6] = new string[] {
            "Non saprei cosa farci... magari dovrei provare a parlarci, con quella donna."
        };

        names[6] = new string[] {
            "AYIN"
        };

        texts[7] = new string[] {
            "Mi è venuto istintivo di puntare la pietra verso quella donna. E ora...",
            "Ora sembra che risponda ai miei comandi. Posso controllarla...tutto questo è inquietante!",
            "Posso anche sapere cosa pensa! E se riuscissi finalmente ad ottenere gli indizi che mi mancano?",
            "Mmmh...questa donna, Jessica, a quanto pare è turbata...",
            "*Lo sapeva che non doveva frequentare quel posto...*",
            "*Il gestore di quel bar mi è sempre sembrato un tipo losco! Povero Marlin...*",
            "Dunque la vittima si chiamava Marlin e... ",
            "...penso che dovrei far visita alla locanda in fondo alla strada."
        };

        names[7] = new string[] {
            "AYIN", "AYIN", "AYIN", "AYIN", "JESSICA", "JESSICA", "AYIN", "AYIN"
        };

        texts[8] = new string[] {
            "Sembra che il totem si sia spento...forse riuscirò a riattivarlo in qualche modo.",
            "Per ora non posso riprendere il controllo di nessuno"
        };

        names[8] = new string[] {
            "AYIN", "AYIN"
        };

        texts[9] = new string[] {
            "Buonasera dottore. Sa dirmi qualcosa di più sulla causa del decesso?",
            "Cosa vuole che le dica...era un corpo smembrato in tanti pezzi.",
            "Mh...in effetti..."
        };

        names[9] = new string[] {
            "AYIN", "DOTTORE", "AYIN"
        };

        texts[10] = new string[] {
            "Lo sai che non sei il benvenuto qui, Ayin",
            "E tu lo sai che io me ne stare lontano da tutto questo, se solo potessi.",
            "Cosa ti porta di nuovo da queste parti?",
            "Un...un omicidio...",
            "Ti vedo turbato, Ayin. Questa volta dev'essere grossa.",
            "Mh..."
        };

        names[10] = new string[] {
            "VINCENT", "AYIN", "VINCENT", "AYIN", "VINCENT", "AYIN"
        };

        texts[11] = new string[] {
            "Le faccio le mie condoglianze, Lady Jessica. So che era molto legata al signor Marlin.",
            "Sigh...non so proprio perché si trovasse lì...o perché qualcuno volesse ucciderlo.",
            "Può provare a chiedere a Vincent, il barman. Magari ha visto qualcosa, quella sera..."
        };

        names[11] = new string[] {
            "DOTTORE", "JESSICA", "DOTTORE"
        };

        //animation and switch setup
        initPosition = GameObject.Find("GarageSpawnPosition").GetComponent<Transform>().position;
        // Keeps the character's current height and depth so a return to the garage moves it only
        // along x; dinerPosition below gets the same treatment.
        initPosition.y = characterTransform.position.y;
        initPosition.z = characterTransform.position.z;

        dinerPosition = GameObject.Find("DinerSpawnPosition").GetComponent<Transform>().position;
        dinerPosition.y = characterTransform.position.y;
        dinerPosition.z = characterTransform.position.z;

        // ayin's Awake renames its object to "detective", and Unity runs Awake before any Start,
        // so this lookup finds that character.
        mDetective = GameObject.Find("detective").GetComponent<charactermove>();

        // Saved before anything moves the camera; the street branches use this x as is or
        // mirrored.
        linkedCameraInitPosition = linkedCamera.transform.position;

        mTextBoxAnimator.SetTrigger("TextIn");


        //BG SETUP
        garageColumns = GameObject.Find("garageColumns");
        garageHand = GameObject.Find("garageHand");
        streetCar = GameObject.Find("streetCar");
        lamp = GameObject.Find("streetLamp");

        // Opens the intro block; closing it takes the firstRun path in IENextText, which chains
        // into block 1.
        TriggerText(0);
    }

    void Update()
    {
        // Matches both when typing finishes on its own and when a click shows the whole line at
        // once.
        if (test.text.Equals(texts[textNumber][textBlock]))
        {
            arrowAnimator.SetBool("showArrow", true);
        }

        //SWITCH
        if (garageStreetSwitch.IsTouching(characterCollider))
        {
            // With place 0 the character goes out to the street and place becomes 1; with place 1
            // it goes back to the garage spawn and place becomes 0.
            switch (place)
            {
                case 0:
                    //DISABLE IT
                    garageStreetSwitch.enabled = false;
                    //SWITCH
                    garageCamera.enabled = false;
                    // Both fixed cameras are turned off here, and the linked camera is reset to
                    // its saved start.
                    dinerCamera.enabled = false;

                    linkedCamera.transform.position = linkedCameraInitPosition;

                    // Only x is replaced, with the street spawn's x, so the character keeps its
                    // height and depth.
                    characterTransform.position = new Vector3(streetSpawnPosition.position.x, characterTransform.position.y, characterTransform.position.z);
                    place = 1;

                    //GARAGE BG
                    garageHand.GetComponent<bgscroll>().BlockScroll();
                    // Garage layers stop scrolling and the hand sprite is hidden while street
                    // layers start scrolling.
                    garageColumns.GetComponent<bgscroll>().BlockScroll();
                    garageHand.GetComponent<SpriteRenderer>().enabled = false;

                    //STREET BG
                    streetCar.GetComponent<bgscroll>().UnblockScroll();
                    lamp.GetComponent<bgscroll>().UnblockScroll();

                    //CAMERA
                    activeCamera = linkedCamera;


                    garageStreetSwitch.enabled = true;
                    break;

                // Back to the garage: the garage camera is re-enabled and the linked camera is
                // detached so it stops following the character.
                case 1:
                    //DISABLE IT
                    garageStreetSwitch.enabled = false;
                    //SWITCH
                    garageCamera.enabled = true;
                    linkedCamera.transform.SetParent(null);
                    characterTransform.position = initPosition;
                    place = 0;

                    //GARAGE BG
                    garageColumns.GetComponent<SpriteRenderer>().enabled = true;
                    garageHand.GetComponent<bgscroll>().UnblockScroll();
                    garageColumns.GetComponent<bgscroll>().UnblockScroll();
                    garageHand.GetComponent<SpriteRenderer>().enabled = true;

                    garageStreetSwitch.enabled = true;

                    //STREET BG
                    streetCar.GetComponent<bgscroll>().BlockScroll();
                    lamp.GetComponent<bgscroll>().BlockScroll();

                    //SPRITE
                    mDetective.FlipX();

                    //CAMERA
                    activeCamera = garageCamera;
                    break;
            }
        }

        // Same 0/1 toggle as above, on the shared place flag: 0 leads to the street and 1 leads
        // into the diner.
        if (streetDinerSwitch.IsTouching(characterCollider))
        {
            switch (place)
            {
                case 0:
                    //DISABLE IT
                    streetDinerSwitch.enabled = false;

                    //SWITCH
                    dinerCamera.enabled = false;
                    // Mirrors the saved x, so a start x of -10 puts the camera at 10, the other
                    // end of the range that charactermove lets it follow in.
                    linkedCamera.transform.position = 
                        new Vector3(-linkedCameraInitPosition.x, linkedCameraInitPosition.y, linkedCameraInitPosition.z);

                    characterTransform.position = new Vector3(27f, characterTransform.position.y, characterTransform.position.z);
                    // Parented here so the camera follows the character straight away from the
                    // mirrored end.
                    linkedCamera.transform.SetParent(characterTransform);
                    place = 1;
                    activeCamera = linkedCamera;

                    streetDinerSwitch.enabled = true;
                    break;

                // Into the diner: its camera takes over, the linked camera is detached and the
                // character goes to dinerPosition.
                case 1:
                    //DISABLE IT
                    streetDinerSwitch.enabled = false;

                    //SWITCH
                    dinerCamera.enabled = true;
                    linkedCamera.transform.SetParent(null);
                    characterTransform.position = dinerPosition;
                    place = 0;
                    activeCamera = dinerCamera;

                    streetDinerSwitch.enabled = true;
                    break;
            }
        }
        //fine parte switch
    }
    /// <summary>
    /// Shows the speaker, then rebuilds the line one character per textSpeed seconds; a
    /// 12-character line at 0.1 takes about 1.2 seconds to appear.
    /// </summary>
    private IEnumerator AnimateText(string strComplete)
    {
        textName.text = names[textNumber][textBlock];
        int i = 0;
        str = "";

        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            test.text = str;
            yield return new WaitForSeconds(textSpeed);
        }
    }
    /// <summary>
    /// Applies the named font style first; any other mode string leaves the style as it was. The
    /// typing loop matches the one-argument overload.
    /// </summary>
    private IEnumerator AnimateText(string strComplete, string mode)
    {
        switch (mode)
        {
            case "italic":
                test.fontStyle = FontStyle.Italic; break;
            case "bold":
                test.fontStyle = FontStyle.Bold; break;
            case "bold italic":
                test.fontStyle = FontStyle.BoldAndItalic; break;
        }
        textName.text = names[textNumber][textBlock];
        int i = 0;
        str = "";

        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            test.text = str;
            yield return new WaitForSeconds(textSpeed);
        }
    }

    public IEnumerator IENextText()
    {
        // Stopped first so a running typing loop can't overwrite the line or the arrow state set
        // below.
        StopCoroutine(mCoroutine);
        if (!textWall && !test.text.Equals(texts[textNumber][textBlock]))
        {

            test.text = texts[textNumber][textBlock];
            textWall = true;
            arrowAnimator.SetBool("showArrow", true);
        }
        else if (textBlock + 1 >= texts[textNumber].Length)
        {
            // Closing the block hides the box and the arrow and records the block number.
            mTextBoxAnimator.SetTrigger("TextOut");
            textIsShown = false;
            lastTextCompleted = textNumber;
            arrowAnimator.SetBool("showArrow", false);
            

            // The first close fades to black, waits 2 s, zooms, waits 3 s, then opens block 1,
            // whose TriggerText keeps the controls locked; firstRun is cleared only after that, so
            // the close of block 1 takes the else branch.
            if (firstRun)
            {
                mBlackAnimator.SetTrigger("BlackOut");
                yield return new WaitForSeconds(2.0f);

                cameraAnimator.SetTrigger("zoom");

                yield return new WaitForSeconds(3f);

                TriggerText(1);
                firstRun = false;
            }
            else
            {
                // Every later close gives the player control back and lets the totem be clicked
                // again.
                mDetective.UnlockControls();
                totem.pickupEnabled = true;
            }

        }
        else
        {
            // textBlock is incremented inside the index, so the new line is read at the new
            // position.
            mCoroutine = StartCoroutine(AnimateText(texts[textNumber][textBlock += 1]));

            textWall = false;
            arrowAnimator.SetBool("showArrow", false);
        }
    }

    public void TriggerText(int trTextNumber)
    {
        mDetective.LockControls();
        totem.pickupEnabled = false;
        textIsShown = true;
        textNumber = trTextNumber;
        textBlock = 0;
        textWall = false;
        mTextBoxAnimator.SetTrigger("TextIn");
        mCoroutine = StartCoroutine(AnimateText(texts[textNumber][textBlock]));
    }

    //english: testo concatenato da mettere in grassetto, corsivo o grassetto corsivo
    public void TriggerText(int trTextNumber, string mode)
    {
        // Same set-up as the one-argument overload, but only the first line goes through the
        // styled AnimateText; later lines started by IENextText use the plain overload, which
        // never changes fontStyle.
        mDetective.LockControls();
        totem.pickupEnabled = false;
        textIsShown = true;
        textNumber = trTextNumber;
        textBlock = 0;
        textWall = false;
        mTextBoxAnimator.SetTrigger("TextIn");
        mCoroutine = StartCoroutine(AnimateText(texts[textNumber][textBlock], mode));
    }

    /// <summary>
    /// Fills the first slot holding "", so with {"voodoo", "", "", "", ""} the name lands in slot
    /// 1; with no empty slot nothing happens. Only "voodoo" also gets an icon in the matching inv
    /// image.
    /// </summary>
    public void AddObjectToInventory(string name)
    {
        int index = -1;
        for (int i = 0; i < inventory.Length; i++)
        {
            if (inventory[i].Equals(""))
            {
                index = i;
                break;
            }
        }
        if(index != -1)
        {
            inventory[index] = name;
            switch (name)
            {
                case "voodoo": inv[index].sprite = Resources.Load<Sprite>("Sprites/garage-totem"); inv[index].color = Color.white; break; 
            }
        } 
    }


    //CLICKS
    public void NextText()
    {
        // Run as a coroutine because closing the first block waits several seconds.
        StartCoroutine(IENextText());
    }

    public void OnClickInventory1()
    {
        // Ignored while controls are locked, and so during any dialogue; "voodoo_spento", written
        // to slot 0 by charactermove, matches no case.
        if (mDetective.controlsEnabled) {
            switch (inventory[0]) {
                case "voodoo": TriggerText(3); break;
            }
        }
    }

    public void OnClickInventory2()
    {
    }

    public void OnClickInventory3()
    {
    }

    public void OnClickInventory4()
    {
    }

    public void OnClickInventory5()
    {
    }

}

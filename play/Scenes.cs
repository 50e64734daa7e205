// The game's two scenes, built in code as the Unity editor's scene files would hold them: the
// objects, their components, the Inspector references and the names and tags the scripts look up.
// Garage, street and diner lie side by side along x on one ground, its top at y 0.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void TitleScene()
    {
        // Make returns the object's existing Transform but adds any other component type. Here it
        // adds the start script, and the music source sits on the same object.
        start title = Make<start>("start", 0, 0);
        title.music = title.gameObject.AddComponent<AudioSource>();
        title.animator = Make<Animator>("screen", 0, 0);
        title.t1 = Make<Animator>("t1", 0, 0);
        title.t2 = Make<Animator>("t2", 0, 0);
        title.headphones = Make<Animator>("headphones", 0, 0);
    }

    public static void MainScene()
    {
        // The characters come first, so that in a frame their walk runs before the place switches.
        charactermove ayinMove = Character("ayin", -30);
        charactermove jessicaMove = Character("jessica", 0);
        // Jessica starts as a non-player character, as MakeMeNPC leaves one.
        jessicaMove.enabled = false;
        // Without gravity, and with a trigger box that Rigidbody2D.Step never lands, Jessica
        // neither falls nor rests on the ground: she stays at y 1.
        jessicaMove.GetComponent<Rigidbody2D>().gravityScale = 0;
        jessicaMove.GetComponent<BoxCollider2D>().isTrigger = true;

        // The GameController tag lets GameObject.FindGameObjectWithTag reach the manager.
        Database db = new GameObject("GameManager") { tag = "GameController" }.AddComponent<Database>();
        // The cameras stand at x -28 (garage), -12 (street) and 37 (diner). Only the diner camera
        // starts disabled.
        db.garageCamera = View("garageCamera", -28, true);
        db.linkedCamera = View("streetCamera", -12, true);
        db.dinerCamera = View("dinerCamera", 37, false);
        db.cameraAnimator = db.garageCamera.gameObject.AddComponent<Animator>();
        db.test = Make<Text>("textBox", 0, 0);
        db.mTextBoxAnimator = db.test.gameObject.AddComponent<Animator>();
        db.textName = Make<Text>("textName", 0, 0);
        db.arrowAnimator = Make<Animator>("arrow", 0, 0);
        db.mBlackAnimator = Make<Animator>("black", 0, 0);
        db.inv = Images("slot");
        db.characterCollider = ayinMove.GetComponent<BoxCollider2D>();
        db.characterTransform = ayinMove.transform;

        // The ground is centred at x 3.75 with width 92.5, so it spans x -42.5 to 50 and y -1 to
        // 0. That covers every object placed below, from the garage border at -35 to the barman at
        // 38.
        BoxCollider2D ground = Box("ground", 3.75f, -0.5f, 92.5f, 1, false);
        // This transform is stored in no field; only its name reaches it, as with
        // DinerSpawnPosition.
        Make<Transform>("GarageSpawnPosition", -24, 0);
        // Switches are 1 wide and 4 tall, centred at y 2, so they span y 0 to 4 above the ground.
        // Engine.Physics ignores trigger pairs with no Rigidbody2D on either side, and only the
        // characters carry one, so a switch fires when a character walks into it.
        db.garageStreetSwitch = Box("garageStreetSwitch", -21, 2, 1, 4, true);
        db.streetSpawnPosition = Make<Transform>("StreetSpawnPosition", -18, 0);
        db.streetDinerSwitch = Box("streetDinerSwitch", 28.5f, 2, 1, 4, true);
        Make<Transform>("DinerSpawnPosition", 31, 0);

        taccuino notebook = Make<taccuino>("taccuino", 0, 0);
        notebook.taccuinoAnimator = notebook.gameObject.AddComponent<Animator>();
        notebook.gameObject.AddComponent<AudioSource>();
        notebook.paperFlip = Make<AudioSource>("paperFlip", 0, 0);
        notebook.taccuinoUI = new Text[5];
        for (int i = 0; i < 5; i++) notebook.taccuinoUI[i] = Make<Text>("line" + (i + 1), 0, 0);
        notebook.strokes = Images("stroke");

        // The totem lies in the garage, near the garage camera at x -28.
        db.totem = Make<Pickup>("totem", -26, 0.5f);
        db.totem.taccuino = notebook;

        drag dragManager = Make<drag>("dragManager", 0, 0);
        // Both drag images are prefabs, kept out of the scene until Instantiate copies them.
        dragManager.dragImage = Prefab("totemDrag");
        dragManager.dragImageSpento = Prefab("totemDragGrey");
        dragManager.garageCamera = db.garageCamera;
        dragManager.animator = ayinMove.GetComponent<Animator>();

        BoxCollider2D garageBorder = Box("garageBorder", -35, 2, 1, 4, true);
        BoxCollider2D streetBorder = Box("streetBorder", 20, 2, 1, 4, true);
        // Garage layers get the garage border and street layers the street border. Each layer has
        // its own speed and sits at y 2.
        Layer("garageColumns", -28, 0.5f, garageBorder, dragManager);
        Layer("garageHand", -26, 0.8f, garageBorder, dragManager);
        Layer("streetCar", 0, 0.3f, streetBorder, dragManager);
        Layer("streetLamp", 4, 0.6f, streetBorder, dragManager);

        Image backImage = Make<Image>("backToAyin", 0, 0);
        // The back button starts fully transparent and not interactable, so Screen reports it
        // hidden and "press back" is refused.
        backImage.color = new Color(0, 0, 0, 0);
        Button back = backImage.gameObject.AddComponent<Button>();
        back.image = backImage;
        back.interactable = false;
        Animator splashAnimator = Make<Animator>("splash", 0, 0);
        AudioSource splash = splashAnimator.gameObject.AddComponent<AudioSource>();

        // Both characters get the same camera, ground, manager, drag manager, back button, splash
        // and notebook references.
        foreach (charactermove move in new[] { ayinMove, jessicaMove })
        {
            move.linkedCamera = db.linkedCamera;
            move.groundCollider = ground;
            move.manager = db;
            move.dManager = dragManager;
            move.backToAyin = back;
            Possess possess = move.GetComponent<Possess>();
            possess.controller = move;
            possess.streetCamera = db.linkedCamera;
            possess.database = db;
            possess.backToAyin = back;
            possess.splashAnimator = splashAnimator;
            possess.splash = splash;
            possess.taccuino = notebook;
        }
        ayin ayinScript = ayinMove.gameObject.AddComponent<ayin>();
        ayinScript.controller = ayinMove;
        ayinScript.backToAyin = back;
        ayinScript.db = db;
        jessica jessicaScript = jessicaMove.gameObject.AddComponent<jessica>();
        jessicaScript.controller = jessicaMove;
        jessicaScript.taccuino = notebook;

        // The doctor trigger box carries the dottore script. The barman is only a trigger box,
        // with no script.
        Box("doctor", 10, 1, 1, 2, true).gameObject.AddComponent<dottore>().db = db;
        Box("barman", 38, 1, 1, 2, true);
        corvi crows = Make<corvi>("corvi", 5, 1);
        // The crows' perch is a trigger circle of radius 1 at (5, 1). The crows are given both
        // characters' boxes, and their two animators sit above the perch.
        CircleCollider2D perch = crows.gameObject.AddComponent<CircleCollider2D>();
        perch.radius = 1;
        perch.isTrigger = true;
        crows.sound = crows.gameObject.AddComponent<AudioSource>();
        crows.ayin = ayinMove.GetComponent<BoxCollider2D>();
        crows.jessica = jessicaMove.GetComponent<BoxCollider2D>();
        crows.corvibg = Make<Animator>("crowsBack", 5, 3);
        crows.corvifg = Make<Animator>("crowsFront", 5, 2);
    }

    /// <summary>A controllable character standing on the ground, with the parts both share.</summary>
    static charactermove Character(string name, float x)
    {
        // At y 1, the 1 by 2 box added below puts the character's feet at y 0, the ground's top.
        charactermove move = Make<charactermove>(name, x, 1);
        move.speed = 600;
        move.jumpForce = 300;
        GameObject g = move.gameObject;
        g.AddComponent<Possess>();
        // In Rigidbody2D.Step, drag 3 scales the velocity by 1 / (1 + 3/60) ≈ 0.952 each frame.
        g.AddComponent<Rigidbody2D>().drag = 3;
        g.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        g.AddComponent<CircleCollider2D>().radius = 1.5f;
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        return move;
    }

    /// <summary>
    /// The GameObject constructor always adds a Transform first, so Make&lt;Transform&gt; returns
    /// that one instead of adding a second.
    /// </summary>
    static T Make<T>(string name, float x, float y) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static Camera View(string name, float x, bool enabled)
    {
        Camera view = Make<Camera>(name, x, 0);
        // z -10 places the camera behind the scene's z 0. ScreenToWorldPoint adds the given z to
        // this.
        view.transform.position = new Vector3(x, 0, -10);
        view.enabled = enabled;
        return view;
    }

    static BoxCollider2D Box(string name, float x, float y, float width, float height, bool trigger)
    {
        BoxCollider2D box = Make<BoxCollider2D>(name, x, y);
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Five hidden images: the inventory slots or the notebook's strokes.</summary>
    static Image[] Images(string name)
    {
        Image[] images = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            images[i] = Make<Image>(name + (i + 1), 0, 0);
            // White with alpha 0 keeps each image hidden until a script sets its colour.
            images[i].color = new Color(1, 1, 1, 0);
        }
        return images;
    }

    static void Layer(string name, float x, float speed, BoxCollider2D border, drag dragManager)
    {
        bgscroll layer = Make<bgscroll>(name, x, 2);
        layer.speed = speed;
        layer.border1 = border;
        layer.dManager = dragManager;
        layer.gameObject.AddComponent<CharacterController>();
        layer.gameObject.AddComponent<SpriteRenderer>();
    }

    /// <summary>A prefab: an object kept out of the scene, for Instantiate to copy.</summary>
    static Transform Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<SpriteRenderer>();
        // Once out of Engine.objects, the prefab is skipped by Find, All, Physics and the frame's
        // Start and Update. Instantiate copies its components into a new live object named name +
        // "(Clone)".
        Engine.objects.Remove(prefab);
        return prefab.transform;
    }
}

/*
 * Drives the street storyline: dragging the totem from slot 1 with the gem animation, possessing
 * Jessica after her greeting, giving control back, and the meetings and crows that walking
 * triggers. Most tests start from AfterOpening or Possessed and move with Walk. Walk's Say calls
 * keep each conversation's first line in said, so asserting on said checks which meetings happened
 * and in what order.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Street : Play
{
    [Fact]
    public void TakingTheTotemOpensTheGemAndItFollowsThePointerUntilTakenBack()
    {
        Database db = AfterOpening();
        Do("click totem");
        Finish(db);
        Animator gem = db.mDetective.GetComponent<Animator>();
        drag dragManager = Find<drag>("dragManager");
        // The pointer is set first, so the drag object appears under it as slot 1 empties.
        Do("mouse 480 360", "take 1");
        Assert.Equal("", db.inventory[0]);
        Assert.Null(db.inv[0].sprite);
        Assert.True(gem.GetBool("gemmaOpen"));
        // The garage camera at x -28 shows 10 units over 600 pixels.
        Assert.Equal(-28 + 80 / 60f, dragManager.totem.position.x, 3);
        // Trace: 480 - 400 = 80 px right gives 80/60 units, and 360 - 300 = 60 px up gives 1 unit.
        // z is flattened to 0.
        Assert.Equal(1, dragManager.totem.position.y, 3);
        Assert.Equal(0, dragManager.totem.position.z);
        // Moving the pointer to the screen center and letting a frame pass puts the totem at the
        // camera's x.
        Do("mouse 400 300", "wait 0.02");
        Assert.Equal(-28, dragManager.totem.position.x, 3);

        // A second take 1 puts the totem back in slot 1, closes the gem and removes the drag
        // clone.
        Do("take 1");
        Assert.Equal("voodoo", db.inventory[0]);
        Assert.Equal("garage-totem", db.inv[0].sprite.name);
        Assert.False(gem.GetBool("gemmaOpen"));
        Assert.Null(GameObject.Find("totemDrag(Clone)"));
    }

    [Fact]
    public void HoldingTheTotemAClickOnJessicaAfterHerGreetingHandsHerControl()
    {
        Database db = Possessed();
        // Jessica's greeting comes from walking, and the two lines after it come from the two Says
        // that follow the click.
        Assert.Equal(new[] { "Sigh...sigh...", "Un attimo...questo totem si sta attivando...",
            "Mi è venuto istintivo di puntare la pietra verso quella donna. E ora..." }, said);
        Assert.Equal("voodoo_spento", db.inventory[0]);
        Assert.Equal("garage-totem-grey", db.inv[0].sprite.name);
        Assert.Null(GameObject.Find("totemDrag(Clone)"));
        // The controlled body is whatever object is named "detective". After possession it reports
        // whoami "jessica".
        Transform jessica = GameObject.Find("detective").transform;
        Assert.Equal("jessica", jessica.GetComponent<charactermove>().whoami);
        GameObject ayin = GameObject.Find("ayin");
        // Ayin is left weightless, becomes a trigger, and gets Possess enabled.
        Assert.Equal(0, ayin.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(ayin.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(ayin.GetComponent<Possess>().enabled);
        // The street camera is reparented to Jessica and centered on her.
        Assert.Same(jessica, db.linkedCamera.transform.parent);
        Assert.Equal(0, db.linkedCamera.transform.localPosition.x, 1);
        Assert.True(Find<Button>("backToAyin").interactable);
        // Removing "\r" lets one Contains check the two lines in order on any line ending.
        Assert.Contains("[splash] splash\n[splash] sound plays", shown.ToString().Replace("\r", ""));

        // A wait lets the notebook show all five clues, with the second one struck.
        Do("wait 0.1");
        Assert.Equal(new[] { "L'assassino ha perso un totem", "Una donna sembra aver visto \n qualcosa ma...",
            "Il nome della vittima è Marlin", "Una donna di nome Jessica \n lo conosceva", "Il gestore della locanda \n c'entra qualcosa" },
            System.Array.ConvertAll(Find<taccuino>("taccuino").taccuinoUI, line => line.text));
        Assert.Equal(Color.white, Find<Image>("stroke2").color);

        float x = jessica.position.x;
        // Walking her left proves that the keys now move Jessica.
        Walk(db, "left", () => jessica.position.x < x - 1);
        Assert.True(jessica.position.x < x - 1);
    }

    [Fact]
    public void BeforeHerGreetingAClickOnJessicaOnlyGivesAHint()
    {
        Database db = AfterOpening();
        Do("click totem");
        Finish(db);
        // Without the greeting, the click gives only a hint, and the totem is still held.
        Do("take 1", "click jessica");
        Say(db);
        Assert.Equal("Non saprei cosa farci... magari dovrei provare a parlarci, con quella donna.", said[0]);
        Assert.Equal("ayin", GameObject.Find("detective").GetComponent<charactermove>().whoami);
        Assert.True(Find<drag>("dragManager").hasTotem);
    }

    [Fact]
    public void BackGivesControlToAyinAndTheSpentTotemOnlySays8()
    {
        Database db = Possessed();
        Do("press back");
        Assert.Equal("ayin", GameObject.Find("detective").GetComponent<charactermove>().whoami);
        Assert.False(Find<Button>("backToAyin").interactable);
        Animator gem = db.mDetective.GetComponent<Animator>();

        // The spent totem drags as a grey clone and does not open the gem.
        Do("take 1");
        Assert.Equal("", db.inventory[0]);
        Assert.NotNull(GameObject.Find("totemDragGrey(Clone)"));
        Assert.False(gem.GetBool("gemmaOpen"));
        // A click on Ayin himself opens nothing.
        Do("click detective");
        Assert.False(db.textIsShown);
        Do("click jessica");
        Say(db);
        // Index 3 is used because Possessed already filled said[0] to said[2].
        Assert.Equal("Sembra che il totem si sia spento...forse riuscirò a riattivarlo in qualche modo.", said[3]);

        Do("take 1");
        Assert.Equal("voodoo_spento", db.inventory[0]);
        Assert.Equal("garage-totem-grey", db.inv[0].sprite.name);
        Assert.Null(GameObject.Find("totemDragGrey(Clone)"));
    }

    [Fact]
    public void AyinMeetsJessicaTheDoctorAndTheBarmanOnceEach()
    {
        Database db = AfterOpening();
        // The walk goes right to x 39, back onto the street camera, then left to -4. Passing each
        // person twice must still yield only three first lines.
        Walk(db, "right", () => GameObject.Find("detective").transform.position.x > 39);
        Walk(db, "left", () => db.activeCamera == db.linkedCamera);
        Walk(db, "left", () => GameObject.Find("detective").transform.position.x < -4);
        Assert.Equal(new[] { "Sigh...sigh...", "Buonasera dottore. Sa dirmi qualcosa di più sulla causa del decesso?",
            "Lo sai che non sei il benvenuto qui, Ayin" }, said);
        Do("wait 0.1");
        // Without the totem clue, Jessica's clue takes line1, and the other meetings add no line.
        Assert.Equal("Una donna sembra aver visto \n qualcosa ma...", Find<Text>("line1").text);
        Assert.Equal("", Find<Text>("line2").text);
    }

    [Fact]
    public void ControlledJessicaMeetsTheDoctorAndStartsTheCrows()
    {
        Database db = Possessed();
        Assert.DoesNotContain("corvi", shown.ToString());
        Walk(db, "right", () => GameObject.Find("detective").transform.position.x > 10);
        // said[3] is the doctor's line to Jessica, which comes after the three from Possessed.
        Assert.Equal("Le faccio le mie condoglianze, Lady Jessica. So che era molto legata al signor Marlin.", said[3]);
        Assert.Contains("[corvi] sound plays", shown.ToString());
    }

    [Fact]
    public void CrowsPlayTheirSoundAndBothAnimationsOnce()
    {
        Database db = AfterOpening();
        Transform ayin = db.mDetective.transform;
        // Crossing x 7 twice, with a return below 2 in between, must fire the sound and each
        // animation once.
        Walk(db, "right", () => ayin.position.x > 7);
        Walk(db, "left", () => ayin.position.x < 2);
        Walk(db, "right", () => ayin.position.x > 7);
        Assert.Equal(1, Times("[corvi] sound plays"));
        Assert.Equal(1, Times("[crowsBack] corvi"));
        Assert.Equal(1, Times("[crowsFront] corvi"));
    }
}

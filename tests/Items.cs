/*
 * Covers the totem pickup, slot 1, the notebook toggle and clue lines with their cross-out
 * strokes. The totem can be picked up only after the opening, and slot 1 says different texts
 * depending on whether controls are free. Each test reaches its state through Play's helpers, then
 * reads the database's inventory arrays and the notebook's UI.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Items : Play
{
    [Fact]
    public void TotemClickAfterTheOpeningGoesToSlot1SaysText2AndNotesAClue()
    {
        Database db = MainScene();
        // While the opening is shown, a click on the totem leaves slot 1 empty and the object in
        // place.
        Do("click totem");
        Assert.Equal("", db.inventory[0]);
        Assert.NotNull(GameObject.Find("totem"));

        Opening(db);
        Do("click totem");
        Assert.Equal("voodoo", db.inventory[0]);
        Assert.Equal("garage-totem", db.inv[0].sprite.name);
        Assert.Equal(Color.white, db.inv[0].color);
        Assert.Null(GameObject.Find("totem"));
        // The pickup writes its clue on notebook line one.
        Assert.Equal("L'assassino ha perso un totem", Find<Text>("line1").text);
        // Conversation 1 ended on a line filled by a click; this click fills, not skips, line one.
        Do("press next");
        Assert.Equal("E' uno strano oggetto, forse un totem per qualche evocazione...", db.test.text);
    }

    [Fact]
    public void Slot1WithTheTotemAndFreeControlsSaysText3()
    {
        Database db = AfterOpening();
        // With slot 1 empty, pressing it opens no text.
        Do("press slot1");
        Assert.False(db.textIsShown);

        // Pressing slot 1 while text 2 is shown does not replace it, so the next press still fills
        // text 2.
        Do("click totem", "press slot1", "press next");
        Assert.StartsWith("E' uno strano", db.test.text);
        Finish(db);
        // Once text 2 is finished and controls are free, slot 1 opens text 3.
        Do("press slot1", "press next");
        Assert.Equal("Non penso che potrò farci qualcosa, almeno per ora.", db.test.text);
    }

    [Fact]
    public void NotebookButtonOpensAndClosesItWithAPaperSound()
    {
        MainScene();
        Animator notebook = Find<Animator>("taccuino");
        // Each press toggles the animator's "taccuino" bool.
        Do("press notebook");
        Assert.True(notebook.GetBool("taccuino"));
        Assert.Contains("[paperFlip] sound plays", shown.ToString());
        Do("press notebook");
        Assert.False(notebook.GetBool("taccuino"));
    }

    [Fact]
    public void CluesTakeFreeLinesUpdatesCrossOutAndASixthIsDropped()
    {
        MainScene();
        taccuino notebook = Find<taccuino>("taccuino");
        notebook.AddToTaccuino("a");
        notebook.AddToTaccuino("b");
        // The matched clue "b" stays and is struck through with stroke 1, and "c" goes on the next
        // free line. With no match, "d" is still added and nothing is struck.
        notebook.UpdateTaccuino("b", "c");
        notebook.UpdateTaccuino("none", "d");
        Assert.Equal(Color.white, notebook.strokes[1].color);
        // Summing the three alphas checks in one assert that those strokes are hidden.
        Assert.Equal(0, notebook.strokes[0].color.a + notebook.strokes[2].color.a + notebook.strokes[3].color.a);
        notebook.AddToTaccuino("e");
        // "f" would be a sixth clue, and the notebook has five lines, so it is dropped.
        notebook.AddToTaccuino("f");
        Do("wait 0.1");
        Assert.Equal(new[] { "a", "b", "c", "d", "e" }, System.Array.ConvertAll(notebook.taccuinoUI, line => line.text));
        // Five sounds, one for each written line from a to e, and none for the dropped one.
        Assert.Equal(5, Times("[taccuino] sound plays"));
    }
}

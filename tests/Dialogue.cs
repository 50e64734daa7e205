/*
 * Runs the main scene's dialogue through the text box: typing, filling a line on "next",
 * advancing, closing, and the timed fade, zoom and text 1 after the opening. It also checks that
 * conversation 3 takes its font style from a mode string. Assertions read the database's text
 * fields and the trigger lines collected in shown.
 */
using UnityEngine;
using Xunit;

public class Dialogue : Play
{
    const string Opening = "Era da molto tempo che non vedevo qualcosa del genere...";

    [Fact]
    public void LinesAreTypedFilledAdvancedAndClosedAndTheOpeningEndsInFadeZoomAndText1()
    {
        Database db = MainScene();
        Do("wait 0.5");
        Assert.Equal("AYIN", db.textName.text);
        // After half a second only 5 to 7 characters are typed, so the line is still mid-typing.
        Assert.InRange(db.test.text.Length, 5, 7);
        // The arguments are (prefix, string), so this checks that the typed text is a prefix of
        // Opening.
        Assert.StartsWith(db.test.text, Opening);

        Do("press next");
        Assert.Equal(Opening, db.test.text);
        Do("press next");
        Assert.Equal("U", db.test.text);
        // Two more presses end the conversation, and the close prints the text box and black
        // triggers.
        Do("press next", "press next");
        Assert.False(db.textIsShown);
        Assert.Contains("[textBox] TextOut", shown.ToString());
        Assert.Contains("[black] BlackOut", shown.ToString());

        // The zoom fires between 1.9 and 2.1 s after the close.
        Do("wait 1.9");
        Assert.DoesNotContain("zoom", shown.ToString());
        Do("wait 0.2");
        Assert.Contains("[garageCamera] zoom", shown.ToString());
        Do("wait 3");
        Assert.True(db.textIsShown);
        Assert.StartsWith(db.test.text, "Devo vedere");
        Assert.False(db.mDetective.controlsEnabled);

        // Text 1 blocks the controls while shown, and finishing it gives them back and enables the
        // totem pickup.
        Finish(db);
        Assert.True(db.mDetective.controlsEnabled);
        Assert.True(db.totem.pickupEnabled);
    }

    [Fact]
    public void StyledConversationSetsItsFontStyleAndAnUnknownModeKeepsIt()
    {
        Database db = MainScene();
        db.TriggerText(3, "italic");
        Assert.Equal(FontStyle.Italic, db.test.fontStyle);
        db.TriggerText(3, "bold");
        Assert.Equal(FontStyle.Bold, db.test.fontStyle);
        db.TriggerText(3, "bold italic");
        Assert.Equal(FontStyle.BoldAndItalic, db.test.fontStyle);
        db.TriggerText(3, "plain");
        // "plain" is not a mode, so the last style stays.
        Assert.Equal(FontStyle.BoldAndItalic, db.test.fontStyle);
        // No frame runs after the last trigger, so just the first character has been typed.
        Assert.Equal("N", db.test.text);
    }
}

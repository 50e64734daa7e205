/*
 * Checks movement in the main scene. It covers pushes, flips, the walk animation, single jumps,
 * the street camera band with its parallax layers, the garage layers and when they freeze, and
 * switches between garage, street and diner cameras. Most tests start after the opening and use
 * Walk, which clicks through any conversation met on the way, so positions depend on the layout
 * and not on dialogue.
 */
using UnityEngine;
using Xunit;

public class Walking : Play
{
    [Fact]
    public void HorizontalKeysPushTheCharacterFlipItsSpriteAndPlayTheWalk()
    {
        Database db = AfterOpening();
        Transform ayin = db.mDetective.transform;
        Do("hold right", "wait 0.5");
        // Ayin starts at x -30, so this means a push of more than half a unit.
        Assert.True(ayin.position.x > -29.5f);
        Assert.False(ayin.GetComponent<SpriteRenderer>().flipX);
        Assert.True(ayin.GetComponent<Animator>().GetBool("isWalking"));

        float right = ayin.position.x;
        Do("hold left", "wait 1");
        Assert.True(ayin.position.x < right);
        Assert.True(ayin.GetComponent<SpriteRenderer>().flipX);
        Do("hold none", "wait 0.1");
        Assert.False(ayin.GetComponent<Animator>().GetBool("isWalking"));
    }

    [Fact]
    public void JumpPushesUpOnceUntilTheCharacterLandsAgain()
    {
        Database db = AfterOpening();
        Transform ayin = db.mDetective.transform;
        // The second press comes while airborne and adds nothing, so the height stays between 1.5
        // and 2.
        Do("press jump", "press jump", "wait 0.2");
        Assert.InRange(ayin.position.y, 1.5f, 2);
        Do("wait 2");
        // The resting height is 1, and jumping works again once landed.
        Assert.Equal(1, ayin.position.y, 3);
        Do("press jump", "wait 0.2");
        Assert.True(ayin.position.y > 1.5f);
    }

    [Fact]
    public void OnTheStreetCameraAndLayersFollowOnlyInsideTheBand()
    {
        Database db = AfterOpening();
        Transform ayin = db.mDetective.transform, camera = db.linkedCamera.transform;
        Walk(db, "right", () => db.activeCamera == db.linkedCamera);
        float car = X("streetCar");
        Walk(db, "right", () => ayin.position.x > -14);
        // At x -14 Ayin is left of the band, so the camera holds at -12 and the car does not move.
        Assert.Equal(-12, camera.position.x, 3);
        Assert.Equal(car, X("streetCar"));

        Walk(db, "right", () => ayin.position.x > -6);
        // Inside the band the camera tracks Ayin within 0.2, and the layers shift left.
        Assert.InRange(camera.position.x - ayin.position.x, -0.2f, 0.2f);
        Assert.True(X("streetCar") < 0);
        Assert.True(X("streetLamp") < 4);

        Walk(db, "right", () => ayin.position.x > 14);
        car = X("streetCar");
        Walk(db, "right", () => ayin.position.x > 18);
        // Past 18 the camera stops near 12 and the car freezes again.
        Assert.InRange(camera.position.x, 11.8f, 12.2f);
        Assert.Equal(car, X("streetCar"));
    }

    [Fact]
    public void GarageLayersScrollAgainstTheWalk()
    {
        AfterOpening();
        Do("hold right", "wait 1");
        // One second walking right moves the columns from -28 to -28.5, and walking back restores
        // -28.
        Assert.Equal(-28.5f, X("garageColumns"), 1);
        Assert.Equal(-26.8f, X("garageHand"), 1);
        Do("hold left", "wait 1");
        Assert.Equal(-28, X("garageColumns"), 1);
    }

    [Fact]
    public void NothingMovesWhileATextIsShownOrTheTotemIsHeldAndLayersStopAtTheirBorderOrBlocked()
    {
        Database db = MainScene();
        Transform ayin = db.mDetective.transform;
        // The opening is still shown, so holding right moves nothing.
        Do("hold right", "wait 0.5", "hold none");
        Assert.Equal(-30, ayin.position.x);
        Assert.Equal(-28, X("garageColumns"));

        Opening(db);
        Do("click totem");
        Finish(db);
        // Holding the totem also blocks walking and scrolling.
        Do("take 1", "hold right", "wait 0.5", "hold none", "take 1");
        Assert.Equal(-30, ayin.position.x);
        Assert.Equal(-28, X("garageColumns"));

        BoxCollider2D border = Find<BoxCollider2D>("garageBorder");
        // Once Ayin touches the garage border, further pushes leave the columns still.
        Walk(db, "left", () => ayin.GetComponent<BoxCollider2D>().IsTouching(border));
        float columns = X("garageColumns");
        Do("hold left", "wait 0.1", "hold none");
        Assert.Equal(columns, X("garageColumns"));

        Walk(db, "right", () => db.activeCamera == db.linkedCamera);
        columns = X("garageColumns");
        // The street camera is active, so walking there does not move the garage columns.
        Walk(db, "right", () => ayin.position.x > -15);
        Assert.Equal(columns, X("garageColumns"));
    }

    [Fact]
    public void LayersStopAtTheBorderOfThePossessedCharacter()
    {
        Database db = Possessed();
        BoxCollider2D jessica = GameObject.Find("detective").GetComponent<BoxCollider2D>(), border = Find<BoxCollider2D>("garageBorder");
        // The same border check applies to the possessed body.
        Walk(db, "left", () => jessica.IsTouching(border));
        float columns = X("garageColumns");
        Do("hold left", "wait 0.1", "hold none");
        Assert.Equal(columns, X("garageColumns"));
    }

    [Fact]
    public void SwitchesMoveBetweenGarageStreetAndDinerWithTheirCameras()
    {
        Database db = AfterOpening();
        Transform ayin = db.mDetective.transform;
        Walk(db, "right", () => db.activeCamera == db.linkedCamera);
        // Each switch places Ayin at a fixed x: -18 on the street, -24 back in the garage facing
        // right, 31 in the diner and 27 back on the street.
        Assert.Equal(-18, ayin.position.x);
        Assert.False(Find<SpriteRenderer>("garageHand").enabled);

        Walk(db, "left", () => db.activeCamera == db.garageCamera);
        Assert.Equal(-24, ayin.position.x);
        Assert.True(Find<SpriteRenderer>("garageHand").enabled);
        Assert.False(ayin.GetComponent<SpriteRenderer>().flipX);

        Walk(db, "right", () => db.activeCamera == db.dinerCamera);
        Assert.Equal(31, ayin.position.x);
        Walk(db, "left", () => db.activeCamera == db.linkedCamera);
        Assert.Equal(27, ayin.position.x);
    }
}

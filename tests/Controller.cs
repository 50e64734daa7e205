/*
 * Builds a small scene in code and drives its controller with held keys, raw axis values and jump
 * presses, checking position and sprite flips after timed waits. The scene has a 20-wide ground
 * box and a body with a rigidbody, a sprite, a collider and a controller wired to that ground. All
 * phases share one body, so each phase starts where the previous one left it. The two-second waits
 * let drag and gravity settle the body back on the ground before the next phase.
 */
using UnityEngine;
using Xunit;

public class Controller : Play
{
    [Fact]
    public void AxesPushAndFlipItAndJumpPushesOnceUntilItTouchesItsGroundAgain()
    {
        Engine.scenes["controller"] = () =>
        {
            BoxCollider2D ground = new GameObject("ground").AddComponent<BoxCollider2D>();
            ground.size = new Vector2(20, 1);
            GameObject body = new GameObject("body");
            body.transform.position = new Vector3(0, 1, 0);
            // A drag of 3 damps the pushes, so the body comes to rest during the waits.
            body.AddComponent<Rigidbody2D>().drag = 3;
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<BoxCollider2D>();
            controller moving = body.AddComponent<controller>();
            moving.groundCollider = ground;
            moving.speed = 1200;
            moving.jumpForce = 300;
        };
        Engine.Load("controller");
        Transform body = GameObject.Find("body").transform;
        SpriteRenderer sprite = body.GetComponent<SpriteRenderer>();
        Do("wait 0.5");
        // The body starts at y 1 and settles within half a second, and that height is the baseline
        // for every later check.
        float ground = body.position.y;

        Do("hold left", "wait 0.5", "hold none");
        Assert.True(body.position.x < -0.5f);
        Assert.True(sprite.flipX);
        // Axes are written directly here. At -1 the sprite flips vertically, and at +1 the body is
        // pushed up and the flip clears.
        Input.axes["Vertical"] = -1;
        Do("wait 0.1");
        Assert.True(sprite.flipY);
        Input.axes["Vertical"] = 1;
        Do("wait 0.5");
        Assert.False(sprite.flipY);
        Assert.True(body.position.y > ground + 0.5f);
        Input.axes["Vertical"] = 0;
        Do("wait 2");
        Assert.Equal(ground, body.position.y, 3);

        Input.buttonsDown.Add("Jump");
        Do("wait 0.3");
        float top = body.position.y;
        Assert.True(top > ground + 0.5f);
        // The body is already airborne, so a direct Jump plus a Jump press must add no height:
        // after 0.1 s it stays below top + 0.3.
        body.GetComponent<controller>().Jump();
        Input.buttonsDown.Add("Jump");
        Do("wait 0.1");
        Assert.True(body.position.y < top + 0.3f);

        Do("wait 2");
        // After two seconds it has touched its ground again, so Jump pushes once more.
        body.GetComponent<controller>().Jump();
        Do("wait 0.3");
        Assert.True(body.position.y > ground + 0.5f);
    }
}

/*
 * Drags MoveBackground with a Unity SendMessage, as NGUI does, and checks that the background and
 * its parent move together but stop at the edges.
 */
using UnityEngine;
using Xunit;

public class MopUpTests
{
    // The mop-up map is dragged as NGUI delivers a drag, and stays inside the background.
    [Fact]
    public void DragMovesTheMapButNotPastItsEdges()
    {
        GameObject bg = new GameObject("Background");
        bg.transform.localScale = new Vector3(1960f, 1640f, 1f);
        MoveBackground move = bg.AddComponent<MoveBackground>();
        move.parent = new GameObject("Points").transform;
        move.SetCenter(new Vector2(480f, 320f));

        bg.SendMessage("OnDrag", new Vector2(-100f, 50f));

        Assert.Equal(new Vector3(-100f, 0f, 0f), bg.transform.localPosition);
        Assert.Equal(new Vector3(-100f, 0f, 0f), move.parent.localPosition);

        // Starting from x -100, a further -950 would cross the edge, so x stays put while y still
        // moves by -30.
        bg.SendMessage("OnDrag", new Vector2(-950f, -30f));

        Assert.Equal(new Vector3(-100f, -30f, 0f), bg.transform.localPosition);
    }
}

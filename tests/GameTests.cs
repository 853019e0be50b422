using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandIn;
using Xunit;

public class GameTests : Play
{
    private static bool InControl
    {
        get { return Player.GetComponent<ThirdPersonUserControl>().enabled && Obj("Main Camera").GetComponent<FreeCam>().enabled; }
    }

    [Fact]
    public void IntroductionShowsAtStartAndTheInteractKeyClosesIt()
    {
        Game.New(1);
        Assert.True(Shown("Introduction"));
        Assert.False(Player.GetComponent<ThirdPersonUserControl>().enabled || Obj("Main Camera").GetComponent<FreeCam>().enabled);
        Assert.Equal("Original", Snapshot);

        Press(KeyCode.E);
        Assert.False(Shown("Introduction"));
        Assert.True(InControl);
        Assert.Equal("Area1", Snapshot);
    }

    [Fact]
    public void QuitMenuOpensClosesAndItsButtonsWork()
    {
        InGame();
        Press(KeyCode.Escape);
        Assert.True(Shown("QuitMenu"));
        Assert.False(Player.GetComponent<ThirdPersonUserControl>().enabled || Obj("Main Camera").GetComponent<FreeCam>().enabled);
        Assert.Equal("Paused", Snapshot);
        Press(KeyCode.Escape);
        Assert.False(Shown("QuitMenu"));
        Assert.True(InControl);
        Assert.Equal("Area1", Snapshot);
        Press(KeyCode.Escape);
        Press(KeyCode.E);
        Assert.False(Shown("QuitMenu"));

        // not over the bag: the quit key closes the bag instead
        Press(KeyCode.B);
        Press(KeyCode.Escape);
        Assert.False(Shown("QuitMenu") || Shown("BagUI"));

        Press(KeyCode.Escape);
        Click("ShowControlsButton");
        Assert.True(Shown("AllControls"));
        Click("CloseControlsButton");
        Assert.False(Shown("AllControls"));

        // a stuck, shrunk player goes back to the start at normal size
        Press(KeyCode.Escape);
        A.desserts[0].addToNumInBag(1);
        Press(KeyCode.Alpha1);
        Player.transform.position = new Vector3(40, 0, 40);
        Press(KeyCode.Escape);
        Click("EmergencyReturnButton");
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(1, Player.transform.localScale.x);
        Assert.False(Shown("QuitMenu"));
        Assert.True(InControl);

        Press(KeyCode.Escape);
        Click("QuitToMenuButton");
        Assert.Equal(0, Host.SceneIndex);
    }
}

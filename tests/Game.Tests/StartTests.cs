/*
 * Tests startup and the shared machinery: loading screen timing, the menu stack rule that a screen
 * replaces what is open while a popup stacks over it, saving and reloading stats, and the tween
 * components. The tween tests build bare GameObjects and step time with Frames.Run, with no menu
 * flow involved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;

public class StartTests : Play
{
    [Fact]
    public void LaunchShowsTheLoadingScreenThenTheFirstLevelsTargetOverTheShop()
    {
        // The loading screen is still up at 4.9 seconds, and after 8.9 the target screen sits
        // above Shopping as the only two menus.
        Run("wait 4.9");
        Top<LoadingScreen>();
        Run("wait 4");
        Assert.Equal(new object[] { Top<Target>(), Shopping.Instance }, Menus.ToArray());
        string shown = Player.Show();
        Assert.Contains("level: Level : 1", shown);
        Assert.Contains("customers: Customers : 2", shown);
    }

    [Fact]
    public void AScreenClosesWhatIsOpenAndAPopupStacksOverIt()
    {
        Launch();
        // The store opens as a popup over both menus; the state stays Shopping and the previous
        // state becomes TargetScreen.
        MenuManager.Instance.PushMenu(State.Store);
        Assert.Equal(3, Menus.Count);
        Assert.Equal(State.Shopping, game.currentState);
        Assert.Equal(State.TargetScreen, game.previousState);
        // The main menu is a screen, so it empties the stack and Shopping's instance is cleared.
        MenuManager.Instance.PushMenu(State.MainMenu);
        Assert.Single(Menus);
        Assert.Equal(State.MainMenu, game.currentState);
        Assert.Equal(State.Store, game.previousState);
        Assert.Null(Shopping.Instance);
        MenuManager.Instance.PushMenu(State.RateUsPanel);
        // A popup pushed and popped leaves the main menu on top again.
        MenuManager.Instance.PopMenu();
        Top<MainMenu>();
    }

    [Fact]
    public void StatsAndStarsSavedBySetStatsComeBackAfterARestart()
    {
        Assert.Equal(100, game.coins);
        game.coins = 1234;
        game.bags = 3;
        game.level = 27;
        game.category = 2;
        game.cardReader = 1;
        game.removeAds = 1;
        GameStats.levelStars[5] = 3;
        // SetStats saves the stats; the star is then zeroed and the scene rebuilt, so the loaded
        // values can only come from what was saved.
        game.SetStats();
        Frames.Clear();
        GameStats.levelStars[5] = 0;
        Scene.Build();
        GameManager loaded = GameManager.Instance;
        Assert.NotSame(game, loaded);
        Assert.Equal(new[] { 1234, 3, 27, 2, 1, 1, 3 }, new[] { loaded.coins, loaded.bags, loaded.level, loaded.category, loaded.cardReader, loaded.removeAds, loaded.stars });
        // The loaded stars value is the saved star for level 5, and currentLevel is not restored,
        // so it comes back as 0.
        Assert.Equal(0, loaded.currentLevel);
    }

    [Fact]
    public void AMoveEasesToItsEndOnceAndFiresItsAction()
    {
        int completed = 0;
        TransitionMove move = new GameObject("mover").AddComponent<TransitionMove>();
        move.to = new Vector3(100f, 0f, 0f);
        // With ease-in quad the move starts slowly, so after 0.5 seconds it is only between 20 and
        // 30 of the way to 100.
        move.easing = EaseType.EaseInQuad;
        move.completeAction.AddListener(() => completed++);
        Frames.Run(0.5f);
        Assert.InRange(move.transform.localPosition.x, 20f, 30f);
        // Another second brings it exactly to the end, and its action has fired once.
        Frames.Run(1f);
        Assert.Equal(100f, move.transform.localPosition.x);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void AScalePingPongsBackAndAFadeLoopsFromTheStart()
    {
        int turns = 0;
        TransitionScale scale = new GameObject("pulse").AddComponent<TransitionScale>();
        scale.to = new Vector3(2f, 2f, 2f);
        // Ping-pong scales up to 2 and back, firing the action at each end, so two turns have
        // passed by about 2 seconds.
        scale.type = TweenType.PingPong;
        scale.completeAction.AddListener(() => turns++);
        GameObject label = new GameObject("label");
        Text text = label.AddComponent<Text>();
        TransitionAlpha fade = label.AddComponent<TransitionAlpha>();
        fade.type = TweenType.Loop;
        fade.oneTime = false;
        int loops = 0;
        GameObject backLabel = new GameObject("back");
        Text backText = backLabel.AddComponent<Text>();
        TransitionAlpha back = backLabel.AddComponent<TransitionAlpha>();
        back.type = TweenType.Loop;
        back.oneTime = false;
        // runOnStart is off, so this fade moves only because of playReverse, and it completes one
        // loop within 1.5 seconds.
        back.runOnStart = false;
        back.completeAction.AddListener(() => loops++);
        back.playReverse();
        Frames.Run(1.5f);
        // At 1.5 seconds the scale is on its way back near 1.5, and both fades are near half
        // alpha.
        Assert.InRange(scale.transform.localScale.x, 1.4f, 1.6f);
        Assert.InRange(text.color.a, 0.4f, 0.6f);
        Assert.InRange(backText.color.a, 0.4f, 0.6f);
        Assert.Equal(1, loops);
        Frames.Run(0.55f);
        Assert.InRange(scale.transform.localScale.x, 0.99f, 1.05f);
        Assert.Equal(2, turns);
    }
}

/*
 * Exercises the platform services layer against the PlayGameServices, ChartboostAndroidManager and
 * GoogleIAB classes it calls. The tests set up those classes' state directly, and their callbacks
 * arrive after Engine.Step. Sign-in and sign-out go through GameServicesManager and its events,
 * and leaderboard scores are submitted and loaded back through ALeaderboardsImpl. Ads go through
 * AdManager and FetchAndShow. Store tests fill GoogleIAB's products and purchases before booting,
 * then read what InAppPurchaseManager reports.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Sign-in, leaderboards, interstitial ads and the in-app store, on the phone
/// plug-ins' stand-ins.
/// </summary>
public class ServicesTests : World
{
    [Fact]
    public void SignInAndSignOutReachTheManagerAndTheSession()
    {
        Boot();
        GameServicesManager services = GameServicesManager.Instance;
        string player = null;
        bool signedOut = false;
        services.onAuthentificationSucceeded += id => player = id;
        services.onUserSignedOut += () => signedOut = true;
        // Achievements report unavailable before anyone signs in.
        Assert.False(GameServicesManager.Achievements.IsAvailable());

        // Login is asynchronous: the session becomes valid only after a step delivers the success
        // event with the player id.
        services.Login();
        Assert.False(services.IsSessionValid());
        Engine.Step();
        Assert.Equal("Player", player);
        Assert.True(services.IsSessionValid());
        Assert.True(GameServicesManager.Leaderboards.IsAvailable());

        // Logout invalidates the session at once, while the signed-out event arrives on the next
        // step.
        services.Logout();
        Assert.False(services.IsSessionValid());
        Engine.Step();
        Assert.True(signedOut);
    }

    [Fact]
    public void AFailedSignInClearsTheSession()
    {
        Boot();
        GameServicesManager services = GameServicesManager.Instance;
        string failure = null;
        services.onAuthentificationFailed += error => failure = error;
        services.Login();
        Engine.Step();

        // With the local player cleared, a second login fails, raises the failure event and leaves
        // no valid session, even after the earlier success.
        PlayGameServices.localPlayer = null;
        services.Login();
        Engine.Step();

        Assert.NotNull(failure);
        Assert.False(services.IsSessionValid());
    }

    [Fact]
    public void SubmittedScoresComeBackAsLeaderboardScoresBestFirst()
    {
        Boot();
        ALeaderboardsImpl leaderboards = GameServicesManager.Leaderboards;
        List<ALeaderboardsImpl.LeaderboardScore> scores = null;
        leaderboards.onLoadScoresSucceededEvent += loaded => scores = loaded;

        // Two scores go to the same board, and the load returns them lowest time first; the best
        // is ranked "1", carries its score as text and has the player's name.
        leaderboards.SubmitScore("lb_race1", 83456);
        leaderboards.SubmitScore("lb_race1", 80500);
        leaderboards.ShowLeaderboard("lb_race1");
        leaderboards.ShowLeaderboards();
        leaderboards.LoadScoresForLeaderboard("lb_race1", ALeaderboardsImpl.eLeaderboardTimeScore.ALLTIME, false, false);
        Engine.Step();

        Assert.Equal(new double[] { 80500, 83456 }, new[] { scores[0].value, scores[1].value });
        Assert.Equal(new[] { "1", "80500", "Player" }, new[] { scores[0].formattedRank, scores[0].formattedScore, scores[0].displayName });
        Assert.True(GameServicesManager.Instance.IsSessionValid());
    }

    [Theory]
    [InlineData(ALeaderboardsImpl.eLeaderboardTimeScore.DAY, "lb_race1", true)]
    [InlineData(ALeaderboardsImpl.eLeaderboardTimeScore.WEEK, "lb_race1", true)]
    [InlineData(ALeaderboardsImpl.eLeaderboardTimeScore.UNKNOWN, "lb_race1", false)]
    [InlineData(ALeaderboardsImpl.eLeaderboardTimeScore.ALLTIME, "lb_race2", false)]
    public void ALoadAsksForTheMappedScopeAndFailsWithNoScores(ALeaderboardsImpl.eLeaderboardTimeScore scope, string leaderboard, bool loaded)
    {
        Boot();
        ALeaderboardsImpl leaderboards = GameServicesManager.Leaderboards;
        List<ALeaderboardsImpl.LeaderboardScore> scores = null;
        string failed = null;
        leaderboards.onLoadScoresSucceededEvent += answer => scores = answer;
        leaderboards.onLoadScoresFailedEvent += (board, error) => failed = board;
        leaderboards.SubmitScore("lb_race1", 83456);

        leaderboards.LoadScoresForLeaderboard(leaderboard, scope, false, false);
        Engine.Step();

        Assert.Equal(loaded, scores != null);
        Assert.Equal(loaded ? null : leaderboard, failed);
    }

    [Fact]
    public void AReceivedAdIsShownOnceAndFetchedAgain()
    {
        Boot();
        List<string> shown = new List<string>();
        ChartboostAndroidManager.didShowInterstitialEvent += location => shown.Add(location);

        // The first show uses the ad fetched at boot and returns true, the second finds none ready
        // and returns false, and the show event arrives a step later.
        Assert.True(AdManager.Instance.ShowInterstitial());
        Assert.False(AdManager.Instance.ShowInterstitial());
        Engine.Step();
        Assert.Equal(new[] { "Default" }, shown);

        Engine.Step();
        Levels.Make<FetchAndShow>("FetchAndShow", null);
        Levels.Activate();
        // FetchAndShow fetches and shows another ad within two steps, after which a further ad is
        // ready for a direct show; no video is available.
        Engine.Step(2);
        Assert.Equal(2, shown.Count);
        Assert.True(AdManager.Instance.ShowInterstitial());
        Engine.Step();
        Assert.Equal(3, shown.Count);
        Assert.False(AdManager.Instance.ShowVideo());
    }

    [Fact]
    public void TheBetterPriorityIsKept()
    {
        Boot();
        int shown = 0;
        ChartboostAndroidManager.didShowInterstitialEvent += location => shown++;
        // A second provider with priority 1 also receives an ad, yet a single ShowInterstitial
        // shows only one of them, the provider AdManager keeps.
        ChartBoostInterstitialAndroidAdProvider other = new ChartBoostInterstitialAndroidAdProvider("OTHER_APP_ID", "OTHER_APP_SIGNATURE");
        other.Init(1);

        other.RaiseReceiveAdEvent("Default");
        Assert.True(AdManager.Instance.ShowInterstitial());
        Engine.Step();

        Assert.Equal(1, shown);
    }

    [Fact]
    public void FetchAndShowGivesUpAfterTheWaitWhenNoAdLoaded()
    {
        int shown = 0;
        // With no placements, nothing is fetched, so FetchAndShow waits and gives up within 450
        // steps; an ad fetched after that is not shown by it and stays ready for ShowInterstitial.
        Levels.Make<AdManager>("AdManager", null).Placements = new string[0];
        Levels.Make<FetchAndShow>("FetchAndShow", null);
        Levels.Activate();
        ChartboostAndroidManager.didShowInterstitialEvent += location => shown++;

        Engine.Step(450);
        AdManager.Instance.Placements = new[] { "Default" };
        AdManager.Instance.FetchInterstitial();
        Engine.Step(2);

        Assert.Equal(0, shown);
        Assert.True(AdManager.Instance.ShowInterstitial());
    }

    [Fact]
    public void TheStoreListsTheConfiguredProductsRecordsOwnedItemsAndAnswersUnpaid()
    {
        // Two products and two purchases are set before boot. The list is expected to hold only
        // coins_small, titled without the part in parentheses; the purchased item counts as owned
        // and the refunded one does not.
        GoogleIAB.products.Add(new GoogleSkuInfo { productId = "coins_small", title = "500 Coins (TDR 2014)", price = "0.99", description = "A bag of coins" });
        GoogleIAB.products.Add(new GoogleSkuInfo { productId = "coins_large", title = "5000 Coins (TDR 2014)", price = "4.99" });
        GoogleIAB.purchases.Add(new GooglePurchase { productId = "tokens_small", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
        GoogleIAB.purchases.Add(new GooglePurchase { productId = "coins_small", purchaseState = GooglePurchase.GooglePurchaseState.Refunded });
        Levels.Boot();
        AInAppPurchaseImpl store = InAppPurchaseManager.Implementation;
        List<InAppPurchaseManager.Product> products = null;
        string failed = null;
        store.ProductListReceivedEvent += list => products = list;
        store.PurchaseFailEvent += (error, item) => failed = item;
        // Payments are unavailable until billing setup completes within three steps.
        Assert.False(store.CanMakePayments());

        Engine.Step(3);

        Assert.True(store.CanMakePayments());
        InAppPurchaseManager.Product coins = Assert.Single(products);
        Assert.Equal(new[] { "500 Coins", "0.99", "A bag of coins", "coins_small" }, new[] { coins.title, coins.price, coins.description, coins.productIdentifier });
        Assert.False(coins.enabled);
        Assert.Contains("tokens_small", InAppPurchaseManager.AlreadyBoughtItems);
        Assert.DoesNotContain("coins_small", InAppPurchaseManager.AlreadyBoughtItems);

        // Without purchasesSucceed set, the request fails and the failure event names the product.
        store.RequestBuy("coins_small", true);
        Engine.Step();
        Assert.Equal("coins_small", failed);
    }

    [Fact]
    public void APaidConsumableIsConsumedAfterThePurchase()
    {
        // With purchasesSucceed set, the buy succeeds on the next step and leaves one purchase
        // record; since it was requested as a consumable, one more step consumes it and the list
        // empties.
        GoogleIAB.products.Add(new GoogleSkuInfo { productId = "coins_small", title = "500 Coins", price = "0.99" });
        GoogleIAB.purchasesSucceed = true;
        Boot();
        AInAppPurchaseImpl store = InAppPurchaseManager.Implementation;
        string bought = null;
        store.PurchaseSuccessfulEvent += item => bought = item;

        store.RequestBuy("coins_small", true);
        Engine.Step();
        Assert.Equal("coins_small", bought);
        Assert.Single(GoogleIAB.purchases);

        Engine.Step();
        Assert.Empty(GoogleIAB.purchases);
    }
}

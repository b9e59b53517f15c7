// Bingo: shoot with a saved bullet, the draw, the coins a line pays, reload, an ad for a bullet.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BingoTests : GameTest
{
	/// <summary>
	/// Numbers of card 1 in square order. A drawn number is turned into its square with
	/// Array.IndexOf, so a drawn 8 marks square 3.
	/// </summary>
	static readonly int[] card1 = { 2, 5, 7, 8, 3, 1, 9, 4, 6 };
	/// <summary>
	/// The eight lines of the 3×3 card by square index: three rows, three columns (0,3,6 and so on)
	/// and the two diagonals. The payout test counts how many of them are fully hit.
	/// </summary>
	static readonly int[][] lines = { new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 }, new[] { 1, 4, 7 }, new[] { 2, 5, 8 }, new[] { 0, 4, 8 }, new[] { 2, 4, 6 } };

	void Open(int bullets, string hits, int coins = 0)
	{
		// Saves card 1, the bullets, the hits as nine 0/1 characters (one per square in card
		// order) and the coins, all before the scene loads, so the board opens on that state.
		Saved(("BingoBullet", bullets), ("BingoCard", 1), ("HitBingoCard", hits), ("CoinCount", coins));
		Start();
		Do("click TitleController OnBingoButton", "wait 1");
	}

	/// <summary>
	/// Looked up again on each call, because the board object is gone after Close.
	/// </summary>
	static BingoBoard Board() => Commands.Find("BingoBoard").GetComponent<BingoBoard>();
	/// <summary>
	/// The drawn number as the board shows it after a shot.
	/// </summary>
	static int Drawn() => int.Parse(Board().m_HitBingoNoText.text);

	[Fact]
	public void ShootSpendsASavedBulletAndMarksTheDrawnSquare()
	{
		Open(2, "000000000");
		Do("click BingoBoard OnShotButton", "wait 2");
		int index = System.Array.IndexOf(card1, Drawn());
		Assert.Equal(1, ApplicationController.hitBingoCard[index]);
		// The saved hit string has a single 1 at the drawn square: for square 3 that is
		// "000100000", three zeros, the 1, then five zeros.
		Assert.Contains("HitBingoCard\tstring\t" + new string('0', index) + "1" + new string('0', 8 - index), SavedText());
		Assert.Contains("BingoBullet\tint\t1", SavedText());
		Assert.Contains("m_BingoBulletText: 1", Screen());
		Assert.True(Board().m_ReloadButtonObj.activeSelf);
		NoErrors();
	}

	// 3 hits pay 10000, 4 hits 3000, 5 hits 1000, two lines at once 30000; a line or a fifth hit gives a new card
	[Theory]
	[InlineData("110000000")]
	[InlineData("110100000")]
	[InlineData("011100100")]
	public void ALineOrAFifthHitEndsTheCardWithItsCoins(string hits)
	{
		Open(1, hits, 5);
		Do("click BingoBoard OnShotButton", "wait 3");
		// Hits as they stand after the draw: the saved ones plus the drawn square.
		var hit = hits.Select(c => c == '1').ToArray();
		hit[System.Array.IndexOf(card1, Drawn())] = true;
		int count = hit.Count(h => h), made = lines.Count(l => l.All(i => hit[i]));
		int coins = made == 0 ? 0 : count == 3 ? 10000 : count == 4 ? 3000 : made >= 2 ? 30000 : 1000;
		Assert.Equal(5 + coins, ApplicationController.coinCount);
		Assert.Contains("CoinCount\tint\t" + (5 + coins), SavedText());
		Assert.Contains("m_CoinText: " + (5 + coins), Screen());
		Assert.Equal(made >= 2, Board().m_MiracleObj.activeInHierarchy);
		bool newCard = made > 0 || count >= 5;
		// A new card shows as the saved hits being deleted and every square cleared.
		Assert.Equal(newCard, !PlayerPrefs.HasKey("HitBingoCard"));
		Assert.Equal(newCard ? 0 : count, ApplicationController.hitBingoCard.Sum());
		NoErrors();
	}

	[Fact]
	public void ReloadRebuildsTheCardWithoutStackingSquares()
	{
		Open(2, "100000000");
		Do("click BingoBoard OnShotButton", "wait 3", "click BingoBoard OnReloadButton", "wait 1");
		// Exactly nine direct children after Reload, so the rebuild does not add a second set of
		// squares.
		Assert.Equal(9, Board().m_BoardObj.GetComponentsInChildrenOf<BingoSquare>());
		Assert.True(Board().m_ShotButtonObj.activeSelf);
		// The squares showing a zombie match the number of hits held.
		Assert.Equal(ApplicationController.hitBingoCard.Sum(), Board().m_BoardObj.GetComponentsInChildrenOf<BingoSquare>(s => s.m_ZombieImageObj.activeSelf));
		NoErrors();
	}

	[Fact]
	public void AnAdGivesABulletOnlyWhenWatched()
	{
		Open(0, "000000000");
		Assert.True(Board().m_AdsButtonObj.activeSelf);
		Assert.False(Board().m_ShotButtonObj.activeSelf);
		// Sets what the next ad shown reports.
		Advertisement.nextResult = ShowResult.Skipped;
		Do("click BingoBoard OnAdsButton", "wait 2");
		Assert.Equal(0, ApplicationController.bingoBullet);
		Assert.True(Board().m_AdsButtonObj.activeSelf);	// another ad may be watched
		Advertisement.nextResult = ShowResult.Finished;
		Do("click BingoBoard OnAdsButton", "wait 2");
		Assert.Equal(1, ApplicationController.bingoBullet);
		Assert.Contains("BingoBullet\tint\t1", SavedText());
		Assert.True(Board().m_ShotButtonObj.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CloseUpdatesTheBadgeAndFreesThePanels()
	{
		Open(1, "000000000");
		Assert.True(Commands.Find("BingoBulletImage") != null);
		Do("click BingoBoard OnShotButton", "wait 2", "click BingoBoard OnCloseButton", "wait 1");
		Assert.Null(Commands.Find("BingoBoard"));
		Assert.Null(Commands.Find("BingoBulletImage"));
		// The title's player flick must still run once the board and its panels are gone.
		Do("flick SelectPlayerController left");
	}

	[Fact]
	public void BoardTextsFollowTheLanguage()
	{
		Saved(("Language", Const.Language.KOREAN), ("BingoBullet", 1));	// the Shot button shows
		Start();
		Do("click TitleController OnBingoButton", "wait 1");
		Assert.Contains("m_TitleLocalObj: 빙고 게임", Screen());
		Assert.Contains("m_ShotButtonTextLocalObj: 샷", Screen());
	}
}

static class Squares
{
	public static int GetComponentsInChildrenOf<T>(this GameObject go, System.Func<T, bool> which = null) where T : Component
	{
		int n = 0;
		// Counts only direct children of go, not deeper ones, that carry a T and pass which. With
		// which null, every such child counts.
		foreach (Transform c in go.transform) { var t = c.GetComponent<T>(); if (t != null && !t.Equals(null) && (which == null || which(t))) n++; }
		return n;
	}
}

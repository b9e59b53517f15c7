// The online ranking against the ranking server (dynalite on this machine): join, name entry, upload, rank and top list.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Each test drives the game with the host's commands from a saved state into the ranking boards.
/// It then checks the saved lines, the shown boards and the rows the ranking server sends back.
/// </summary>
public class RankingTests : GameTest
{
	// each test has its own empty server
	readonly System.Lazy<RankingServer> lazyServer = new System.Lazy<RankingServer>(() => new RankingServer());
	/// <summary>
	/// Reading this property for the first time starts the node process and blocks until its first
	/// output line gives the URL.
	/// </summary>
	RankingServer server => lazyServer.Value;
	/// <summary>
	/// The server is killed only if a test read it, so the server-down test, which never touches
	/// it, starts no node process at all.
	/// </summary>
	public override void Dispose() { if (lazyServer.IsValueCreated) server.Dispose(); base.Dispose(); }

	/// <summary>An Infinity game lost with no score: the result board offers the ranking for the saved best score.</summary>
	void ToResult(string url, params (string, object)[] saved)
	{
		// Builds the saved state from the defaults followed by the caller's pairs. For example,
		// the first test adds HelpTips "1100" after the default "1111", and BestRound 4 is the
		// round that shows up in every ranking row.
		Saved(new (string, object)[] { ("LevelInfinity", 2), ("HelpTips", "1111"), ("UpdateRanking", 1), ("BestRound", 4), ("BestHero", 2) }.Concat(saved).ToArray());
		Start(url);
		Do("click TitleController OnStartButton");
		// Polls in steps of 0.1 s of game time, at most 600 times (60 s), and then asserts so that
		// a timeout fails here with a clear cause.
		for (int i = 0; i < 600 && Commands.Find("rankingButtonObj") == null; i++) Do("wait 0.1");
		Assert.NotNull(Commands.Find("rankingButtonObj"));
	}

	/// <summary>
	/// Reads the score board's rows in child order. It throws a null reference if the board is not
	/// shown.
	/// </summary>
	static string[] Rows() => Commands.Find("ScoreRankingBoard").GetComponentsInChildrenRanks();

	[Fact]
	public void FirstTimeTheGuideLeadsToPrivacyJoinNameEntryAndTheUploadedRank()
	{
		// Worked example for HelpTips: "1100" becomes "1101" once the join guide shows, and "1111"
		// after joining.
		ToResult(server.url, ("HelpTips", "1100"), ("BestScore", 123457));
		Assert.NotNull(Commands.Find("JoinRankingBoard"));
		Assert.Contains("HelpTips\tstring\t1101", SavedText());
		Do("wait 1", "click JoinRankingBoard OnRankingButton", "wait 1");
		// The first line of Screen() lists the open boards, so this checks that the privacy board
		// is among them.
		Assert.Contains("PrivacyPolicyBoard", Screen().Split('\n')[0]);
		Do("click PrivacyPolicyBoard OnJoinButton", "wait 1");
		// Joining saves a fresh key of exactly 32 lowercase hex digits.
		Assert.Matches("UserKey\tstring\t[0-9a-f]{32}\n", SavedText());
		Assert.Contains("HelpTips\tstring\t1111", SavedText());
		// Types Z, E and D, then enters the name. The 3 s wait covers the upload and the fetch of
		// the rank.
		Do("click KeyZ OnInputButton", "click KeyE OnInputButton", "click KeyD OnInputButton", "click EntryNameBoard OnEntryButton", "wait 3");
		Assert.Contains("UserName\tstring\tZED", SavedText());
		Assert.Contains("UpdateRanking\tint\t0", SavedText());	// uploaded
		// The server is new and empty for each test, so the only score uploaded ranks first.
		Assert.Equal(1, AWSController.myScoreRank);
		// Each row reads rank 1, score 123457, round 4 from BestRound, and the typed name.
		Assert.Contains("1 123457 4 ZED", Rows());
		Assert.Contains("ScoreRankingBoard", Screen().Split('\n')[0]);
		NoErrors();
	}

	[Fact]
	public void TwoPlayersRankByScoreAndTheTopListComesBack()
	{
		// A preset UserName and UserKey skip the privacy and name boards, so the ranking button
		// goes straight to the upload.
		ToResult(server.url, ("BestScore", 900001), ("UserName", "ALICE"), ("UserKey", "alice"));
		Do("click ResultBoard OnRankingButton", "wait 3");
		// This restarts the game with a second player but keeps the same server. The server lives
		// for the whole test, so Alice's score is still there.
		ToResult(server.url, ("BestScore", 900000), ("UserName", "BOB"), ("UserKey", "bob"));
		Do("click ResultBoard OnRankingButton", "wait 3");
		// 900000 is one point below Alice's 900001, so Bob gets rank 2.
		Assert.Equal(2, AWSController.myScoreRank);
		var rows = Rows();
		// Compares positions in the board's child order; on failure the message lists every row.
		Assert.True(System.Array.IndexOf(rows, "1 900001 4 ALICE") < System.Array.IndexOf(rows, "2 900000 4 BOB"), string.Join(" | ", rows));
		// Alice's 900001 is the top score of the fetched list.
		Assert.Equal(900001, ApplicationController.topScore);
		NoErrors();
	}

	[Fact]
	public void PrivacyPolicyMoreInfoMailsSupportAndGoesBack()
	{
		// HelpTips "1101" means the join guide was seen but the player never joined, so the
		// ranking button opens the privacy board.
		ToResult(server.url, ("HelpTips", "1101"), ("BestScore", 10));
		Do("click ResultBoard OnRankingButton", "wait 1", "click PrivacyPolicyBoard OnMoreInfoButton", "wait 1", "click MoreInfoBoard OnMailButton");
		// The mail app is not opened here; its request shows up as an [OpenURL] line in the
		// engine's printed output.
		Assert.Contains(Engine.printed, l => l.StartsWith("[OpenURL] mailto:"));
		// The first close steps back from the more-info board to the privacy board; the second one
		// closes the ranking entirely.
		Do("click RankingBoard OnCloseButton", "wait 1");
		Assert.Contains("PrivacyPolicyBoard", Screen().Split('\n')[0]);
		Do("click RankingBoard OnCloseButton", "wait 1");
		Assert.Null(Commands.Find("RankingBoard"));
	}

	[Fact]
	public void NameEntryTakesEightLettersAndRefusesAnEmptyName()
	{
		// Without a saved UserName, the ranking button opens the name entry.
		ToResult(server.url, ("BestScore", 10));
		// Entering an empty name saves nothing.
		Do("click ResultBoard OnRankingButton", "wait 1", "click EntryNameBoard OnEntryButton", "wait 1");
		Assert.DoesNotContain("UserName", SavedText());
		// Ten A's are typed but only eight are kept. Then one back and a B give "AAAAAAAB".
		for (int i = 0; i < 10; i++) Do("click KeyA OnInputButton");
		Do("click KeyBack OnBackButton", "click KeyB OnInputButton");
		Assert.Equal("AAAAAAAB", Commands.Find("EntryNameBoard").GetComponent<EntryNameBoard>().m_EntryNameText.text);
		// Eight backs empty the name again, and the entry is refused a second time.
		for (int i = 0; i < 8; i++) Do("click KeyBack OnBackButton");
		Do("click EntryNameBoard OnEntryButton", "wait 1");
		Assert.DoesNotContain("UserName", SavedText());
	}

	[Fact]
	public void TheRankingOpensAgainChangesTheNameAndShares()
	{
		ToResult(server.url, ("BestScore", 777), ("UserName", "OLD"), ("UserKey", "changer"));
		// The first opening uploads the score and fetches the list.
		Do("click ResultBoard OnRankingButton", "wait 3", "click RankingBoard OnCloseButton", "wait 1");
		Assert.Null(Commands.Find("RankingBoard"));
		// There is no 3 s wait here: the board is filled from the list fetched the first time.
		Do("click ResultBoard OnRankingButton", "wait 1");	// from what was fetched
		Assert.Contains(Rows(), r => r.EndsWith("777 4 OLD"));
		// Three backs erase "OLD", then N and U spell the new name.
		Do("click ScoreRankingBoard OnChangeNameBoard", "wait 1", "click KeyBack OnBackButton", "click KeyBack OnBackButton",
			"click KeyBack OnBackButton", "click KeyN OnInputButton", "click KeyU OnInputButton", "click EntryNameBoard OnEntryButton", "wait 1");
		Assert.Contains("UserName\tstring\tNU", SavedText());
		// The same 777 score now shows under the new name.
		Assert.Contains(Rows(), r => r.EndsWith("777 4 NU"));
		Do("click ScoreRankingBoard OnShareButton", "wait 1", "click ShareBoard OnNativeShareButton", "wait 1");
		Assert.Contains(Engine.printed, l => l.Contains("777"));
		NoErrors();
	}

	[Fact]
	public void WithTheServerDownAnErrorDialogClosesTheRanking()
	{
		// No server from this test listens at this address, so the request fails.
		ToResult("http://127.0.0.1:9", ("BestScore", 50), ("UserName", "X"));
		Do("click ResultBoard OnRankingButton");
		// Polls up to 100 × 0.1 s for the error dialog to open.
		for (int i = 0; i < 100 && AndroidMessage.Open.Count == 0; i++) Do("wait 0.1");
		Assert.Contains(Engine.printed, l => l.Contains("Server connection error"));
		// "close" dismisses the dialog, which also takes the ranking board away.
		Do("close", "wait 0.5");
		Assert.Null(Commands.Find("RankingBoard"));
		Assert.Contains("UpdateRanking\tint\t1", SavedText());	// still to upload
	}
}

/// <summary>
/// Extension that turns a ranking board into comparable strings.
/// </summary>
static class RankRows
{
	// each shown row as "rank score round name"
	public static string[] GetComponentsInChildrenRanks(this GameObject board)
	{
		var rows = new System.Collections.Generic.List<string>();
		// Walks direct children only, in hierarchy order. This is the order the index comparison
		// in the two-player test relies on, and children without a RankObj are skipped.
		foreach (Transform c in board.transform) {
			var r = c.GetComponent<RankObj>();
			if (r != null) rows.Add(r.m_RankText.text + " " + r.m_ScoreText.text + " " + r.m_RoundText.text + " " + r.m_NameText.text);
		}
		return rows.ToArray();
	}
}

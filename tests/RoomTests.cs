/*
 * Exercises the room views of the game scene: turning between main views, entering and leaving sub
 * views, the warp list, code locks and using items. Each test builds a game with chosen flags
 * through TestHost and switches views with ChangeBG or button handlers. It reads the current view
 * back through m_quiz, casting it with View to call that view's click handler. Press, Seconds and
 * Shown turn lock input, waiting time and slot pictures into short calls, so each lock test enters
 * a code, waits, then checks the flag and the view it moves to.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = GlobalData.FLAG_ID;
using I = GameMainScene.ITEM_ID;

namespace Escape10A.Tests
{
	/// <summary>The rooms of the game scene: moving between views, code locks, using items.</summary>
	public class RoomTests
	{
		/// <summary>
		/// The cast throws InvalidCastException when the shown view is not a T, which catches a
		/// test that lands on another view.
		/// </summary>
		static T View<T>(GameMainScene game) where T : QuizBG => (T)game.m_quiz.GetBG();

		/// <summary>
		/// Clicks each slot number in order; a slot pressed n times advances n steps, so 0, 0, 1,
		/// 2, 2 moves slot 0 twice, slot 1 once and slot 2 twice.
		/// </summary>
		static void Press(Action<int> click, params int[] nos)
		{
			foreach (int no in nos)
			{
				click(no);
			}
		}

		/// <summary>
		/// Frames run at 60 per second and the cast truncates: 1.1 s gives 66 frames, 0.5 s gives
		/// 30 and 0.6 s gives 36.
		/// </summary>
		static void Seconds(float s) => Host.Frames((int)(s * 60));

		/// <summary>Index of the picture a code lock slot shows.</summary>
		static int Shown(GameObject slot) =>
			Enumerable.Range(0, slot.transform.childCount).Single(i => slot.transform.GetChild(i).gameObject.activeSelf);

		/// <summary>
		/// Returns one entry per child in child order, so the assertions cover the whole group.
		/// </summary>
		static Button[] Buttons(GameObject group) =>
			Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).GetComponent<Button>()).ToArray();

		[Fact]
		public void MainViewsGoRoundSubViewsGoBackAndHintViewsShowTheirHint()
		{
			GameMainScene game = TestHost.ToGame();
			// A new game starts on view 2 with the turn buttons shown and the back button hidden.
			Assert.Equal(2, game.m_quiz.GetBgNo());
			Assert.True(game.m_leftButton.activeSelf && game.m_rightButton.activeSelf);
			Assert.False(game.m_backButton.activeSelf);

			// With true the view goes from 2 to 28; false twice goes from 28 to 2 to 12, so the
			// main views form a ring.
			game.OnLRButtonClick(true);
			Assert.Equal(28, game.m_quiz.GetBgNo());
			game.OnLRButtonClick(false);
			game.OnLRButtonClick(false);
			Assert.Equal(12, game.m_quiz.GetBgNo());

			View<BG012>(game).OnClick(1);	// the desk
			Assert.Equal(14, game.m_quiz.GetBgNo());
			// Entering a sub view leaves only BG014 active and swaps the turn buttons for the back
			// button, which returns to 12.
			Assert.Equal(new[] { "BG014" }, game.m_quiz.m_bg.Where(v => v.gameObject.activeSelf).Select(v => v.name));
			Assert.False(game.m_leftButton.activeSelf || game.m_rightButton.activeSelf);
			Assert.True(game.m_backButton.activeSelf);
			game.OnBackButtonClick();
			Assert.Equal(12, game.m_quiz.GetBgNo());

			game.ChangeBG(8);	// a view with a hint
			game.OnClickHintButton();
			// Two frames let the hint window open before its text is read.
			Host.Frames(2);
			Assert.Equal(GlobalData.GetStringData("ST_HINT_001"), TestHost.Window().m_text.text);
		}

		[Fact]
		public void WarpListShowsTheAreasSeenAndLocksTheDoneOnes()
		{
			// With these two flags the first two warp groups show and the third is hidden; group
			// 0's buttons work and group 1's are disabled.
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_SCRIPT_003, F.FLAG_ID_BG062_CLEAR);
			game.OnWarpButton();
			Assert.True(game.m_warpBG.activeSelf);
			Assert.Equal(new[] { true, true, false }, game.m_warpButtonGroup.Select(g => g.activeSelf));
			Assert.Equal(680f, game.m_warpContent.sizeDelta.y);
			Assert.All(Buttons(game.m_warpButtonGroup[0]), b => Assert.True(b.interactable));
			Assert.All(Buttons(game.m_warpButtonGroup[1]), b => Assert.False(b.interactable));

			game.OnWarp(21);
			Assert.Equal(21, game.m_quiz.GetBgNo());
			Assert.False(game.m_warpBG.activeSelf);
		}

		[Fact]
		public void ImageLockOpensASecondAfterTheRightCodeOnly()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG014_SET_ITEM);
			game.ChangeBG(18);
			BG018 bg = View<BG018>(game);
			Press(bg.OnClick, 0, 0, 1, 2, 2);	// 2 1 2 0: wrong
			Assert.Equal(new[] { 2, 1, 2, 0 }, bg.m_img.Select(Shown));
			// The view stays 18 for two seconds, so a wrong code opens nothing.
			Seconds(2);
			Assert.Equal(18, game.m_quiz.GetBgNo());

			bg.OnClick(2);	// 2 1 3 0
			// The right code first shows m_clickNgObject; the flag is still unset after 0.5 s but
			// set after 1.1 s, when the view moves to 17 and the object hides.
			Assert.True(game.m_clickNgObject.activeSelf);
			Seconds(0.5f);
			Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG018_CLEAR));
			Seconds(0.6f);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG018_CLEAR));
			Assert.Equal(17, game.m_quiz.GetBgNo());
			Assert.False(game.m_clickNgObject.activeSelf);
		}

		[Fact]
		public void DigitLockStaysShutWithoutItsPrecondition()
		{
			GameMainScene game = TestHost.ToGame();	// BG009's door not opened yet
			game.ChangeBG(61);
			BG061 bg = View<BG061>(game);
			// Slot 0 once, slot 1 six times, slot 2 once and slot 3 four times put 1 6 1 4 on the
			// display; the flag stays unset and the view stays 61.
			Press(bg.OnClick, 0, 1, 1, 1, 1, 1, 1, 2, 3, 3, 3, 3);
			Assert.Equal(new[] { "1", "6", "1", "4" }, bg.m_text.Select(t => t.text));
			Seconds(2);
			Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG061_CLEAR));
			Assert.Equal(61, game.m_quiz.GetBgNo());
		}

		[Fact]
		public void LabelLockTakesTheWaterThingsAndOpens()
		{
			// These flags put the three water items in the list, and opening the lock takes all
			// three.
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_GLASS_WATER, F.FLAG_ID_BG021_ITEM2, F.FLAG_ID_BG051_ITEM, F.FLAG_ID_BG046_SET_ITEM);
			I[] water = { I.ITEM_ID_KABIN, I.ITEM_ID_POD, I.ITEM_ID_GLASS_WATER };
			Assert.All(water, i => Assert.NotNull(game.GetItemListObject((int)i)));
			game.ChangeBG(62);
			BG062 bg = View<BG062>(game);
			// Slot 1 three times and slot 2 twice give the shown values; after 1.1 s the flag is
			// set and the view moves to 25.
			Press(bg.OnClick, 1, 1, 1, 2, 2);
			Assert.Equal(new[] { "0.5", "1.7", "1.5" }, bg.m_text.Select(t => t.text));
			Seconds(1.1f);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG062_CLEAR));
			Assert.Equal(25, game.m_quiz.GetBgNo());
			Assert.All(water, i => Assert.Null(game.GetItemListObject((int)i)));
		}

		[Fact]
		public void SequenceLockWatchesTheLastEightPresses()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG002_SET_ITEM);
			game.ChangeBG(54);
			BG054 bg = View<BG054>(game);
			// These eight presses are wrong; the ninth shifts the window so the last eight open
			// the lock.
			Press(bg.OnClick, 0, 1, 1, 0, 1, 1, 0, 0);
			Seconds(2);
			Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG054_CLEAR));

			bg.OnClick(0);	// the last eight: 1 1 0 1 1 0 0 0
			Seconds(1.1f);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG054_CLEAR));
			Assert.Equal(53, game.m_quiz.GetBgNo());
		}

		[Fact]
		public void KeyOpensTheDoorAndIsSaved()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG029_ITEM, F.FLAG_ID_BG017_CENTER_ITEM);	// keys 2 and 1
			// From view 2, false leads to 12, and the desk's first target leads to the door view.
			game.OnLRButtonClick(false);
			View<BG012>(game).OnClick(0);
			BG013 door = View<BG013>(game);

			// Key 1 on this door shows info text ST_INFO_105 and leaves the flag unset.
			game.GetItemListObject((int)I.ITEM_ID_KEY1).OnClick();
			door.OnClick();
			Assert.Equal(GlobalData.GetStringData("ST_INFO_105"), game.m_infoText.text);
			Assert.False(GlobalData.IsFlag(F.FLAG_ID_BG013_SET_ITEM));

			game.GetItemListObject((int)I.ITEM_ID_KEY2).OnClick();
			Assert.Equal(I.ITEM_ID_KEY2, game.GetSelectItem());
			door.OnClick();
			Assert.True(game.m_clickNgObject.activeSelf);
			Assert.True(Host.RunUntil(() => GlobalData.IsFlag(F.FLAG_ID_BG012_CLEAR)));	// then BG012's door opens
			// Two more frames let the key use finish: view back to 12, key 2 gone, nothing
			// selected, input unblocked and save.bin equal to the current save bytes.
			Host.Frames(2);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG013_SET_ITEM));
			Assert.Equal(12, game.m_quiz.GetBgNo());
			Assert.Null(game.GetItemListObject((int)I.ITEM_ID_KEY2));
			Assert.Equal(I.ITEM_ID_NON, game.GetSelectItem());
			Assert.False(game.m_clickNgObject.activeSelf);
			Assert.Equal(GlobalData.GetSaveBin(), TestHost.ReadFile("save.bin"));
		}

		[Fact]
		public void TurningTheTvOnResetsTheBoxLock()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG025_TOP_ITEM, F.FLAG_ID_DENCHI_SET);	// the remote control, batteries in
			game.ChangeBG(30);
			BG030 box = View<BG030>(game);
			Press(box.OnClick, 1, 1, 2, 3, 3, 3);	// 0 2 1 3: right, but the TV is off
			Seconds(1.1f);
			Assert.Equal(30, game.m_quiz.GetBgNo());

			// The remote control on view 5 turns the TV on and is used up.
			game.ChangeBG(5);
			game.GetItemListObject((int)I.ITEM_ID_REMOCON).OnClick();
			View<BG005>(game).OnClick();
			Assert.True(View<BG005>(game).m_tv.activeSelf);
			Assert.Null(game.GetItemListObject((int)I.ITEM_ID_REMOCON));

			game.ChangeBG(30);
			// Back on view 30 every slot is reset to picture 0, and the same presses now open the
			// lock and move to 29.
			Assert.Equal(new[] { 0, 0, 0, 0 }, box.m_img.Select(Shown));
			Press(box.OnClick, 1, 1, 2, 3, 3, 3);
			Seconds(1.1f);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG030_CLEAR));
			Assert.Equal(29, game.m_quiz.GetBgNo());
		}
	}
}

/*
 * Plays through drawers, pick-ups and item combining on a GameMainScene booted by TestHost with
 * chosen flags. After each step it checks the open or shut views, the flags, the item list, the
 * card count, the detail window and the save file. The helpers read the current view as a given BG
 * class, list the held items in order, open an item's detail view with two taps, and tap that view
 * to combine it with the selected item. Several tests prove that a step changes nothing by
 * comparing GetSaveBin before and after.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Escape10A.Example;
using F = GlobalData.FLAG_ID;
using I = GameMainScene.ITEM_ID;

namespace Escape10A.Tests
{
	/// <summary>Drawers and pick-ups (HikidashiData), the detail window and combining items on it.</summary>
	public class DrawerTests
	{
		static T View<T>(GameMainScene game) where T : QuizBG => (T)game.m_quiz.GetBG();

		/// <summary>
		/// Item ids in list order, with empty slots (ITEM_ID_NON) left out.
		/// </summary>
		static I[] Items(GameMainScene game) =>
			game.m_itemList.m_itemObject.Select(o => (I)o.GetId()).Where(i => i != I.ITEM_ID_NON).ToArray();

		/// <summary>Tap a list item twice: select it, then open its detail view (fully in).</summary>
		static void OpenDetail(GameMainScene game, I item)
		{
			game.GetItemListObject((int)item).OnClick();
			game.GetItemListObject((int)item).OnClick();
			Assert.True(Host.RunUntil(() => game.IsDetailWindow()));
		}

		/// <summary>Tap the item view the detail window shows.</summary>
		static void TapDetail(GameMainScene game)
		{
			Transform views = game.m_detailWindow.m_itemParent.transform;
			// Detail views sit under m_itemParent in item id order starting from 1, so the view of
			// id n is child n - 1.
			views.GetChild(game.GetDetailWindowItemId() - 1).GetComponent<ItemDetailObject>().OnClick();
		}

		/// <summary>
		/// For example, Info(6) reads the string ST_INFO_006.
		/// </summary>
		static string Info(int no) => GlobalData.GetStringData("ST_INFO_" + no.ToString("000"));

		[Fact]
		public void LockedDrawerGoesToItsPuzzleAndOpensByItselfOnceAfterIt()
		{
			GameMainScene game = TestHost.ToGame();
			game.ChangeBG(17);
			BG017 chest = View<BG017>(game);
			chest.OnClick(0);	// the top drawer: locked
			Assert.Equal(20, game.m_quiz.GetBgNo());

			BG020 puzzle = View<BG020>(game);
			// Index n is clicked n + 1 times, matching the digits 1 2 3, with the untouched fourth
			// digit at 0.
			foreach (int no in new[] { 0, 1, 1, 2, 2, 2 })	// 1 2 3 0
			{
				puzzle.OnClick(no);
			}
			Assert.True(Host.RunUntil(() => game.m_quiz.GetBgNo() == 17));
			Host.Frames(2);
			Assert.True(chest.m_hikidashi[0].activeSelf);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG017_TOP_OPEN));
			// Solving stores the open flag and writes the save file at once, byte for byte the
			// current image.
			Assert.Equal(GlobalData.GetSaveBin(), TestHost.ReadFile("save.bin"));

			game.OnBackButtonClick();
			game.ChangeBG(17);
			Host.Frames(2);
			Assert.False(chest.m_hikidashi[0].activeSelf);	// once only: shut on the next visit
		}

		[Fact]
		public void DrawerOpensGivesItsItemWithTheDetailViewAndShuts()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG017_TOP_OPEN);
			game.ChangeBG(17);
			BG017 chest = View<BG017>(game);
			chest.OnClick(0);
			Assert.True(chest.m_hikidashi[0].activeSelf && chest.m_hikidashiItem[0].activeSelf);

			// The second click on the open drawer takes its item. Later clicks only open and shut
			// the empty drawer.
			chest.OnClick(0);	// take the switch
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG017_TOP_ITEM));
			Assert.False(chest.m_hikidashiItem[0].activeSelf);
			Assert.Equal(new[] { I.ITEM_ID_SWITCH }, Items(game));
			Assert.Equal((int)I.ITEM_ID_SWITCH, game.GetDetailWindowItemId());
			Assert.Equal(Info(6), game.m_infoText.text);
			Assert.True(Host.RunUntil(() => game.IsDetailWindow()));
			Assert.Equal(GlobalData.GetSaveBin(), TestHost.ReadFile("save.bin"));

			game.CloseDetailWindow();
			// Closing clears the info text at once, but the window finishes closing over following
			// frames, hence RunUntil.
			Assert.Equal("", game.m_infoText.text);
			Assert.True(Host.RunUntil(() => !game.IsDetailWindowOpen()));

			chest.OnClick(0);	// shut
			Assert.False(chest.m_hikidashi[0].activeSelf);
			chest.OnClick(0);	// open again: empty
			Assert.True(chest.m_hikidashi[0].activeSelf);
			Assert.False(chest.m_hikidashiItem[0].activeSelf);
			chest.OnClick(0);
			Assert.False(chest.m_hikidashi[0].activeSelf);
			Assert.Equal(new[] { I.ITEM_ID_SWITCH }, Items(game));
		}

		[Fact]
		public void CardIsCountedNotListedAndShowsNoView()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001);
			Assert.Equal("0", game.m_cardNumText.text);
			game.ChangeBG(49);
			BG049 shelf = View<BG049>(game);
			// The first click shows the pan and the second takes the card. A card raises the count
			// text but joins no list and opens no detail window.
			shelf.OnClick();
			Assert.True(shelf.m_pan.activeSelf);
			shelf.OnClick();
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG049_ITEM));
			Assert.False(shelf.m_card.activeSelf);
			Assert.Equal("1", game.m_cardNumText.text);
			Assert.Empty(Items(game));
			Assert.False(game.IsDetailWindowOpen());
		}

		[Fact]
		public void SecondRoundDrawerGoesToItsPuzzleAndGivesACardAfterIt()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001);
			game.ChangeBG(17);
			BG017 chest = View<BG017>(game);
			chest.OnClick(1);	// the centre drawer: locked
			// In the second round the centre drawer leads to background 68, whose view is a BG019.
			Assert.Equal(68, game.m_quiz.GetBgNo());

			BG019 puzzle = View<BG019>(game);
			foreach (int no in new[] { 0, 0, 0, 1, 1 })	// 3 2 0 0: wrong
			{
				puzzle.OnClick(no);
			}
			// A wrong code leaves the puzzle on 68 even after 90 frames. The digits are kept, so
			// one more click on index 2 makes the right code.
			Host.Frames(90);
			Assert.Equal(68, game.m_quiz.GetBgNo());
			puzzle.OnClick(2);	// 3 2 1 0
			Assert.True(Host.RunUntil(() => game.m_quiz.GetBgNo() == 17));
			Host.Frames(2);
			Assert.True(chest.m_hikidashi[1].activeSelf && chest.m_hikidashiCard.activeSelf);

			chest.OnClick(1);	// take the card
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_BG017_CENTER_ITEM2));
			Assert.Equal("1", game.m_cardNumText.text);
			Assert.Empty(Items(game));
		}

		[Fact]
		public void SecondRoundKitchenShowsOnlyTheDrawerOpenedLast()
		{
			// Both second-round open flags are set, yet only one drawer view shows at a time.
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001, F.FLAG_ID_BG044_TOP_L_OPEN2, F.FLAG_ID_BG044_BOTTOM_OPEN2);
			game.ChangeBG(44);
			BG044 kitchen = View<BG044>(game);
			kitchen.OnClick(2);	// the lower drawer
			Assert.True(kitchen.m_hikidashi2.activeSelf);
			kitchen.OnClick(0);	// then the top left: the lower one shuts
			Assert.True(kitchen.m_hikidashi[0].activeSelf);
			Assert.False(kitchen.m_hikidashi2.activeSelf);
		}

		[Fact]
		public void DrawerWithoutPuzzleStaysShutUntilItsFlag()
		{
			GameMainScene game = TestHost.ToGame();
			game.ChangeBG(40);
			BG040 bee = View<BG040>(game);
			// Without FLAG_ID_CLEAR the lid stays shut and no puzzle background opens.
			bee.OnClick(1);	// opens only after the clear
			Assert.False(bee.m_huta.activeSelf);
			Assert.Equal(40, game.m_quiz.GetBgNo());
		}

		[Fact]
		public void OvenOnlyShowsTheBookInside()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG044_OVEN_OPEN);
			game.ChangeBG(44);
			BG044 kitchen = View<BG044>(game);
			// The save image is taken before the clicks. The oven only shows the book in the
			// detail window, takes nothing and saves nothing.
			byte[] save = GlobalData.GetSaveBin();
			kitchen.OnClick(3);
			Assert.True(kitchen.m_hikidashi[3].activeSelf);
			kitchen.OnClick(3);
			kitchen.OnClick(3);
			Assert.True(kitchen.m_hikidashi[3].activeSelf);
			Assert.Equal((int)I.ITEM_ID_BOOK3, game.GetDetailWindowItemId());
			Assert.Equal(Info(16), game.m_infoText.text);
			Assert.Empty(Items(game));
			Assert.Equal(save, GlobalData.GetSaveBin());
		}

		[Fact]
		public void ShaftAndHandleMakeTheDriverAndAWrongPairDoesNothing()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG003_ITEM, F.FLAG_ID_BG017_BOTTOM_ITEM, F.FLAG_ID_BG025_CENTER_ITEM);
			OpenDetail(game, I.ITEM_ID_DRIVER_BOU);
			byte[] save = GlobalData.GetSaveBin();
			game.GetItemListObject((int)I.ITEM_ID_DENCHI).OnClick();
			// A pair that doesn't combine changes neither the list nor the save image.
			TapDetail(game);	// batteries on the shaft
			Assert.Equal(new[] { I.ITEM_ID_DRIVER_BOU, I.ITEM_ID_DRIVER_MOCHITE, I.ITEM_ID_DENCHI }, Items(game));
			Assert.Equal(save, GlobalData.GetSaveBin());

			game.GetItemListObject((int)I.ITEM_ID_DRIVER_MOCHITE).OnClick();
			TapDetail(game);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_DRIVER_GET));
			// Both parts leave the list and the driver is added at its end, after the batteries.
			// The selection is cleared and the detail window turns to the driver.
			Assert.Equal(new[] { I.ITEM_ID_DENCHI, I.ITEM_ID_DRIVER }, Items(game));
			Assert.Equal(I.ITEM_ID_NON, game.GetSelectItem());
			Assert.Equal((int)I.ITEM_ID_DRIVER, game.GetDetailWindowItemId());
			Assert.Equal(Info(9), game.m_infoText.text);
			Host.Frames(2);
			Assert.Equal(GlobalData.GetSaveBin(), TestHost.ReadFile("save.bin"));
		}

		[Theory]
		[InlineData(I.ITEM_ID_REMOCON, I.ITEM_ID_DENCHI), InlineData(I.ITEM_ID_DENCHI, I.ITEM_ID_REMOCON)]	// from either side
		public void BatteriesGoIntoTheRemoteControl(I view, I selected)
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG025_TOP_ITEM, F.FLAG_ID_BG025_CENTER_ITEM);
			// Either order works: the remote control stays with the batteries in it, and the
			// batteries leave the list.
			OpenDetail(game, view);
			game.GetItemListObject((int)selected).OnClick();
			TapDetail(game);
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_DENCHI_SET));
			Assert.Equal(new[] { I.ITEM_ID_REMOCON }, Items(game));
			Assert.Equal((int)I.ITEM_ID_REMOCON, game.GetDetailWindowItemId());
			Host.Frames(2);
			Assert.Equal(GlobalData.GetSaveBin(), TestHost.ReadFile("save.bin"));
		}

		[Fact]
		public void RestartGivesBackWhatWasTakenAndNotWhatWasUsed()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG003_OPEN, F.FLAG_ID_BG017_BOTTOM_ITEM, F.FLAG_ID_BG025_CENTER_ITEM);
			game.ChangeBG(3);
			View<BG003>(game).OnClick();
			View<BG003>(game).OnClick();	// the shaft
			Assert.True(Host.RunUntil(() => game.IsDetailWindow()));
			game.GetItemListObject((int)I.ITEM_ID_DRIVER_MOCHITE).OnClick();
			TapDetail(game);
			Host.Frames(2);

			// Boots again from the file written during play. The shaft and handle that were used
			// up don't return, and the driver now comes before the batteries in the list.
			TitleScene title = TestHost.ToTitle(TestHost.ReadFile("save.bin"));
			title.OnStartClick();
			game = TestHost.WaitGame();
			Assert.Equal(new[] { I.ITEM_ID_DRIVER, I.ITEM_ID_DENCHI }, Items(game));
		}
	}
}

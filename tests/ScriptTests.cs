using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Escape10A.Example;
using F = GlobalData.FLAG_ID;

namespace Escape10A.Tests
{
	/// <summary>The scenario scripts in the game scene: playback, a choice, the text window, script functions,
	/// skipping, the ending and the cards' script.</summary>
	public class ScriptTests
	{
		/// <summary>
		/// False when there is no save file yet. Otherwise reads the flag's bit from the saved flag
		/// array.
		/// </summary>
		static bool Saved(F flag)
		{
			byte[] bin = TestHost.ReadFile("save.bin");
			SaveData save = bin == null ? null : SaveData.SaveDataFromByte(bin);
			return save != null && RenterixMain.GetBitArray(save.m_flag, (int)flag);
		}

		/// <summary>A first start: no opening seen yet (skip: the script-skip setting on).</summary>
		static GameMainScene NewGame(bool skip = false)
		{
			// Reset first so no flag from an earlier test counts as the opening already seen.
			TestHost.Reset();
			GlobalData.SetScriptSkip(skip);
			TestHost.ToTitle(GlobalData.GetSaveBin()).OnStartClick();
			return TestHost.WaitGame();
		}

		static float BlackAlpha()
		{
			// The fade image; alpha 1 means the screen is fully covered.
			return GameObject.Find("BOMat").GetComponent<Image>().color.a;
		}

		[Fact]
		public void OpeningPlaysToItsEnd_ThenFlagInfoPageAndSave()
		{
			GameMainScene game = NewGame();

			List<string> lines = ScriptPlayer.Play(game.m_script);

			Assert.Equal(new[]
			{
				"Yu: So this is the empty house everyone talks about.",
				"Yu: The toys and sweets are all still here, as if someone still lived in this house.",
				"Yu: What? The door just closed!?",
				"I am locked in...",
				"Yu: I have to find a way out of here!",
			}, lines);
			Assert.Equal(1f, BlackAlpha());	// the script ends blacked out
			// These run in order: the flag and the info page, then the save file, then the fade
			// back to alpha 0.
			Assert.True(Program.RunUntil(() => GlobalData.IsFlag(F.FLAG_ID_SCRIPT_001)));
			Assert.True(game.m_menu.m_infoBG.activeSelf);
			Assert.Equal(GlobalData.GetStringData("ST_MENU031"), game.m_menu.m_infoText.text);
			Assert.True(Program.RunUntil(() => Saved(F.FLAG_ID_SCRIPT_001)));
			Assert.True(Program.RunUntil(() => BlackAlpha() == 0f));
			// the mask is off again (function 23)
			Assert.False(game.m_scriptMaskBG.activeSelf);
			Assert.False(game.m_scriptMask.enabled);
		}

		[Fact]
		public void FridgeScriptChoiceJumpsToItsBranch()
		{
			GameMainScene game = TestHost.ToGame();
			game.ChangeBG(41);
			((BG041)game.m_quiz.GetBG()).OnClick(0);	// open the fridge

			// The second argument picks choice 0, "Eat".
			List<string> lines = ScriptPlayer.Play(game.m_script, 0);

			Assert.Equal(new[] { "Eat", "Leave it" }, System.Array.ConvertAll(game.m_script.m_selectButton.m_buttonText, t => t.text));
			Assert.Equal(new[]
			{
				"Yu: There is still food in the fridge...",
				"Yu: I'm hungry. Shall I eat something?",
				"Yu: ...No, I shouldn't eat someone else's food.",	// "Eat", then past the other branch
			}, lines);
			Assert.True(Program.RunUntil(() => Saved(F.FLAG_ID_SCRIPT_004)));
		}

		[Fact]
		public void TextWindowTypesWrapsKeepsPunctuationPlacesRubyAndScrolls()
		{
			GameMainScene game = TestHost.ToGame();
			RenterixText window = game.m_script.m_windowText;
			Text[] main = window.m_mainText;
			string first = new string('あ', 29) + "い。";	// 31 characters: the full stop stays on the line

			window.SetText(first + "ここに<ruby=かんじ>漢字</ruby>がある。\n二つめの段落。\n四行目。");

			// 30 frames is 0.5 s, about ten characters at 0.05 s each. Only a non-empty,
			// unfinished first line is required.
			Program.Frames(30);	// typewriter: one character each 0.05 s
			Assert.InRange(main[0].text.Length, 1, 30);
			Assert.Equal("", main[1].text);
			// OnClick returns false while text remains and true only once the window has reached
			// its end.
			Assert.False(window.OnClick());	// a tap shows the window's lines at once
			Program.Frames(1);
			// The full stop stays with the 31-character first line instead of starting the second.
			Assert.Equal(new[] { first, "ここに漢字がある。", "二つめの段落。" }, System.Array.ConvertAll(main, t => t.text));
			// ruby centred over 漢字 (characters 3-4 at 16 px, ruby 8 px): six 8 px spaces, then the ruby
			Assert.Equal("　　　　　　かんじ", window.m_rubyText[1].text);
			Assert.False(window.IsEnd());

			Assert.False(window.OnClick());	// the fourth line scrolls the window up and types from its first character
			Program.Frames(15);
			Assert.Equal(new[] { "ここに漢字がある。", "二つめの段落。", "四行目。" }, System.Array.ConvertAll(main, t => t.text));
			Assert.Equal("　　　　　　かんじ", window.m_rubyText[0].text);
			Assert.True(window.IsEnd());
			Assert.True(window.OnClick());

			// while typing, open tags are closed innermost first
			window.SetText("<b><i>赤い</i></b>");
			Assert.True(Program.RunUntil(() => main[0].text != ""));
			// Typing has reached only 赤, so the open tags are closed in reverse: </i> first, then
			// </b>.
			Assert.Equal("<b><i>赤</i></b>", main[0].text);
		}

		[Fact]
		public void FadeOutAfterAFadeOutTakesItsTimeAndEndsCovered()
		{
			GameMainScene game = TestHost.ToGame();
			game.StartBlackOut(0.5f);
			Assert.True(Program.RunUntil(game.CheckBWOIEnd));
			game.StartWhiteOut(0.5f);
			// A second fade must not count as ended just because the first one has.
			Assert.False(game.CheckBWOIEnd());
			Assert.True(Program.RunUntil(game.CheckBWOIEnd));
			Assert.Equal(Color.white, GameObject.Find("BOMat").GetComponent<Image>().color);
		}

		[Fact]
		public void ScriptFunctionsGoOnOrWait_TheMaskHoldsTheScriptUntilItsAnimationEnds()
		{
			GameMainScene game = NewGame();
			// Mask animations take 2 s under the test host.
			Host.AnimatorClipLength = 2f;
			RenterixScript script = game.m_script;
			Image chara = ((AllatroChara)game.m_chara[0]).m_image[0];
			// function 19 (go on): the character shows at alpha 0 and fades in while the script goes on
			Program.RunUntil(() => !script.IsStop());
			Program.RunUntil(() => chara.gameObject.activeSelf);
			Assert.InRange(chara.color.a, 0f, 0.5f);
			string line = "";
			// Three lines, each tapped to go on; the character's fade-in keeps running meanwhile.
			for (int i = 0; i < 3; i++)
			{
				line = ScriptPlayer.NextLine(script, line);
				script.TouchFunc();
			}
			Assert.Equal(1f, chara.color.a);
			Assert.Equal("Yu: What? The door just closed!?", line);
			Assert.True(game.m_scriptBg[1].activeSelf);	// BG node 101
			Assert.Equal((int)GLOBAL_SE_DEFINE.GLOBAL_SE_DOOR_OPEN_NO, TestHost.MainScene().GetSeNo());	// function 7: go on

			Program.Frames(90);	// function 22 answers "wait" while the mask animates (2 s)
			Assert.True(game.m_scriptMaskBG.activeSelf && game.m_scriptMask.enabled);
			Assert.Equal(line, ScriptPlayer.Line(script));
			Assert.Equal("I am locked in...", ScriptPlayer.NextLine(script, line));
			Assert.True(script.GetComponent<Animator>().GetCurrentAnimatorStateInfo(1).normalizedTime >= 1f);
		}

		[Fact]
		public void AfterTheClearScript7AsksForAReview_ThenJumpsPastItOnceSeen()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_CLEAR);
			PurposeWindow window = TestHost.Window();

			// Script 7 plays three lines before the review window.
			Assert.Equal(3, ScriptPlayer.Play(game.m_script).Count);
			Assert.True(window.m_window.activeSelf);
			Assert.Equal(GlobalData.GetStringData("ST_GAME001"), window.m_text.text);
			Assert.True(Program.RunUntil(() => Saved(F.FLAG_ID_SCRIPT_SP_001)));
			window.OnButtonClick(0);
			Program.Frames(2);
			// The store page opened is the last URL, and it names the app.
			Assert.Contains("Escape10A", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);

			// function 9 returns its jump label now that the request was made
			game.StartScript(7);
			Assert.Equal(new[] { "Congratulations on your escape!", "Eleven answer cards are hidden somewhere in the rooms." },
				ScriptPlayer.Play(game.m_script));
			Program.Frames(2);
			Assert.False(window.m_window.activeSelf);
		}

		[Fact]
		public void ScriptSkipButtonRunsTheScriptToItsEndWithoutTaps()
		{
			GameMainScene game = NewGame();
			Program.RunUntil(() => !game.m_script.IsStop());

			game.OnScriptSkip();

			// Up to 600 frames without any tap.
			Assert.True(Program.RunUntil(() => GlobalData.IsFlag(F.FLAG_ID_SCRIPT_001), 600));
			Assert.True(game.m_menu.m_infoBG.activeSelf);
			Assert.NotEqual((int)GLOBAL_SE_DEFINE.GLOBAL_SE_PAGE_NO, TestHost.MainScene().GetSeNo());	// no page sound
		}

		[Fact]
		public void ScriptSkipSettingPassesTheOpeningAtOnce()
		{
			GameMainScene game = NewGame(true);

			// Within five frames: the skip setting does not play the opening line by line.
			Assert.True(Program.RunUntil(() => GlobalData.IsFlag(F.FLAG_ID_SCRIPT_001), 5));
			Assert.True(game.m_menu.m_infoBG.activeSelf);
			Assert.True(game.m_script.IsStop());
			// No line is left in the window.
			Assert.Equal("", ScriptPlayer.Line(game.m_script));
		}

		[Fact]
		public void EndingScriptAfterTheLastDoorSetsClearSavesAndReturnsToTitle()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_BG033_CLEAR2);
			game.ChangeBG(33);
			((BG033)game.m_quiz.GetBG()).OnClick(1);	// through the opened wooden door

			Assert.Equal(new[] { "Yu: Daylight...!", "Yu: I'm finally out. I'm never going near that house again." },
				ScriptPlayer.Play(game.m_script));
			Assert.True(Program.RunUntil(() => Program.CurrentScene() == "TitleScene"));
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_CLEAR));
			Assert.True(Saved(F.FLAG_ID_CLEAR));
		}

		[Fact]
		public void EleventhCardStartsScript8()
		{
			GameMainScene game = TestHost.ToGame(F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001, F.FLAG_ID_SCRIPT_004,
				F.FLAG_ID_BG016_ITEM, F.FLAG_ID_BG049_ITEM, F.FLAG_ID_BG017_CENTER_ITEM2, F.FLAG_ID_BG003_ITEM2,
				F.FLAG_ID_BG025_TOP_ITEM2, F.FLAG_ID_BG025_CENTER_ITEM2, F.FLAG_ID_BG029_ITEM2,
				F.FLAG_ID_BG044_BOTTOM_ITEM2, F.FLAG_ID_BG044_TOP_L_ITEM2, F.FLAG_ID_BG055_ITEM2);
			// Ten cards are held, so the fridge card is the eleventh.
			Assert.Equal("10", game.m_cardNumText.text);
			game.ChangeBG(41);
			((BG041)game.m_quiz.GetBG()).OnClick(0);
			((BG041)game.m_quiz.GetBG()).OnClick(1);	// the card in the fridge

			Assert.Equal(new[] { "Yu: I have all eleven cards!", "Yu: I think every mystery of this house is solved now." },
				ScriptPlayer.Play(game.m_script));
			Assert.True(Program.RunUntil(() => Saved(F.FLAG_ID_SCRIPT_SP_002)));
		}
	}
}

/*
 * Drives the game scene through its menu, memo pad and answer screen as a player would, then
 * checks the scene's fields, the global settings and the files the game writes. Each test gets a
 * scene from TestHost and acts on it through button handlers or simulated mouse and finger input.
 * It then lets frames pass with Program so deferred work such as saving can run. Drag and Pixel
 * share the pad's geometry: Drag turns pad fractions into screen positions, and Pixel turns the
 * same fractions into an index into a page buffer, so a stroke drawn by one can be checked by the
 * other.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Escape10A.Example;
using F = GlobalData.FLAG_ID;

namespace Escape10A.Tests
{
	public class MenuMemoAnswerTests
	{
		/// <summary>
		/// One OnLangClick switches the language to this value, as the saved setting and the
		/// Japanese texts below check.
		/// </summary>
		const RenterixLanguage.RENTERIX_LANGUAGE JA = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA;

		[Fact]
		public void MenuSettings_AppliedAtOnceSavedAndAppliedByTheNextBoot()
		{
			GameMainScene game = TestHost.ToGame();
			Menu menu = game.m_menu;
			game.MenuButtonClick();
			Assert.True(menu.m_menuBG.activeSelf);
			Assert.Equal("BGM ON", menu.m_bgmText.text);

			// Each handler changes one setting once; the checks that follow expect BGM and SE off,
			// 30 FPS with a vSyncCount of 2, script skip on and Japanese text.
			menu.OnBGMClick();
			menu.OnSEClick();
			menu.OnFpsClick();
			menu.OnSkipClick();
			menu.OnLangClick();
			Program.Frames(2);

			// applied at once
			Assert.Equal(0f, TestHost.MainScene().m_bgmSource.volume);
			Assert.False(TestHost.MainScene().SEPlay((int)GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
			Assert.Equal(2, QualitySettings.vSyncCount);
			Assert.True(GlobalData.IsScriptSkip());
			Assert.Equal("はい", GlobalData.GetStringData("ST_YES"));
			Assert.Equal("BGM オフ", menu.m_bgmText.text);
			Assert.Equal("30 FPS", menu.m_fpsText.text);
			Assert.Equal("日本語", menu.m_langText.text);
			menu.OnCloseClick();
			Assert.False(menu.m_menuBG.activeSelf);

			// saved
			byte[] save = TestHost.ReadFile("save.bin");
			// The bytes written to save.bin are parsed back, so the check covers what a later boot
			// reads; m_fps 1 is the stored value asserted for the 30 FPS choice made above.
			SaveData saved = SaveData.SaveDataFromByte(save);
			Assert.False(saved.m_bgm);
			Assert.False(saved.m_se);
			Assert.Equal(1, saved.m_fps);
			Assert.True(saved.m_scriptSkip);
			Assert.Equal(JA, saved.m_lang);

			// a new boot applies them
			TestHost.ToTitle(save);
			Assert.Equal(0f, TestHost.MainScene().m_bgmSource.volume);
			Assert.False(TestHost.MainScene().SEPlay((int)GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
			Assert.Equal(2, QualitySettings.vSyncCount);
			Assert.True(GlobalData.IsScriptSkip());
			Assert.Equal("はじめる", Program.TextOf("StartText"));
		}

		[Fact]
		public void HowToPage_OpensWhenTheOpeningEndsAndATapClosesIt()
		{
			TestHost.Reset();
			GlobalData.SetScriptSkip(true);	// the opening (script 1) ends at once
			// GetSaveBin gives the bytes of the global state just reset, so the title boots as a
			// first start with only the skip setting changed.
			TestHost.ToTitle(GlobalData.GetSaveBin()).OnStartClick();
			Menu menu = TestHost.WaitGame().m_menu;
			// RunUntil's result is asserted, so a page that never opens fails the test.
			Assert.True(Program.RunUntil(() => menu.m_infoBG.activeSelf));
			Assert.True(GlobalData.IsFlag(F.FLAG_ID_SCRIPT_001));
			Assert.Equal(GlobalData.GetStringData("ST_MENU031"), menu.m_infoText.text);
			menu.OnInfoCloseClick();
			Assert.False(menu.m_infoBG.activeSelf);
		}

		/// <summary>Drags the mouse or a finger over the memo pad: from / to in pad fractions (-0.5..0.5 from its centre),
		/// on the test screen (1080x1920), twice the design (540x960).</summary>
		static void Drag(Memo memo, Vector2 from, Vector2 to, bool finger = false)
		{
			// Centre is in design coordinates and size is the pad's sizeDelta, so a fraction f
			// maps to centre + f*size, doubled for the test screen. For example, from (0,-0.25) to
			// (0,0.25) the middle sample i=2 gives f=(0,0), the pad's centre times two.
			Vector2 centre = RenterixTouch.ChangeGamePos(memo.m_drawImage.gameObject);
			Vector2 size = memo.m_drawImage.rectTransform.sizeDelta;
			// Five samples, i = 0..4, each in its own frame, give the stroke its in-between
			// points.
			for (int i = 0; i <= 4; i++)
			{
				Vector2 f = Vector2.Lerp(from, to, i / 4f);
				Vector2 pos = new Vector2(centre.x + f.x * size.x, centre.y + f.y * size.y) * 2;
				if (finger)
				{
					// Only the first sample begins the touch with finger id 0 and the rest move
					// it, so the pad sees one continuous stroke.
					Host.SetTouches(new Touch(0, pos, i == 0 ? TouchPhase.Began : TouchPhase.Moved));
				}
				else
				{
					Host.SetMouse(pos, true);
				}
				Host.Frame();
			}
			// Clearing the touches and releasing the mouse, then one more frame, ends the stroke
			// before the caller checks the pad.
			Host.SetTouches();
			Host.SetMouse(Vector3.zero, false);
			Host.Frame();
		}

		static int Pixel(float fx, float fy)
		{
			// Row-major index into a MEMO_WIDTH by MEMO_HEIGHT buffer: each fraction is shifted
			// from -0.5..0.5 to 0..1 and scaled, so Pixel(0, 0) is row (int)(0.5*MEMO_HEIGHT),
			// column (int)(0.5*MEMO_WIDTH). Fractions must stay below 0.5 to stay inside a row or
			// the buffer.
			return (int)((fy + 0.5f) * Memo.MEMO_HEIGHT) * Memo.MEMO_WIDTH + (int)((fx + 0.5f) * Memo.MEMO_WIDTH);
		}

		[Fact]
		public void MemoFingerStroke_DrawsOnThePadAndIsSaved()
		{
			GameMainScene game = TestHost.ToGame();
			Memo memo = game.m_memo;
			game.MemoButtonClick();
			// Nine Next clicks from page 1 reach the last page, whose buffer index is 9.
			for (int i = 0; i < 9; i++)
			{
				memo.OnNextClick();
			}
			Assert.Equal("10 / 10", memo.m_pageText.text);
			Drag(memo, new Vector2(0, -0.25f), new Vector2(0, 0.25f), true);
			// The vertical stroke runs through the centre, so the centre is black while a point a
			// quarter pad to the right stays white.
			Assert.Equal(Color.black, memo.GetBuffer(9)[Pixel(0, 0)]);
			Assert.Equal(Color.white, memo.GetBuffer(9)[Pixel(0.25f, 0)]);

			memo.OnCloseClick();
			// Closing the pad writes the memo files. Each pixel takes three bytes, so the centre's
			// first byte sits at Pixel*3 and black gives 0.
			Assert.True(Program.RunUntil(() => TestHost.ReadFile("memo9.bin") != null));
			Assert.Equal(0, TestHost.ReadFile("memo9.bin")[Pixel(0, 0) * 3]);
		}

		[Fact]
		public void MemoStroke_SurvivesLeavingToTitleAndStartingAgain()
		{
			GameMainScene game = TestHost.ToGame();
			Memo memo = game.m_memo;
			game.MemoButtonClick();
			Assert.True(memo.m_memoBG.activeSelf);
			// Prev on the first page does not wrap, so one Next lands on page 2, buffer 1.
			memo.OnPrevClick();	// stays on the first page
			memo.OnNextClick();
			Assert.Equal("2 / 10", memo.m_pageText.text);
			Drag(memo, new Vector2(-0.25f, 0), new Vector2(0.25f, 0));
			// The stroke shows on the displayed texture and in page 2's buffer; a point above the
			// horizontal stroke and the untouched first page stay white.
			Assert.Equal(Color.black, ((Texture2D)memo.m_drawImage.texture).GetPixels()[Pixel(0, 0)]);
			Assert.Equal(Color.white, memo.GetBuffer(1)[Pixel(0, 0.25f)]);
			Assert.Equal(Color.white, memo.GetBuffer(0)[Pixel(0, 0)]);

			memo.OnCloseClick();
			// Once memo9.bin exists, page 2's file is checked for three bytes per pixel.
			Assert.True(Program.RunUntil(() => TestHost.ReadFile("memo9.bin") != null));
			Assert.Equal(Memo.MEMO_WIDTH * Memo.MEMO_HEIGHT * 3, TestHost.ReadFile("memo1.bin").Length);

			// to the title from the menu, then the game again
			game.MenuButtonClick();
			game.m_menu.OnTitleClick();
			TitleScene title = Program.WaitScene<TitleScene>("TitleScene");
			title.OnStartClick();
			game = TestHost.WaitGame();

			// The new game scene reloads page 2: points on the stroke left and right of centre are
			// black, a point off it is white.
			Color[] page = game.m_memo.GetBuffer(1);
			Assert.Equal(Color.black, page[Pixel(-0.2f, 0)]);
			Assert.Equal(Color.black, page[Pixel(0.2f, 0)]);
			Assert.Equal(Color.white, page[Pixel(0, 0.25f)]);
			Assert.Equal(Color.white, game.m_memo.GetBuffer(0)[Pixel(0, 0)]);
		}

		/// <summary>The step page and tab shown on the answer screen ("Page3/Kind0").</summary>
		static string Shown(Answer answer)
		{
			// Child 0 of m_subParent is the answer set shown, Answer1 or Answer2; its children are
			// pages, and the first three children of a page are its tabs.
			Transform sub = answer.m_subParent.GetChild(0);
			for (int p = 0; p < sub.childCount; p++)
			{
				Transform page = sub.GetChild(p);
				// The loop condition skips inactive pages, so only the first active tab of the
				// first active page is reported; an empty string means nothing is shown.
				for (int k = 0; page.gameObject.activeSelf && k < 3; k++)
				{
					if (page.GetChild(k).gameObject.activeSelf)
					{
						return page.name + "/" + page.GetChild(k).name;
					}
				}
			}
			return "";
		}

		[Theory]
		[InlineData(false, F.FLAG_ID_BG003_ITEM, F.FLAG_ID_BG017_TOP_ITEM, "ST_ANSWER1_")]
		[InlineData(true, F.FLAG_ID_BG003_ITEM2, F.FLAG_ID_BG017_CENTER_ITEM2, "ST_ANSWER2_")]
		public void AnswerScreen_ShowsThePageOfTheNextStep(bool clear, F step1, F step2, string textId)
		{
			// After the clear, with the script flag that follows it, the second answer set and the
			// ST_ANSWER2_ texts are expected; otherwise the first set.
			GameMainScene game = clear ? TestHost.ToGame(F.FLAG_ID_CLEAR, F.FLAG_ID_SCRIPT_SP_001, step1) : TestHost.ToGame(step1);
			game.MenuButtonClick();
			game.m_menu.OnAnswerClick();
			Program.Frames(1);
			Answer answer = game.m_answer;
			Assert.True(answer.gameObject.activeInHierarchy);
			Assert.Equal(clear ? "Answer2" : "Answer1", answer.m_subParent.GetChild(0).name);
			Assert.Equal("Page1/Kind0", Shown(answer));
			Assert.Equal(GlobalData.GetStringData("ST_ANSWER_INDEX_001"), answer.m_kindText[0].text);

			// the answer tab: its text
			answer.OnTagClikc(2);
			Assert.Equal("Page1/Kind2", Shown(answer));
			Assert.True(answer.m_drawBG[2].activeSelf);
			// The path goes from the set to its second child, then to tab 2 and its first child,
			// the Text whose string id ends in 006.
			Text text = answer.m_subParent.GetChild(0).GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>();
			Assert.Equal(GlobalData.GetStringData(textId + "006"), text.text);

			// one step further: the next page, from the first tab
			game.m_menu.OnAnswerCloseClick();
			// Setting the next step's flag while the screen is closed moves it to the following
			// page, and reopening starts from tab 0.
			GlobalData.SetFlag(step2);
			game.m_menu.OnAnswerClick();
			Assert.Equal("Page2/Kind0", Shown(answer));
			Assert.True(answer.m_drawBG[0].activeSelf);
		}
	}
}

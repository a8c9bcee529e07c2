/*
 * Boots the game through TestHost with no save, with a broken save or with a saved image, and
 * checks what the title and GlobalData show after each. The tests also cover the credits screen,
 * the save image's round trip and rejection, and the string table for each language. Engine state
 * is shared, so each test starts from a TestHost reset or boot.
 */
using UnityEngine;
using Xunit;
using Escape10A.Example;

namespace Escape10A.Tests
{
	public class BootTests
	{
		const RenterixLanguage.RENTERIX_LANGUAGE JA = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_JA;
		const RenterixLanguage.RENTERIX_LANGUAGE EN = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN;

		[Fact]
		public void BootWithoutSaveFile_AppliesDefaultsAndOpensTitle()
		{
			TestHost.ToTitle();

			Assert.Equal("Start", Program.TextOf("StartText"));
			Assert.Equal("Credits", Program.TextOf("CreditText"));
			Assert.True(GlobalData.GetBGM());
			Assert.True(GlobalData.GetSE());
			Assert.False(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001));
			// vSyncCount is the fps setting plus one. The default 0 gives 1 here, and setting 2 in
			// a later test gives 3, which the menu labels 60 / 3 = 20 FPS.
			Assert.Equal(1, QualitySettings.vSyncCount);
			Assert.Equal((int)ParentScene.BGM_NO.BGM_TITLE, TestHost.MainScene().GetBgmNo());
			// SEPlay answers true with SE on by default, and false in the saved-settings test
			// where SE is off.
			Assert.True(TestHost.MainScene().SEPlay((int)GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
		}

		[Fact]
		public void BootWithCorruptSave_ShowsWindowAndSavesDefaultsOnOk()
		{
			TestHost.Boot(new byte[] { 1, 2, 3, 4, 5 });
			PurposeWindow window = TestHost.Window();
			// Five bytes can't be read as a save, so boot stops at the window with the ST_BOOT001
			// text and an OK button.
			Assert.True(Program.RunUntil(() => window.m_window.activeSelf));
			Assert.Equal(GlobalData.GetStringData("ST_BOOT001"), window.m_text.text);
			Assert.True(window.m_okButton.activeSelf);

			// nothing goes on until OK
			Program.Frames(120);
			Assert.Equal("BootScene", Program.CurrentScene());

			window.OnButtonClick(0);
			Program.WaitScene<TitleScene>("TitleScene");
			Assert.False(window.m_window.activeSelf);
			// After OK the defaults are written back, so save.bin now parses and BGM is on.
			SaveData saved = SaveData.SaveDataFromByte(TestHost.ReadFile("save.bin"));
			Assert.NotNull(saved);
			Assert.True(saved.m_bgm);
		}

		[Fact]
		public void BootWithSaveFile_AppliesSavedSettingsAndLanguage()
		{
			TestHost.Reset();
			GlobalData.SetBGM(false);
			GlobalData.SetSE(false);
			GlobalData.SetFps(2);
			GlobalData.SetLangChange(JA);
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM);
			byte[] save = GlobalData.GetSaveBin();

			TestHost.ToTitle(save);

			Assert.Equal("はじめる", Program.TextOf("StartText"));
			Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_BG003_ITEM));
			Assert.Equal(3, QualitySettings.vSyncCount);
			// BGM off is applied as volume 0 on the scene's music source.
			Assert.Equal(0f, TestHost.MainScene().m_bgmSource.volume);
			Assert.False(TestHost.MainScene().SEPlay((int)GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
		}

		[Fact]
		public void Credits_ShowTextsOpenLinkAndReturnToTitle()
		{
			TestHost.ToTitle().OnCreditClick();
			CreditScene credit = Program.WaitScene<CreditScene>("CreditScene");

			Assert.Equal(GlobalData.GetStringData("ST_CREDIT001"), Program.TextOf("PresentedText"));
			Assert.Equal("Images", Program.TextOf("ImageText"));
			Assert.Equal("Sounds", Program.TextOf("SoundText"));

			credit.OnLinkClick((int)CREDIT_LINK_ID.CREDIT_LINK_AC_ID);
			Assert.Equal("https://www.ac-illust.com", Host.OpenedUrls[Host.OpenedUrls.Count - 1]);

			credit.OnBackClick();
			Program.WaitScene<TitleScene>("TitleScene");
			Assert.Equal("Start", Program.TextOf("StartText"));
		}

		[Fact]
		public void SaveImage_RoundTripsFlagsAndSettings()
		{
			TestHost.Reset();
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR);
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002);
			GlobalData.SetSE(false);
			GlobalData.SetFps(3);
			GlobalData.SetScriptSkip(true);
			GlobalData.SetLangChange(JA);
			byte[] bin = GlobalData.GetSaveBin();

			GlobalData.Init();
			Assert.False(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR));
			// Init clears the flags first, so the assertions below can only pass through what
			// SetSaveData read from the bytes.
			GlobalData.SetSaveData(SaveData.SaveDataFromByte(bin));

			Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_CLEAR));
			Assert.True(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_SP_002));
			Assert.False(GlobalData.IsFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001));
			Assert.True(GlobalData.GetBGM());
			Assert.False(GlobalData.GetSE());
			Assert.Equal(3, GlobalData.GetFps());
			Assert.True(GlobalData.IsScriptSkip());
			Assert.True(GlobalData.IsLangChange());
			Assert.Equal(JA, GlobalData.GetLangChange());
		}

		[Fact]
		public void SaveImage_RejectsBytesThatAreNotASave()
		{
			TestHost.Reset();
			byte[] bin = GlobalData.GetSaveBin();
			// A save one byte short is refused with null, and so is one with every bit of its
			// first byte flipped.
			Assert.Null(SaveData.SaveDataFromByte(bin[..^1]));
			bin[0] ^= 0xff;
			Assert.Null(SaveData.SaveDataFromByte(bin));
		}

		[Fact]
		public void StringTable_ReadsJapaneseThenEnglish()
		{
			TestHost.Reset(JA);
			// Strings load over frames, so RunUntil waits for IsLoad before each lookup.
			Assert.True(Host.RunUntil(GlobalData.IsLoad));
			Assert.Equal("はい", GlobalData.GetStringData("ST_YES"));

			GlobalData.ChangeLanguage(EN);
			Assert.True(Host.RunUntil(GlobalData.IsLoad));
			Assert.Equal("Yes", GlobalData.GetStringData("ST_YES"));
		}

		[Fact]
		public void StringTable_OtherSystemLanguageReadsEnglish()
		{
			// A system language other than Japanese or English falls back to the English table.
			TestHost.Reset(RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_FR);
			Assert.True(Host.RunUntil(GlobalData.IsLoad));
			Assert.Equal("No", GlobalData.GetStringData("ST_NO"));
		}
	}
}

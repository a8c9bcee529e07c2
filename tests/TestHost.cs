using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Escape10A.Example;

namespace Escape10A.Tests
{
	/// <summary>Shared start for tests: a fresh engine and GlobalData, every scene of the example registered.</summary>
	public static class TestHost
	{
		/// <summary>Fresh engine (every scene registered, nothing loaded) and fresh GlobalData read in lang.</summary>
		public static void Reset(RenterixLanguage.RENTERIX_LANGUAGE lang = RenterixLanguage.RENTERIX_LANGUAGE.RENTERIX_LANGUAGE_EN)
		{
			Program.Setup();
			// The language is set before GlobalData.Init, which reads its data in g_lang.
			RenterixLanguage.g_lang = lang;
			GlobalData.Init();
		}

		/// <summary>Reset, save.bin written when given, the main scene loaded (the boot follows on the next frames).</summary>
		public static void Boot(byte[] save = null)
		{
			Reset();
			if (save != null)
			{
				// Written before the scene loads so the boot finds it; WriteAllBytes replaces any
				// earlier file.
				WriteFile("save.bin", save);
			}
			SceneManager.LoadScene("MainScene");
		}

		/// <summary>Boot and run until the title is up and waiting for a tap.</summary>
		public static TitleScene ToTitle(byte[] save = null)
		{
			Boot(save);
			return Program.WaitScene<TitleScene>("TitleScene");
		}

		/// <summary>Boot over a save holding the given flags (and FLAG_ID_SCRIPT_001: the opening seen), start the game
		/// from the title and run until it plays.</summary>
		public static GameMainScene ToGame(params GlobalData.FLAG_ID[] flags)
		{
			Reset();
			GlobalData.SetFlag(GlobalData.FLAG_ID.FLAG_ID_SCRIPT_001);
			foreach (GlobalData.FLAG_ID flag in flags)
			{
				GlobalData.SetFlag(flag);
			}
			// GetSaveBin runs before ToTitle, whose Reset rebuilds GlobalData; the flags set here
			// reach the game only through these save bytes.
			ToTitle(GlobalData.GetSaveBin()).OnStartClick();
			return WaitGame();
		}

		/// <summary>Run until the game scene is up, done loading (the loading cover gone) and faded in.</summary>
		public static GameMainScene WaitGame()
		{
			Program.RunUntil(() => Program.CurrentScene() == "GameMainScene");
			// Looked up only once the scene is current; GameObject.Find sees active objects only,
			// so an earlier call would get null.
			GameMainScene game = GameObject.Find("GameMainScene").GetComponent<GameMainScene>();
			// The loading cover is checked before waiting on the fade-in.
			Program.RunUntil(() => !MainScene().m_loading.activeSelf);
			Program.RunUntil(game.IsBWOIEnd);
			Program.Frames(1);
			return game;
		}

		/// <summary>The resident MainSceneClass.</summary>
		public static MainSceneClass MainScene()
		{
			return GameObject.Find("MainSceneCamera").GetComponent<MainSceneClass>();
		}

		public static PurposeWindow Window()
		{
			return GameObject.Find("PurposeWindow").GetComponent<PurposeWindow>();
		}

		public static void WriteFile(string name, byte[] data)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), data);
		}

		/// <summary>Bytes of a file under persistentDataPath, null when there is none.</summary>
		public static byte[] ReadFile(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, name);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}
	}
}

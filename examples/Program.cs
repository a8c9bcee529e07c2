using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Escape10A.Example
{
	/// <summary>
	/// The host's part: registers the scenes, loads the main scene, runs frames and taps like a player,
	/// printing each scene that opens and each text the player reads.
	/// </summary>
	public static class Program
	{
		/// <summary>Scene root objects, by the name of the scene's script object.</summary>
		public static readonly string[] SceneRoots = { "BootScene", "TitleScene", "CreditScene", "GameMainScene" };

		static string s_scene = "";
		static string s_window = "";
		static int s_view;
		static string s_info = "";

		public static void RegisterAll()
		{
			MainScenes.Register();
			GameScene.Register();
		}

		/// <summary>Fresh engine with every scene registered; nothing loaded yet.</summary>
		public static void Setup()
		{
			Host.Reset();
			s_scene = "";
			s_window = "";
			s_view = 0;
			s_info = "";
			RegisterAll();
		}

		/// <summary>Setup, then the main scene loaded (it starts the boot scene).</summary>
		public static void Start()
		{
			Setup();
			SceneManager.LoadScene("MainScene");
		}

		/// <summary>Runs frames until cond holds, printing what opens meanwhile.</summary>
		public static bool RunUntil(Func<bool> cond, int maxFrames = 1200)
		{
			return Host.RunUntil(() => { Watch(); return cond(); }, maxFrames);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Host.Frame();
				Watch();
			}
		}

		/// <summary>The scene whose root object is up now ("" when none).</summary>
		public static string CurrentScene()
		{
			foreach (string name in SceneRoots)
			{
				if (GameObject.Find(name) != null)
				{
					return name;
				}
			}
			return "";
		}

		/// <summary>Text of a Text object found by name.</summary>
		public static string TextOf(string name)
		{
			return GameObject.Find(name).GetComponent<Text>().text;
		}

		/// <summary>Runs until the scene's root is up and its fade-in is over.</summary>
		public static T WaitScene<T>(string name) where T : ParentScene
		{
			RunUntil(() => CurrentScene() == name);
			T scene = GameObject.Find(name).GetComponent<T>();
			Frames(1);	// its Start: the fade-in begins
			RunUntil(() => scene.IsBWOIEnd());
			Frames(1);
			return scene;
		}

		static void Watch()
		{
			string scene = CurrentScene();
			if (scene != s_scene)
			{
				s_scene = scene;
				if (scene != "")
				{
					Console.WriteLine("== " + scene);
				}
			}
			GameObject window = GameObject.Find("PurposeWindow");
			PurposeWindow purpose = window != null ? window.GetComponent<PurposeWindow>() : null;
			string text = (purpose != null && purpose.m_window.activeSelf) ? purpose.m_text.text : "";
			if (text != s_window)
			{
				s_window = text;
				if (text != "")
				{
					Console.WriteLine("[window] " + text.Replace("\n", " "));
				}
			}
			WatchGame();
		}

		static void Tap(Action tap)
		{
			tap();
			Frames(1);
		}

		/// <summary>In the game scene: the view shown and the info text.</summary>
		static void WatchGame()
		{
			GameObject root = GameObject.Find("GameMainScene");
			GameMainScene game = root != null ? root.GetComponent<GameMainScene>() : null;
			int view = game != null ? game.m_quiz.GetBgNo() : 0;
			if (view != s_view)
			{
				s_view = view;
				if (view != 0)
				{
					Console.WriteLine("[view] BG" + view.ToString("000"));
				}
			}
			string info = game != null ? game.m_infoText.text : "";
			if (info != s_info)
			{
				s_info = info;
				if (info != "")
				{
					Console.WriteLine("[info] " + info);
				}
			}
		}

		static void Print(string label, string text)
		{
			Console.WriteLine("  " + label + ": " + text.Replace("\n", " "));
		}

		static void Main()
		{
			Start();

			// boot: strings, save data, then the title
			RunUntil(() => CurrentScene() == "BootScene");
			RunUntil(() => TextOf("InitText") != "");
			Print("InitText", TextOf("InitText"));

			TitleScene title = WaitScene<TitleScene>("TitleScene");
			Print("StartText", TextOf("StartText"));
			Print("CreditText", TextOf("CreditText"));

			// credits: read them, open one link, back to the title
			title.OnCreditClick();
			CreditScene credit = WaitScene<CreditScene>("CreditScene");
			Print("PresentedText", TextOf("PresentedText"));
			Print("ImageText", TextOf("ImageText"));
			Print("SoundText", TextOf("SoundText"));
			credit.OnLinkClick(0);
			credit.OnBackClick();
			title = WaitScene<TitleScene>("TitleScene");

			// the game: a first start plays the opening script (each line read, then a tap), then the how-to-play page
			title.OnStartClick();
			RunUntil(() => CurrentScene() == "GameMainScene");
			GameMainScene game = GameObject.Find("GameMainScene").GetComponent<GameMainScene>();
			ScriptPlayer.Play(game.m_script);
			RunUntil(() => game.m_menu.m_infoBG.activeSelf);
			Print("info", game.m_menu.m_infoText.text);

			// a walk: the TV, then the box's code lock, solved, and what the box holds (a frame after each tap)
			game.m_menu.OnInfoCloseClick();
			RunUntil(game.IsBWOIEnd);
			Tap(() => ((BG002)game.m_quiz.GetBG()).OnClick(2));	// the TV
			Tap(() => ((BG005)game.m_quiz.GetBG()).OnClick());
			Tap(game.OnBackButtonClick);
			Tap(() => ((BG002)game.m_quiz.GetBG()).OnClick(4));	// the box
			Tap(() => ((BG003)game.m_quiz.GetBG()).OnClick());		// locked: to its code lock
			BG004 code = (BG004)game.m_quiz.GetBG();
			foreach (int slot in new[] { 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3 })
			{
				Tap(() => code.OnClick(slot));
			}
			Print("code", "0 3 5 3");
			RunUntil(() => game.m_quiz.GetBgNo() == 3);
			Frames(2);	// the box opens
			Tap(() => ((BG003)game.m_quiz.GetBG()).OnClick());		// take what is inside
			Frames(60);
		}
	}
}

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
			WaitScene<TitleScene>("TitleScene");
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;

namespace Escape10A.Example
{
	/// <summary>
	/// Builders for the main (resident), boot, title and credit scenes: the objects the scripts look up
	/// or hold in their inspector fields, with blank art, as Unity's scene files would create them.
	/// </summary>
	public static class MainScenes
	{
		public static void Register()
		{
			Host.RegisterScene("MainScene", BuildMain);
			Host.RegisterScene("BootScene", BuildBoot);
			Host.RegisterScene("TitleScene", BuildTitle);
			Host.RegisterScene("CreditScene", BuildCredit);
		}

		/// <summary>A UI object (RectTransform) under parent.</summary>
		public static GameObject Ui(string name, GameObject parent = null, bool active = true)
		{
			GameObject obj = new GameObject(name, typeof(RectTransform));
			if (parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			obj.SetActive(active);
			return obj;
		}

		public static Text UiText(string name, GameObject parent = null)
		{
			return Ui(name, parent).AddComponent<Text>();
		}

		static AudioClip Clip(string name, float seconds)
		{
			return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
		}

		static void BuildMain()
		{
			// fade cover (starts black, as the app opens)
			GameObject bo = Ui("BOMat");
			bo.AddComponent<Image>().color = Color.black;
			bo.AddComponent<BOMatScript>();

			// general purpose window: the window body is saved hidden
			GameObject pw = Ui("PurposeWindow");
			PurposeWindow purpose = pw.AddComponent<PurposeWindow>();
			purpose.m_window = Ui("Window", pw, false);
			purpose.m_text = UiText("Text", purpose.m_window);
			purpose.m_okButton = Ui("OKButton", purpose.m_window);
			purpose.m_okButton.AddComponent<Button>();
			purpose.m_twoButton = Ui("TwoButton", purpose.m_window);
			purpose.m_buttonText = new Text[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject button = Ui("Button" + i, purpose.m_twoButton);
				button.AddComponent<Button>();
				purpose.m_buttonText[i] = UiText("Text", button);
			}

			// the studio's own banner
			GameObject myBannerCanvas = Ui("MyBannerCanvas");
			MyBanner myBanner = myBannerCanvas.AddComponent<MyBanner>();
			myBanner.m_panel = Ui("Panel", myBannerCanvas, false).GetComponent<RectTransform>();
			myBanner.m_panel.sizeDelta = new Vector2(540, 100);

			// ads
			GameObject adCanvas = Ui("AdCanvas");
			Ui("AdEndButton", adCanvas).AddComponent<Button>();
			new GameObject("NendBannerObject").AddComponent<NendAdBanner>();

			// resident camera: scenes, sound, ads
			GameObject camera = new GameObject("MainSceneCamera");
			// design 540x960 in pixels (set by MainSceneClass); CameraAwake fits it to the screen (touch positions through RenterixTouch)
			camera.AddComponent<Camera>().orthographicSize = 480;
			camera.AddComponent<CameraAwake>();
			MainSceneClass main = camera.AddComponent<MainSceneClass>();
			main.m_bgmClip = new AudioClip[] { Clip("BGM_TITLE", 60f) };
			int seNum = System.Enum.GetValues(typeof(GLOBAL_SE_DEFINE)).Length - 1;	// without GLOBAL_SE_NON_NO
			main.m_seClip = new AudioClip[seNum];
			for (int i = 0; i < seNum; i++)
			{
				main.m_seClip[i] = Clip(((GLOBAL_SE_DEFINE)i).ToString(), 0.5f);
			}
			main.m_bgmSource = camera.AddComponent<AudioSource>();
			main.m_seSource = new AudioSource[4];
			for (int i = 0; i < main.m_seSource.Length; i++)
			{
				main.m_seSource[i] = camera.AddComponent<AudioSource>();
			}
			main.m_loading = Ui("Loading");
			main.m_debugText = UiText("DebugText");
		}

		static void BuildBoot()
		{
			new GameObject("BootScene").AddComponent<BootScene>();
			UiText("InitText");
		}

		static void BuildTitle()
		{
			new GameObject("TitleScene").AddComponent<TitleScene>();
			UiText("StartText", Ui("StartButton"));
			UiText("CreditText", Ui("CreditButton"));
		}

		static void BuildCredit()
		{
			new GameObject("CreditScene").AddComponent<CreditScene>();
			UiText("PresentedText");
			UiText("ImageText");
			UiText("SoundText");
		}
	}
}

using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NendUnityPlugin.AD;
using GoogleMobileAds.Api;
using Xunit;
using Escape10A.Example;

namespace Escape10A.Tests
{
	/// <summary>HTTP, number image, camera and touch, ads, own banner, review and sound.</summary>
	public class SurfaceTests
	{
		// ---- RenterixHttp: a server of the test's own on 127.0.0.1 ----

		static int FreePort()
		{
			// Port 0 lets the system pick an unused port. The listener is stopped at once so the
			// caller can bind that port.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>Answers every request by its path ("/500" with status 500), keeping "method url body" of each.</summary>
		sealed class LocalServer : IDisposable
		{
			readonly HttpListener m_listener = new HttpListener();
			public readonly string Url;
			public readonly List<string> Got = new List<string>();

			public LocalServer(Func<string, byte[]> answer)
			{
				// HttpListener prefixes must end with "/".
				Url = "http://127.0.0.1:" + FreePort() + "/";
				m_listener.Prefixes.Add(Url);
				m_listener.Start();
				Task.Run(() =>
				{
					while (m_listener.IsListening)
					{
						HttpListenerContext c;
						// GetContext throws once the listener is stopped, which ends the task.
						try { c = m_listener.GetContext(); } catch (Exception) { return; }
						string body = new StreamReader(c.Request.InputStream).ReadToEnd();
						// Got is written on the server task and read by the test thread.
						lock (Got) { Got.Add(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + " " + body); }
						// Status 500 only for "/500"; the answer's bytes are written either way.
						c.Response.StatusCode = c.Request.Url.AbsolutePath == "/500" ? 500 : 200;
						byte[] data = answer(c.Request.Url.AbsolutePath);
						c.Response.OutputStream.Write(data, 0, data.Length);
						c.Response.Close();
					}
				});
			}

			public void Dispose() { m_listener.Stop(); }
		}

		static RenterixHttp Request(string url, bool isJson = true, bool isBinary = false)
		{
			RenterixHttp http = new GameObject("Http").AddComponent<RenterixHttp>();
			WWWForm form = new WWWForm();
			form.AddField("app", ParentScene.HTML_ID);
			form.AddField("n", 7);
			http.HttpRequest(url, form, isJson, isBinary);
			// The sleep gives the server thread time between frames; the wait is limited to 10000
			// frames.
			Assert.True(Host.RunUntil(() => { Thread.Sleep(1); return http.IsEnd(); }, 10000));
			return http;
		}

		[Fact]
		public void Http_PostsTheFormAndReadsJsonTextOrBytes()
		{
			TestHost.Reset();
			using LocalServer server = new LocalServer(path =>
				path == "/bytes" ? new byte[] { 0, 1, 2, 255 }
				: path == "/ng" ? Encoding.UTF8.GetBytes("{\"ERROR_NO\":1}")
				: path == "/text" ? Encoding.UTF8.GetBytes("plain ok")
				: Encoding.UTF8.GetBytes("{\"ERROR_NO\":0,\"NAME\":\"Escape10A\",\"LIST\":[1,2]}"));

			RenterixHttp json = Request(server.Url + "json");
			Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_NON, json.GetErrorNo());
			Dictionary<string, object> data = (Dictionary<string, object>)json.GetResultData();
			Assert.Equal("Escape10A", data["NAME"]);
			// JSON numbers come back as long, so this compares with 2L.
			Assert.Equal(2L, ((List<object>)data["LIST"])[1]);
			// the form as its body, a cache-busting t= on the URL
			Assert.Matches("^POST /json\\?t=-?[0-9]+ app=Escape10A&n=7$", server.Got[0]);

			// the server's ERROR_NO becomes the result's error number
			Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR, Request(server.Url + "ng").GetErrorNo());

			RenterixHttp text = Request(server.Url + "text?a=1", false);
			Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_NON, text.GetErrorNo());
			Assert.Equal("plain ok", text.GetResultText());
			Assert.Null(text.GetResultData());
			// With a query already present, t= is appended with &.
			Assert.StartsWith("POST /text?a=1&t=", server.Got[2]);

			RenterixHttp bytes = Request(server.Url + "bytes", true, true);
			// In binary mode the raw bytes come back and no parsed data.
			Assert.Equal(new byte[] { 0, 1, 2, 255 }, bytes.GetResultByte());
			Assert.Null(bytes.GetResultData());
		}

		[Fact]
		public void Http_ServerErrorBadJsonAndNoConnection()
		{
			TestHost.Reset();
			using (LocalServer server = new LocalServer(path => Encoding.UTF8.GetBytes(path == "/500" ? "{}" : "<html>")))
			{
				RenterixHttp error = Request(server.Url + "500");
				// Status 500 gives DBERROR even though "{}" is valid JSON.
				Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR, error.GetErrorNo());
				Assert.Null(error.GetResultData());
				// an answer that is no JSON object
				Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR, Request(server.Url + "page").GetErrorNo());
			}
			// nobody listens on the port
			RenterixHttp none = Request("http://127.0.0.1:" + FreePort() + "/api", false);
			Assert.Equal(RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_NETWORK, none.GetErrorNo());
			Assert.Null(none.GetResultText());
		}

		// ---- RenterixNumberImage: digits "0".."9" of the prefab, digit d is 20 + 2d wide ----

		static RenterixNumberImage NumberImage(int digits, int space)
		{
			GameObject prefab = MainScenes.Ui("NumberPrefab", null, false);
			for (int d = 0; d < 10; d++)
			{
				GameObject digit = MainScenes.Ui(d.ToString(), prefab);
				digit.AddComponent<Image>().sprite = new Sprite { name = "num" + d };
				// Widths differ per digit: digit 0 is 20, 1 is 22, 5 is 30 and 9 is 38.
				digit.GetComponent<RectTransform>().sizeDelta = new Vector2(20 + 2 * d, 40);
			}
			RenterixNumberImage number = MainScenes.Ui("Number").AddComponent<RenterixNumberImage>();
			number.m_numberPrefab = prefab;
			number.m_maxDigits = digits;
			number.m_space = space;
			return number;
		}

		/// <summary>The shown digits from the left, each "sprite@x".</summary>
		static string Shown(RenterixNumberImage number)
		{
			List<string> shown = new List<string>();
			for (int i = 0; i < number.transform.childCount; i++)
			{
				Transform t = number.transform.GetChild(i);
				if (t.gameObject.activeSelf)
				{
					// Children run from the last digit, so inserting at the front lists them from
					// the left.
					shown.Insert(0, t.GetComponent<Image>().sprite.name + "@" + t.localPosition.x);
				}
			}
			return string.Join(" ", shown);
		}

		[Fact]
		public void NumberImage_ShowsDigitsAlignedZeroFilledAndClamped()
		{
			TestHost.Reset();
			RenterixNumberImage number = NumberImage(4, 2);
			Host.Frame();
			// A single 20-wide digit starting at 0 is centred at 10.
			Assert.Equal("num0@10", Shown(number));	// Start shows 0

			// "105" left aligned from 0: widths 22, 20, 30 with 2 between
			number.SetNumber(105);
			// "1" spans 0-22 (centre 11), "0" spans 24-44 (34) and "5" spans 46-76 (61).
			Assert.Equal("num1@11 num0@34 num5@61", Shown(number));
			number.m_Align = RenterixNumberImage.RenterixNumberImageClassDefine.RENTERIX_NUMBER_IMAGE_ALIGN_RIGHT;
			number.SetNumber(105);
			// Right aligned, the total 22+2+20+2+30 = 76 ends at 0, so the positions start at -76:
			// centres -65, -42, -15.
			Assert.Equal("num1@-65 num0@-42 num5@-15", Shown(number));
			number.m_Align = RenterixNumberImage.RenterixNumberImageClassDefine.RENTERIX_NUMBER_IMAGE_ALIGN_CENTER;
			number.m_Zero = true;
			number.SetNumber(105);
			// Zero filled to four digits: 20+22+20+30+3*2 = 98, centred from -49: centres -39,
			// -16, 7, 34.
			Assert.Equal("num0@-39 num1@-16 num0@7 num5@34", Shown(number));

			// clamped to 9999 and to 0; with one width for every digit (the widest, 38)
			number.m_widthUnify = true;
			number.SetNumber(123456);
			// Four digits of 38 plus three gaps of 2 make 158, centred from -79: centres -60, -20,
			// 20, 60.
			Assert.Equal("num9@-60 num9@-20 num9@20 num9@60", Shown(number));
			number.m_Zero = false;
			number.SetNumber(-5);
			// -5 clamps to 0; without zero fill that is one 20-wide digit centred at 0.
			Assert.Equal("num0@0", Shown(number));
		}

		[Fact]
		public void NumberString_ZeroFillsToItsDigitsAndClampsToTheLargest()
		{
			Assert.Equal("007", RenterixMain.RenterixNumberString(7, 3, 10));
			Assert.Equal("999", RenterixMain.RenterixNumberString(1234, 3, 10));
			Assert.Equal("0000beef", RenterixMain.RenterixNumberString(0xbeef, 8, 16));
			// Ten digits must not overflow even though 10^10 is beyond int.
			Assert.Equal("2000000000", RenterixMain.RenterixNumberString(2000000000, 10, 10));
		}

		// ---- CameraAwake and RenterixTouch: the main camera (size 480) of the 540x960 design that the boot sets ----

		/// <summary>Boots on a screen of this size: MainSceneClass fits the main camera to it at its start.</summary>
		static Camera BootOn(int width, int height)
		{
			TestHost.Reset();
			// The screen has to be set before the scene loads, because the camera is fitted at its
			// start.
			Host.SetScreen(width, height);
			UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
			Host.Frame();
			return TestHost.MainScene().GetComponent<Camera>();
		}

		[Fact]
		public void Camera_BootFitsTheScreenAndTouchesBecomeGamePositions()
		{
			// a phone thinner than the design: the camera grows so the whole width stays in view
			Camera camera = BootOn(720, 1600);
			// 720/1600 is narrower than 540/960, so the size is 270 * 1600 / 720 = 600.
			Assert.Equal(600f, camera.orthographicSize, 3);
			// a camera that comes later takes the main camera's size
			GameObject sub = new GameObject("SubCamera");
			sub.AddComponent<Camera>();
			sub.AddComponent<CameraAwake>();
			Assert.Equal(600f, sub.GetComponent<Camera>().orthographicSize, 3);

			// mouse: pressed this frame, then held; the screen's centre is the camera's centre in the design
			Host.SetMouse(new Vector3(360, 800, 0), true);
			Host.Frame();
			// IsTouch() is true only on the frame of the press; IsTouch(-1) stays true while held.
			Assert.True(RenterixTouch.IsTouch());
			Host.Frame();
			Assert.False(RenterixTouch.IsTouch());
			Assert.True(RenterixTouch.IsTouch(-1));
			Vector2 pos = RenterixTouch.GetTouchPos(-1);
			// 1200 design units over 1600 pixels is 0.75 per pixel: 360 and 800 become 270 and
			// 600.
			Assert.Equal(new Vector2(270, 600), pos, new Vector2Near());
			GameObject centre = new GameObject("Centre");
			Assert.Equal(new Vector2(270, 480), RenterixTouch.ChangeGamePos(centre), new Vector2Near());
			// ChangeScreenPos shifts by the camera's offset: 600 becomes the design's 480.
			Assert.Equal(RenterixTouch.ChangeGamePos(centre), RenterixTouch.ChangeScreenPos(pos), new Vector2Near());

			// fingers
			Host.SetMouse(Vector3.zero, false);
			Host.SetTouches(new Touch(3, new Vector2(108, 240), TouchPhase.Began), new Touch(5, Vector2.zero, TouchPhase.Ended));
			Host.Frame();
			Assert.True(RenterixTouch.IsTouch());
			// 108 and 240 times 0.75 give 81 and 180.
			Assert.Equal(new Vector2(81, 180), RenterixTouch.GetTouchPos(3), new Vector2Near());
			Assert.True(RenterixTouch.IsTouch(3));
			// An ended finger and an unknown id both count as no touch.
			Assert.False(RenterixTouch.IsTouch(5));
			Assert.False(RenterixTouch.IsTouch(9));
			Host.SetTouches(new Touch(3, new Vector2(108, 240), TouchPhase.Moved));
			// A Moved finger is not a new press.
			Assert.False(RenterixTouch.IsTouch());

			// a wider screen keeps the design's height; its centre is still the design's centre
			camera = BootOn(1536, 2048);
			// 1536/2048 is wider than the design, so the size stays 480.
			Assert.Equal(480f, camera.orthographicSize, 3);
			Host.SetMouse(new Vector3(768, 1024, 0), false);
			Assert.Equal(new Vector2(270, 480), RenterixTouch.ChangeScreenPos(RenterixTouch.GetTouchPos(-1)), new Vector2Near());
		}

		// ---- ads, own banner, review, sound: through the title (a ParentScene) and the resident MainSceneClass ----

		[Fact]
		public void Ads_BannersStartAndStopAndTheVideoEndsWithoutReward()
		{
			TitleScene title = TestHost.ToTitle();
			NendAdBanner nend = GameObject.Find("NendBannerObject").GetComponent<NendAdBanner>();
			Assert.Null(GameObject.Find("AdEndButton"));	// hidden by the ad's start
			Assert.False(nend.IsShown);

			// bottom: nend first; no ad comes, so it hides and Google's bottom banner follows; top: Google's
			title.BannerStart();
			title.TopBannerStart();
			Program.Frames(1);
			Assert.True(nend.IsShown);
			// Within ten frames the top banner and the bottom banner are both made.
			Assert.True(Program.RunUntil(() => BannerView.Made.Count == 2, 10));
			Assert.False(nend.IsShown);
			Assert.Equal(new[] { AdPosition.Top, AdPosition.Bottom }, BannerView.Made.ConvertAll(b => b.Position));
			Assert.DoesNotContain(BannerView.Made, b => b.IsDestroyed);
			title.BannerStop();
			Program.Frames(1);
			Assert.All(BannerView.Made, b => Assert.True(b.IsDestroyed));

			// rewarded video: nend has none, Google has none: it ends, without a reward
			title.StartAd();
			Assert.False(title.IsStopAd());
			Assert.True(Program.RunUntil(title.IsStopAd, 10));
			Assert.False(title.IsSuccessAd());

			// a paid build: no banner, no video
			TestHost.MainScene().AdInit(false, "", "", "", "", "", false, false, "", "", "");
			title.BannerStart();
			title.TopBannerStart();
			title.StartAd();
			Assert.True(title.IsStopAd());
			Program.Frames(10);
			Assert.False(nend.IsShown);
			// Still the two banners from before: none was made.
			Assert.Equal(2, BannerView.Made.Count);
		}

		[Fact]
		public void MyBannerAndReviewRequest()
		{
			TitleScene title = TestHost.ToTitle();
			RectTransform panel = GameObject.Find("MyBannerCanvas").GetComponent<MyBanner>().m_panel;
			Assert.Equal(-430f, panel.localPosition.y);	// at the bottom of a 960 high screen
			Assert.True(title.IsMyBannerStop());
			title.MyBannerStart();	// no banner comes
			Assert.False(panel.gameObject.activeSelf);
			Assert.True(title.IsMyBannerStop());
			Assert.False(title.IsMyBannerSuccess());

			// the script asks for a review: "no" closes the window
			PurposeWindow window = TestHost.Window();
			title.PleaseReview(null, null);
			Assert.True(window.m_window.activeSelf);
			Assert.Equal(GlobalData.GetStringData("ST_GAME001"), window.m_text.text);
			Assert.Equal(GlobalData.GetStringData("ST_NO"), window.m_buttonText[1].text);
			Program.Frames(5);
			Assert.True(window.m_window.activeSelf);
			window.OnButtonClick(1);
			Program.Frames(1);
			Assert.False(window.m_window.activeSelf);
			// "No" plays the cancel sound.
			Assert.Equal((int)GLOBAL_SE_DEFINE.GLOBAL_SE_CANCEL_NO, title.GetSeNo());
			// the request is over: a later window's OK opens nothing
			title.StartWindow("OK?");
			window.OnButtonClick(0);
			Program.Frames(1);
			Assert.Empty(Host.OpenedUrls);

			// "yes" opens the store page
			title.PleaseReview(null, null);
			window.OnButtonClick(0);
			Program.Frames(1);
			Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.ValtaNor.Escape10A" }, Host.OpenedUrls);
		}

		[Fact]
		public void Sound_BgmFadeStopPauseVolumeAndSeChannels()
		{
			TitleScene title = TestHost.ToTitle();
			MainSceneClass main = TestHost.MainScene();
			AudioSource bgm = main.m_bgmSource;
			Assert.True(title.IsBGMPlay());
			Assert.Equal("BGM_TITLE", bgm.clip.name);

			// fade to a second tune; the same tune again changes nothing
			main.m_bgmClip = new AudioClip[] { main.m_bgmClip[0], AudioClip.Create("BGM_GAME", 44100 * 60, 1, 44100, false) };
			title.BGMFadePlay(ParentScene.BGM_NO.BGM_TITLE);
			Program.Frames(1);
			Assert.Equal(1f, bgm.volume);
			title.BGMFadePlay(1);
			Assert.Equal(1, main.GetBgmNo());
			// Halfway through the fade, the old tune is still playing at about half volume.
			Program.Frames(15);
			Assert.InRange(bgm.volume, 0.4f, 0.6f);
			Assert.Equal("BGM_TITLE", bgm.clip.name);
			// By frame 32 the new tune plays at full volume.
			Program.Frames(17);
			Assert.Equal("BGM_GAME", bgm.clip.name);
			Assert.Equal(1f, bgm.volume);
			Assert.True(title.IsBGMPlay());

			title.SetBGMVolume(0.3f);
			Assert.Equal(0.3f, bgm.volume);
			title.BGMPause(true);
			Assert.False(title.IsBGMPlay());
			title.BGMPause(false);
			Assert.True(title.IsBGMPlay());
			title.BGMFadeStop();
			Program.Frames(32);
			Assert.False(title.IsBGMPlay());
			// After a fade stop, no tune number is set.
			Assert.Equal(-1, main.GetBgmNo());
			title.BGMPlay(0);
			Assert.True(title.IsBGMPlay());
			// The volume set earlier lasts through stop and play.
			Assert.Equal(0.3f, bgm.volume);
			title.BGMStop();
			Assert.False(title.IsBGMPlay());

			// SE: four channels, the first free one plays; a looped SE runs until SeAllLoopStop
			Assert.True(title.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_RAIN_NO, true));
			Assert.True(title.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
			title.CancelSePlay();
			title.CursorSePlay();
			Assert.True(title.IsSePlay(3));
			// With all four channels busy nothing plays, and the last SE stays cursor.
			Assert.False(title.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO));
			Assert.Equal((int)GLOBAL_SE_DEFINE.GLOBAL_SE_CURSOR_NO, title.GetSeNo());
			title.SEPlay(3, GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO);	// a given channel: replaces what plays there
			Assert.Equal((int)GLOBAL_SE_DEFINE.GLOBAL_SE_CLEAR_NO, title.GetSeNo());
			Program.Frames(40);
			// Only the looped rain is still playing after 40 frames.
			Assert.True(title.IsSePlay(0));
			Assert.False(title.IsSePlay(1));
			title.KetteiSePlay();
			title.SeAllLoopStop();
			Assert.False(title.IsSePlay(0));
			// Kettei took free channel 1; SeAllLoopStop stops only the loop.
			Assert.True(title.IsSePlay(1));
			Program.Frames(40);
			Assert.False(title.IsAllSePlay());

			// SE off
			title.SetSEVolume(0f);
			// At volume 0 nothing plays, not even on a given channel.
			Assert.False(title.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
			title.SEPlay(2, GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO);
			Assert.False(title.IsAllSePlay());
			title.SetSEVolume(1f);
			Assert.True(title.SEPlay(GLOBAL_SE_DEFINE.GLOBAL_SE_OK_NO));
		}

		sealed class Vector2Near : IEqualityComparer<Vector2>
		{
			/// <summary>
			/// Components within 1e-3 of each other count as equal.
			/// </summary>
			public bool Equals(Vector2 a, Vector2 b) { return Math.Abs(a.x - b.x) < 1e-3 && Math.Abs(a.y - b.y) < 1e-3; }
			/// <summary>
			/// A constant hash keeps vectors that count as equal hashing alike.
			/// </summary>
			public int GetHashCode(Vector2 v) { return 0; }
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Escape10A.Example
{
	/// <summary>
	/// The game scene ("GameMainScene") as Unity would load it: the GameMainScene component with its inspector
	/// fields, the quiz with one view per BG number, the item list, blank art.
	/// Sections: BuildQuiz (rooms), BuildItemList (items), BuildDetailWindow (detail views), then the rest of
	/// GameMainScene's fields through Inspector.Fill with SceneFields (lengths / types / ready objects by
	/// field name); add an object of your own as an entry there or as a section of its own.
	/// </summary>
	public static class GameScene
	{
		public const int BG_MAX = 68;

		/// <summary>The main views of each area: left/right go round them.</summary>
		public static readonly int[][] Rings =
		{
			new[] { 2, 12, 15, 21, 28 },	// the first room
			new[] { 36, 40, 44 },			// behind BG012's door (script 3)
			new[] { 52, 51 },				// behind BG033's door (script 5)
		};

		/// <summary>Every other view: the view its back button returns to (the one that opens it).</summary>
		public static readonly Dictionary<int, int> Parent = new Dictionary<int, int>
		{
			{ 1, 2 }, { 3, 2 }, { 4, 3 }, { 5, 2 }, { 6, 2 }, { 7, 2 }, { 8, 2 }, { 9, 8 }, { 10, 8 }, { 11, 8 },
			{ 13, 12 }, { 14, 12 }, { 16, 15 }, { 17, 15 }, { 18, 17 }, { 19, 17 }, { 20, 17 },
			{ 22, 21 }, { 23, 21 }, { 24, 23 }, { 25, 21 }, { 26, 21 }, { 27, 26 },
			{ 29, 28 }, { 30, 29 }, { 31, 28 }, { 32, 28 }, { 33, 28 }, { 34, 33 }, { 35, 33 },
			{ 37, 36 }, { 38, 37 }, { 39, 37 }, { 41, 40 }, { 42, 40 }, { 43, 40 },
			{ 45, 44 }, { 46, 44 }, { 47, 44 }, { 48, 44 }, { 49, 44 }, { 50, 44 },
			{ 53, 52 }, { 54, 53 }, { 55, 52 }, { 56, 55 }, { 57, 55 }, { 58, 57 }, { 59, 57 },
			{ 60, 25 }, { 61, 25 }, { 62, 25 }, { 63, 25 }, { 64, 41 }, { 65, 41 }, { 66, 29 }, { 67, 55 }, { 68, 17 },
		};

		/// <summary>Views that open from the locked drawers after the clear: the second round of a puzzle's class.</summary>
		public static readonly Dictionary<int, string> SecondRound = new Dictionary<int, string>
		{
			{ 66, "BG030" }, { 67, "BG056" }, { 68, "BG019" },
		};

		/// <summary>Array lengths the rooms' code counts on (code lock slots, drawers, lights).</summary>
		public static readonly Dictionary<string, object> RoomFields = new Dictionary<string, object>
		{
			{ "BG001.m_text", 4 }, { "BG004.m_hint", 2 }, { "BG004.m_img", 4 }, { "BG014.m_circleSwitch", 4 },
			{ "BG015.m_light", 4 }, { "BG017.m_light", 4 }, { "BG017.m_hikidashi", 3 }, { "BG017.m_hikidashiItem", 3 },
			{ "BG018.m_img", 4 }, { "BG019.m_img", 4 }, { "BG020.m_img", 4 }, { "BG025.m_hikidashi", 3 },
			{ "BG025.m_hikidashiItem", 3 }, { "BG025.m_hikidashiCard", 2 }, { "BG026.m_img", 4 }, { "BG030.m_img", 4 },
			{ "BG038.m_text", 3 }, { "BG041.m_touch", 2 }, { "BG044.m_hikidashi", 4 }, { "BG044.m_hikidashiItem", 4 },
			{ "BG044.m_hikidashiCard", 2 }, { "BG045.m_hikidashi", 8 }, { "BG046.m_glass", 3 }, { "BG047.m_img", 4 },
			{ "BG048.m_text", 3 }, { "BG050.m_img", 5 }, { "BG051.m_flower", 3 }, { "BG056.m_img", 4 },
			{ "BG061.m_text", 4 }, { "BG062.m_text", 3 }, { "BG063.m_img", 4 },
		};

		/// <summary>Code locks of pictures: how many pictures each slot of m_img cycles through.</summary>
		public static readonly Dictionary<string, int> LockPictures = new Dictionary<string, int>
		{
			{ "BG004", 10 }, { "BG018", 4 }, { "BG019", 4 }, { "BG020", 4 }, { "BG030", 4 }, { "BG047", 4 },
			{ "BG050", 10 }, { "BG056", 4 }, { "BG063", 4 },
		};

		/// <summary>GameMainScene's other fields (by name): lengths, concrete types or ready objects.</summary>
		public static Dictionary<string, object> SceneFields()
		{
			return new Dictionary<string, object>
			{
				{ "m_changeText", 4 },
				{ "m_warpButtonGroup", 3 },
				{ "m_chara", Inspector.Of(typeof(AllatroChara), 2) },
				{ "m_scriptBg", 2 },
				// the script window: three lines with their ruby lines, two choices, one image per character
				{ "RenterixText.m_mainText", 3 },
				{ "RenterixText.m_rubyText", 3 },
				{ "RenterixScriptSelectButton.m_buttonText", 2 },
				{ "AllatroChara.m_image", 1 },
			};
		}

		public static void Register()
		{
			Host.RegisterScene("GameMainScene", () => Build());
			// the "my answers" page of the answer screen, before and after the clear
			Host.RegisterPrefab("Answer1", () => BuildAnswerSub(1, AnswerPages1));
			Host.RegisterPrefab("Answer2", () => BuildAnswerSub(2, AnswerPages2));
		}

		public static GameMainScene Build()
		{
			GameObject root = new GameObject("GameMainScene");
			GameMainScene scene = root.AddComponent<GameMainScene>();
			scene.m_quiz = BuildQuiz(root);
			scene.m_itemList = BuildItemList(root);
			scene.m_detailWindow = BuildDetailWindow(root);
			BuildMenu(root, scene);
			Inspector.Fill(scene, SceneFields());

			// animations the scene starts
			scene.m_script.gameObject.AddComponent<Animator>();
			foreach (GameObject bg in scene.m_scriptBg)
			{
				bg.AddComponent<Animator>();
			}
			BuildScript(scene);

			// warp list: one group per area, a button per main view (OnWarp(no))
			for (int g = 0; g < Rings.Length; g++)
			{
				foreach (int no in Rings[g])
				{
					Inspector.NewChild(scene.m_warpButtonGroup[g], "Warp" + no.ToString("000")).AddComponent<Button>();
				}
			}
			return scene;
		}

		/// <summary>The script objects: the window's layout (30 characters a line, in the 540x960 design), the animator layers the script
		/// functions read (layer 1: the mask), the choice buttons' animator.</summary>
		static void BuildScript(GameMainScene scene)
		{
			scene.m_script.GetComponent<Animator>().layerCount = 2;
			scene.m_script.m_selectButton.gameObject.AddComponent<Animator>();
			RenterixText window = scene.m_script.m_windowText;
			for (int i = 0; i < window.m_mainText.Length; i++)
			{
				window.m_mainText[i].fontSize = 16;
				window.m_mainText[i].GetComponent<RectTransform>().sizeDelta = new Vector2(480, 20);
				window.m_rubyText[i].fontSize = 8;
				window.m_rubyText[i].GetComponent<RectTransform>().sizeDelta = new Vector2(480, 10);
			}
		}

		/// <summary>The rooms: view n is "BG00n" with its BG class (SecondRound's for 66..68), or a plain QuizBG when the code has none.</summary>
		static QuizData BuildQuiz(GameObject root)
		{
			GameObject quizObject = Inspector.NewChild(root, "Quiz");
			QuizData quiz = quizObject.AddComponent<QuizData>();
			quiz.m_bg = new QuizBG[BG_MAX];
			for (int no = 1; no <= BG_MAX; no++)
			{
				string name = "BG" + no.ToString("000");
				GameObject view = Inspector.NewChild(quizObject, name);
				view.SetActive(false);
				view.AddComponent<Animator>();
				Type type = typeof(QuizBG).Assembly.GetType(SecondRound.TryGetValue(no, out string round) ? round : name) ?? typeof(QuizBG);
				quiz.m_bg[no - 1] = (QuizBG)view.AddComponent(type);
			}

			// neighbours
			foreach (int[] ring in Rings)
			{
				for (int i = 0; i < ring.Length; i++)
				{
					QuizBG bg = quiz.m_bg[ring[i] - 1];
					bg.m_leftBG = ring[(i + ring.Length - 1) % ring.Length];
					bg.m_rightBG = ring[(i + 1) % ring.Length];
				}
			}
			foreach (KeyValuePair<int, int> p in Parent)
			{
				quiz.m_bg[p.Key - 1].m_backBG = p.Value;
			}

			foreach (QuizBG bg in quiz.m_bg)
			{
				// a field of a BG type holds that BG's view
				foreach (FieldInfo f in Inspector.Fields(bg.GetType()))
				{
					if (typeof(QuizBG).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(bg, Array.Find(quiz.m_bg, v => v.GetType() == f.FieldType));
					}
				}
				Inspector.Fill(bg, RoomFields);
				if (LockPictures.TryGetValue(bg.GetType().Name, out int pictures))
				{
					foreach (GameObject slot in (GameObject[])bg.GetType().GetField("m_img").GetValue(bg))
					{
						Inspector.AddChildren(slot, pictures, "Picture");
					}
				}
			}
			quiz.m_startBG = 2;
			return quiz;
		}

		/// <summary>The item list: slots (image + selection frame), blank pictures per ITEM_ID.</summary>
		static ItemList BuildItemList(GameObject root)
		{
			ItemList list = Inspector.NewChild(root, "ItemList").AddComponent<ItemList>();
			list.m_itemSprite = new Sprite[(int)GameMainScene.ITEM_ID.ITEM_ID_CARD + 1];
			return Inspector.Fill(list, new Dictionary<string, object> { { "m_itemObject", 12 } });
		}

		/// <summary>The detail window (animated); its item views go under m_itemParent: "Item01".."Item28" (the ITEM_ID).</summary>
		static DetailWindow BuildDetailWindow(GameObject root)
		{
			GameObject window = Inspector.NewChild(root, "DetailWindow");
			window.AddComponent<Animator>();
			DetailWindow detail = Inspector.Fill(window.AddComponent<DetailWindow>());
			for (int id = 1; id <= (int)GameMainScene.ITEM_ID.ITEM_ID_CARD; id++)
			{
				Inspector.NewChild(detail.m_itemParent, "Item" + id.ToString("00")).AddComponent<ItemDetailObject>();
			}
			return detail;
		}

		/// <summary>Pages of the answer screen: one per step GameMainScene.AnswerStart picks, before / after the clear.</summary>
		public const int AnswerPages1 = 16;
		public const int AnswerPages2 = 10;

		/// <summary>The menu (settings, how-to page, answer screen) and the memo pad, all closed at the start.</summary>
		static void BuildMenu(GameObject root, GameMainScene scene)
		{
			scene.m_answer = Inspector.Fill(Inspector.NewChild(root, "Answer").AddComponent<Answer>(),
				new Dictionary<string, object> { { "m_drawBG", 3 }, { "m_kindText", 3 } });
			scene.m_answer.gameObject.SetActive(false);

			scene.m_menu = Inspector.Fill(Inspector.NewChild(root, "Menu").AddComponent<Menu>(),
				new Dictionary<string, object> { { "m_gameButton", 2 }, { "m_answerBG", scene.m_answer.gameObject } });
			scene.m_menu.m_menuBG.SetActive(false);
			scene.m_menu.m_infoBG.SetActive(false);

			scene.m_memo = Inspector.Fill(Inspector.NewChild(root, "Memo").AddComponent<Memo>(),
				new Dictionary<string, object> { { "m_scene", scene } });
			scene.m_memo.m_memoBG.SetActive(false);
			// the pad in the middle of the screen
			scene.m_memo.m_drawImage.rectTransform.sizeDelta = new Vector2(480, 480);
		}

		/// <summary>An answer prefab (AnswerSub): a page per step, each with hint 1, hint 2 and answer (a text each).</summary>
		public static GameObject BuildAnswerSub(int textNo, int pages)
		{
			GameObject root = new GameObject("Answer" + textNo);
			AnswerSub sub = root.AddComponent<AnswerSub>();
			sub.m_textNo = textNo;
			sub.m_drawText = new Text[pages * 3];
			for (int p = 0; p < pages; p++)
			{
				GameObject page = Inspector.NewChild(root, "Page" + p);
				for (int k = 0; k < 3; k++)
				{
					sub.m_drawText[p * 3 + k] = Inspector.NewChild(Inspector.NewChild(page, "Kind" + k), "Text").AddComponent<Text>();
				}
			}
			return root;
		}
	}
}

/*
 * Shows a modal message with either one OK button or two choice buttons and records which button
 * was pressed. Callers poll GetWindowSelectButton, which returns -1 until a press, and StartWindow
 * clears the previous answer.
 */
using UnityEngine;
using UnityEngine.UI;

//////////////////////////////////////////////////
//汎用ウィンドウ (メッセージとボタン1つ(OK)か2つ)
//////////////////////////////////////////////////
public class PurposeWindow : MonoBehaviour
{
	//ウィンドウ本体 (シーンには非表示で置く。これを表示・非表示する)
	public GameObject m_window;
	public Text m_text;
	//ボタン1つ (OK)
	public GameObject m_okButton;
	//ボタン2つ
	public GameObject m_twoButton;
	//2つボタンの文字
	public Text[] m_buttonText;

	public delegate void SePlayFunc(int no);
	SePlayFunc m_sePlay;

	int m_select = -1;

	public void SetSePlay(SePlayFunc func)
	{
		m_sePlay = func;
	}

	//表示開始 buttonNum 0:OKのみ 2:2択
	public void StartWindow(string text, int buttonNum, string[] buttonText)
	{
		m_select = -1;
		m_text.text = text;
		// Any buttonNum other than 2 shows the single OK button.
		m_okButton.SetActive(buttonNum != 2);
		m_twoButton.SetActive(buttonNum == 2);
		if (buttonNum == 2 && buttonText != null)
		{
			// Copies only as many labels as both arrays hold.
			for (int i = 0; i < m_buttonText.Length && i < buttonText.Length; i++)
			{
				m_buttonText[i].text = buttonText[i];
			}
		}
		m_window.SetActive(true);
	}

	//押したボタン (押すまで -1)
	public int GetWindowSelectButton()
	{
		return m_select;
	}

	//ボタン押下 (OK と「はい」は 0、「いいえ」は 1)
	public void OnButtonClick(int no)
	{
		// Clicks after the window has closed are ignored, so only the first press is recorded.
		if (!m_window.activeSelf)
		{
			return;
		}
		m_select = no;
		m_window.SetActive(false);
		if (m_sePlay != null)
		{
			m_sePlay(no);
		}
	}
}

/*
 * Draws a non-negative integer as a row of digit images under this object. Init takes the sprite
 * and size of each digit from the template's children named "0" to "9", then creates one hidden
 * slot per digit. SetNumber clamps the value, fills slots from the ones digit upward, and places
 * them right to left from a start offset chosen by the alignment. Update copies m_alpha into the
 * alpha of the shown slots.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class RenterixNumberImage : MonoBehaviour
{
	public enum RenterixNumberImageClassDefine
	{
		RENTERIX_NUMBER_IMAGE_ALIGN_LEF = 0,
		RENTERIX_NUMBER_IMAGE_ALIGN_CENTER,
		RENTERIX_NUMBER_IMAGE_ALIGN_RIGHT,
	}
	public GameObject m_numberPrefab;
	public int m_maxDigits;
	public RenterixNumberImageClassDefine m_Align;
	public int m_space;
	public bool m_Zero;
	public bool m_widthUnify;
	private float m_maxWidth = 0;
	private int m_maxNum = 0;
	private int m_number = 0;
	private bool m_init = false;

	void Start()
	{
		// SetNumber may already have called Init before Start runs, so this check prevents a
		// second set of slots.
		if (!m_init)
		{
			Init();
		}
	}
	public void Init()
	{
		m_init = true;
		for (int i = 0; i < 10; i++)
		{
			m_numPrefabList.Add(m_numberPrefab.transform.Find(i.ToString()).gameObject);
			RectTransform rc = m_numPrefabList[i].GetComponent<RectTransform>();
			if (m_maxWidth < rc.sizeDelta.x)
			{
				m_maxWidth = rc.sizeDelta.x;
			}
		}

		for (int i = 0; i < m_maxDigits; i++)
		{
			// Builds the largest value that fits, e.g. 3 digits gives 999.
			m_maxNum = m_maxNum * 10 + 9;
			GameObject obj = Instantiate(m_numPrefabList[0], new Vector3(0, 0, 0), Quaternion.identity);
			obj.SetActive(false);
			obj.transform.SetParent(transform, false);
			RectTransform rc = obj.GetComponent<RectTransform>();
			Vector3 scale = rc.localScale;
			// After parenting, x and y scale are set back to 1 so each slot's size comes only from
			// sizeDelta.
			scale.x = 1.0f;
			scale.y = 1.0f;
			rc.localScale = scale;
			m_numObjList.Add(obj);
		}

		SetNumber(m_number);
	}
	public void SetNumber(int num)
	{
		if (!m_init)
		{
			Init();
		}
		if (num > m_maxNum)
		{
			num = m_maxNum;
		}
		else if (num < 0)
		{
			num = 0;
		}
		m_number = num;
		float sumWidth = 0;

		for (int i = 0; i < m_maxDigits; i++)
		{
			int n = num % 10;
			// Suppresses leading zeros unless m_Zero is set, but keeps slot 0 so zero shows as
			// "0". For 42 with 4 digits, slots 0 and 1 show 2 and 4, and slots 2 and 3 are hidden.
			if (n != 0 || num > 0 || m_Zero || i == 0)
			{
				Image image = m_numObjList[i].GetComponent<Image>();
				Image prefabImage = m_numPrefabList[n].GetComponent<Image>();
				image.sprite = prefabImage.sprite;
				Color col = image.color;
				col.a = m_alpha;
				image.color = col;
				RectTransform rc = m_numObjList[i].GetComponent<RectTransform>();
				RectTransform prefabRc = m_numPrefabList[n].GetComponent<RectTransform>();
				rc.sizeDelta = prefabRc.sizeDelta;
				if (m_widthUnify)
				{
					sumWidth += m_maxWidth;
				}
				else
				{
					sumWidth += prefabRc.sizeDelta.x;
				}
				if (i > 0)
				{
					// A gap is counted only between shown digits.
					sumWidth += m_space;
				}
				m_numObjList[i].SetActive(true);
			}
			else
			{
				m_numObjList[i].SetActive(false);
			}
			num = num / 10;
		}
		float pos = 0;
		// Digits are laid out leftward from pos, so starting at sumWidth puts the leftmost edge at
		// x = 0 for left alignment, and half of it centres the row.
		switch (m_Align)
		{
			case RenterixNumberImageClassDefine.RENTERIX_NUMBER_IMAGE_ALIGN_LEF:
				pos = sumWidth;
				break;
			case RenterixNumberImageClassDefine.RENTERIX_NUMBER_IMAGE_ALIGN_CENTER:
				pos = sumWidth / 2;
				break;
			case RenterixNumberImageClassDefine.RENTERIX_NUMBER_IMAGE_ALIGN_RIGHT:
				pos = 0;
				break;
		}
		for (int i = 0; i < m_maxDigits; i++)
		{
			// Shown slots are always contiguous from slot 0, so the first hidden slot ends the
			// row.
			if (!m_numObjList[i].activeSelf)
			{
				break;
			}
			RectTransform rc = m_numObjList[i].GetComponent<RectTransform>();
			Vector3 localPos = rc.localPosition;
			localPos.y = 0;
			if (m_widthUnify)
			{
				// With unified width every digit takes the widest digit's width, so the digits
				// line up in fixed columns.
				localPos.x = pos - m_maxWidth / 2;
				pos -= m_maxWidth;
			}
			else
			{
				localPos.x = pos - rc.sizeDelta.x / 2;
				pos -= rc.sizeDelta.x;
			}
			rc.localPosition = localPos;
			pos -= m_space;
		}
	}
	private List<GameObject> m_numObjList = new List<GameObject>();
	private List<GameObject> m_numPrefabList = new List<GameObject>();
	[SerializeField]
	private float m_alpha = 1.0f;
	private void Update()
	{
		for (int i = 0; i < m_maxDigits; i++)
		{
			if (!m_numObjList[i].activeSelf)
			{
				break;
			}
			Image image = m_numObjList[i].GetComponent<Image>();
			Color col = image.color;
			if (col.a != m_alpha)
			{
				col.a = m_alpha;
				image.color = col;
			}
		}
	}
}

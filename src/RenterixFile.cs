/*
 * Reads and writes whole files under Application.persistentDataPath synchronously. IsEnd is true
 * once a call returns, and GetData is null for a missing file or before any load.
 */
using UnityEngine;

//////////////////////////////////////////////////
//ファイルの読み書き (Application.persistentDataPath の下)
//////////////////////////////////////////////////
public class RenterixFile
{
	private bool m_end = false;
	private byte[] m_data = null;

	string GetPath(string fileName)
	{
		return System.IO.Path.Combine(Application.persistentDataPath, fileName);
	}

	//読み込み (ファイルが無ければ GetData は null)
	public void LoadFileData(string fileName)
	{
		m_end = false;
		m_data = null;
		string path = GetPath(fileName);
		if (System.IO.File.Exists(path))
		{
			m_data = System.IO.File.ReadAllBytes(path);
		}
		m_end = true;
	}

	//書き込み
	public void SaveFileData(string fileName, byte[] data)
	{
		m_end = false;
		// If the write throws, the exception leaves m_end false.
		System.IO.File.WriteAllBytes(GetPath(fileName), data);
		m_end = true;
	}

	public bool IsEnd() { return m_end; }
	public byte[] GetData() { return m_data; }
}

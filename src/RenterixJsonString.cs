/*
 * Turns a loaded JSON table into an id-to-string list for the current language. IsInit is polled
 * after construction and builds the list once the base class has finished reading. It takes the
 * column named by RenterixLanguage.GetLanguageName and lets an optional check callback skip
 * entries; GetStringData then searches the list.
 */
using UnityEngine;

using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System.Collections.Generic;


//////////////////////////////////////////////////
//json
//////////////////////////////////////////////////
public class RenterixJsonString : RenterixJsonFile
{
  //内部で持っているデータ
  protected List<StringData>  m_stringData = new List<StringData>();
  private bool m_initEnd = false;
  public RenterixJsonString(string fileName, RenterixJsonStringIndexCheck func = null) : base(fileName) { m_func = func; }
  private RenterixJsonStringIndexCheck m_func = null;

  public class StringData
  {
    public object id;
    public string data;
    public StringData(object _id, string _data) { id = _id; data = _data; }
  }
  public bool IsInit()
  {
    if(m_initEnd == false)
    {
      if(IsReadEnd() == true)
      {
        // ids and langSource line up index by index, since both come from the data rows in order.
        string[] ids = GetIdArray();
        string lang = RenterixLanguage.GetLanguageName();
        string[] langSource = GetDataArray(lang);
        // Set before filling, so the list is built only once.
        m_initEnd = true;

        for (int cnt = 0; cnt < ids.Length; cnt++)
        {
          // A callback that returns true leaves that entry out.
          if (m_func!=null && m_func(ids, langSource, cnt) == true) { continue; }
          m_stringData.Add(new StringData(ids[cnt], langSource[cnt]));
        }
      }
      else
      {
        return false;
      }
    }
    return true;
  }

  public string GetStringData(string id)
  {
    for(int cnt=0;cnt< m_stringData.Count;cnt++)
    {
      // Linear search: the first match wins and an unknown id gives an empty string.
      if ((string)m_stringData[cnt].id == id) { return m_stringData[cnt].data; }
    }
    return "";
  }
};

/*
 * Loads a JSON text asset through Addressables into a table: a list of rows, where row 0 holds the
 * column keys and each later row starts with its id. Loading completes asynchronously, so callers
 * poll IsReadEnd before using the lookups. While the data is missing, GetDataOne returns an empty
 * string and the array getters return null.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using System.Collections.Generic;

//////////////////////////////////////////////////
//json
//////////////////////////////////////////////////
public class RenterixJsonFile
{
  protected IList m_data;

  private bool m_end = false;
  public RenterixJsonFile(string fileName)
  {
    m_end = false;
    // Completed may fire later, and m_data stays null until then.
    var asset = Addressables.LoadAsset<TextAsset>(fileName);
    asset.Completed += (op)=>
    {
      // Any failure to read or parse leaves m_data null but still marks reading as done.
      try
      {
        string readStr = op.Result.text;
        m_data = MiniJSON.Json.Deserialize(readStr) as IList;
        Addressables.Release(op.Result);
      }
      catch(System.Exception)
      {
        m_data = null;
      }
      m_end = true;
    };
  }
  public bool IsReadEnd() { return m_end; }

  //設定したキー、IDに対応した文字列を返す
  public string GetDataOne(string key, string id)
  {
    if (m_data != null)
    {
      IList keyArray = (IList)m_data[0];
      // Column 0 of the header is the id column, so the key search starts at 1. For example, with
      // header [ID,JA,EN] and row [t1,x,y], GetDataOne("EN","t1") finds column 2 and returns "y".
      for (int a=1 ; a< keyArray.Count;a++)
      {
        if ((string)keyArray[a] == key)
        {
          // Only the first matching key column is searched; an unknown id falls out of the loop
          // and returns an empty string.
          for (int b = 1; b < m_data.Count; b++)
          {
            keyArray = (IList)m_data[b];
            if((string)keyArray[0] == id)
            { 
              return (string)keyArray[a];
            }
          } break;
        }
      }
    }
    return "";
  }
  //読み込んだjsonの１行目の配列を返す
  public string[] GetKeyArray()
  {
    if (m_data != null)
    {
      IList keyArray = (IList)m_data[0];
      // The id column is dropped, so the length is the header length minus one.
      string[] wkArray = new string[keyArray.Count - 1];
      for (int a = 1; a < keyArray.Count; a++)
      {
        wkArray[a - 1] = (string)keyArray[a];
      }

      return wkArray;
    }
    return null;
  }
  //読み込んだjsonの１要素の配列を返す
  public string[] GetIdArray()
  {
    if (m_data != null)
    {
      string[] wkArray = new string[m_data.Count - 1];
      for (int a = 1; a < m_data.Count; a++)
      {
        IList keyArray = (IList)m_data[a];
        wkArray[a - 1] = (string)keyArray[0];
      }

      return wkArray;
    }
    return null;
  }


  //設定したキー変数に対応したデータ配列を返す
  public string[] GetDataArray(string key)
  {
    if (m_data != null)
    {
      IList keyArray = (IList)m_data[0];
      for (int a = 1; a < keyArray.Count; a++)
      {
        if ((string)keyArray[a] == key)
        {
          // One entry per data row in row order, matching GetIdArray index by index.
          string[] wkArray = new string[m_data.Count - 1];
          for (int b = 1; b < m_data.Count; b++)
          {
            keyArray = (IList)m_data[b];
            wkArray[b - 1] = (string)keyArray[a];
          }
          return wkArray;
        }
      }
    }
    return null;
  }

};

/*
 * Static helpers for packed bit flags, little-endian integers in byte arrays, fixed-width number
 * strings and date arithmetic. The bit helpers treat an int or byte array as one long bit string:
 * bit no lives in element no/32 at position no%32, or in element no/8 at position no%8. An index
 * beyond the array throws IndexOutOfRangeException.
 */
using UnityEngine;

//////////////////////////////////////////////////
//
//機能を実行する上で必要な機能まとめ
//
//////////////////////////////////////////////////
public class RenterixMain
{
  //配列ビットの取得
  public static bool GetBitArray(int[] arrayData, int no)
  {
    // Example: no=37 reads element 1, bit 5.
    if (((arrayData[no / 32] >> (no % 32)) & 0x01) == 1)
    {
      return true;
    }
    else
    {
      return false;
    }
  }
  public static bool GetBitArray(byte[] arrayData, int no)
  {
    if (((arrayData[no / 8] >> (no % 8)) & 0x01) == 1)
    {
      return true;
    }
    else
    {
      return false;
    }
  }
  //配列ビットの設定
  public static void SetBitArray(int[] arrayData, int no)
  {
    arrayData[no / 32] |= (1 << (no % 32));
  }
  //配列ビットの設定
  public static void SetBitArray(byte[] arrayData, int no)
  {
    arrayData[no / 8] |= (byte)(1 << (no % 8));
  }
  //配列のビットを落とす
  public static void UnsetBitArray(int[] arrayData, int no)
  {
    arrayData[no / 32] &= ~(1 << (no % 32));
  }
  //配列のビットを落とす
  public static void UnsetBitArray(byte[] arrayData, int no)
  {
    arrayData[no / 8] &= (byte)~(1 << (no % 8));
  }

  //byte配列にintを入れる
  public static void SetByteFromInt(byte[] bin, int set, int bin_no = 0)
  {
    // Little-endian, lowest byte first; e.g. 0x12345678 writes 78 56 34 12 starting at bin_no.
    for (int cnt = 0; cnt < 4; cnt++)
    {
      bin[bin_no + cnt] = (byte)((set >> (8 * cnt)) & 0xff);
    }

  }
  //byte配列からintを取る
  public static int GetByteToInt(byte[] bin, int bin_no = 0)
  {
    int work = 0;
    for (int cnt = 0; cnt < 4; cnt++)
    {
      // Each byte is 0..255 before shifting, so the bytes combine without sign extension and the
      // fourth byte sets the sign bit.
      work |= (bin[bin_no + cnt] << (cnt * 8));
    }
    return work;
  }
  //3byteにする
  public static int GetByteTo3Byte(byte[] bin, int bin_no = 0)
  {
    int work = 0;
    for (int cnt = 0; cnt < 3; cnt++)
    {
      // Three bytes give 0..16777215, so the result is never negative.
      work |= (bin[bin_no + cnt] << (cnt * 8));
    }
    return work;
  }
  //2byteにする
  public static int GetByteToShort(byte[] bin, int bin_no = 0)
  {
    int work = 0;
    for (int cnt = 0; cnt < 2; cnt++)
    {
      // The result is 0..65535 and is not sign-extended the way a C# short would be.
      work |= (bin[bin_no + cnt] << (cnt * 8));
    }
    return work;
  }

  //定数を数字配列にする
  public static string RenterixNumberString(int num, int zero, int radix = 10)
  {
    //必要桁数を求める
    string numStr = "";
    long ketWork = 0;
    for (int cnt = 0; cnt < zero; cnt++)
    {
      numStr += "0";
      // ketWork ends as the largest value that fits in zero digits; e.g. zero=3 with radix 10
      // gives 0, 9, 99, 999.
      ketWork = ketWork * radix + (radix - 1);
    }
    if ( num > ketWork)
    {
      // Larger numbers are clamped; e.g. 1234 with zero=3 becomes "999".
      num = (int)ketWork;
    }
    // Convert.ToString accepts only radix 2, 8, 10 or 16.
    numStr += System.Convert.ToString(num, radix);
    // The zeros are prepended and then the last zero characters kept; e.g. 42 with zero=4 gives
    // "000042" and then "0042".
    return numStr.Substring(numStr.Length - zero, zero);
  }

  //日付の足し算
  public static System.DateTime RenterixAddDays(System.DateTime t, int d)
  {
    // DateTime is a value type, so the caller's value is unchanged and only the return value
    // carries the result.
    t = t.AddDays(d);
    return t;
  }
}

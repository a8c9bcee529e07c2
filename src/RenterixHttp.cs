/*
 * Sends HTTP POST requests as coroutines and keeps the outcome in fields that callers poll.
 * HttpRequest appends a time-based query parameter, stores the request settings and starts
 * SendHttp. IsEnd turns true once the response has been handled. After that, GetErrorNo and the
 * getter for the chosen mode (bytes, parsed JSON or text) hold the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Networking;

public class RenterixHttp : MonoBehaviour
{

	 // サーバのアドレス
	 public const string HTTP_SERVER_URL = "https://server.example/";
	 public const string HTTP_DEBUG_SERVER_URL = "http://192.168.2.103/";

	 private	bool					m_isEnd;
	 private	bool					m_isBinary;
	 private	bool					m_isJson;
	 private	string					m_url;
	 private	WWWForm					m_post;
	 private	byte[]					m_result_byte;
    private string m_result_text;
	 private	object					m_result_data;
	 private RENTERIX_RESULT_ERROR_NO	m_errNo;

	 //開始
	 public void HttpRequest(string url,WWWForm postData, bool isJson = true, bool isBinary = false, DownloadHandlerScript handler = null)
	 {
		 //キャッシュ対策
		 System.DateTime nowtime = System.DateTime.Now;
		 // The timestamp makes each URL unique; it is joined with & when a query already exists,
		 // e.g. a?x=1 becomes a?x=1&t=…, and with ? otherwise.
		 if (url.LastIndexOf("?") >= 0)
		 {
			 url += "&t=" + nowtime.ToBinary();
		 }
		 else
		 {
			 url += "?t=" + nowtime.ToBinary();
		 }

		 m_post = postData;
		 m_url = url;
		 m_isJson = isJson;
		 m_isBinary = isBinary;
		 // Cleared before the coroutine starts so IsEnd reads false until SendHttp finishes.
		 m_isEnd = false;
		 StartCoroutine(SendHttp(handler));
	 }

	 //終了チェック
	 public bool	IsEnd()
	 {
		 return m_isEnd;
	 }
	 public byte[]	GetResultByte()
	 {
		 return m_result_byte;
	 }
	 public string	GetResultText()
	 {
		 return m_result_text;
	 }
	 public object	GetResultData()
	 {
		 return m_result_data;
	 }
	 public RENTERIX_RESULT_ERROR_NO	GetErrorNo()
	 {
		 return m_errNo;
	 }



	 // HTTP通信をコルーチンで行う
	 private	IEnumerator SendHttp(DownloadHandlerScript handler = null)
	 {
		using var request = UnityWebRequest.Post( m_url, m_post );
		if (handler != null) {
			request.downloadHandler = handler;
		}
		yield return request.SendWebRequest();
		// An HTTP error status maps to the database error code and a transport failure to the
		// network code.
		if (request.isHttpError) {
			m_errNo	= RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR;
		}else if ( request.isNetworkError ) {
			m_errNo	= RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_NETWORK;
		} else {
			m_errNo	= RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_NON;
			if (m_isBinary)
			{
				m_result_byte = request.downloadHandler.data;
			}
			else if (m_isJson)
			{
				try {
					// The body must be a JSON object; an ERROR_NO number, read as long, replaces
					// the success code, and any parse or cast failure reports the database error.
					m_result_data = MiniJSON.Json.Deserialize(request.downloadHandler.text);

					Dictionary<string, object> result_data = m_result_data as Dictionary<string, object>;
					if (result_data.ContainsKey("ERROR_NO")) {
						long errNo = (long)result_data["ERROR_NO"];
						m_errNo = (RENTERIX_RESULT_ERROR_NO)errNo;
					}
				} catch (System.Exception) {
					m_errNo	= RENTERIX_RESULT_ERROR_NO.RESULT_ERROR_NO_DBERROR;
				}
			}
			else
			{
				m_result_text	= request.downloadHandler.text;
			}
		}
		// Reached after each outcome above, so pollers of IsEnd stop waiting on errors too.
		m_isEnd		= true;
	 }

	public class RenterixPostData
	{
		public string name;
		public string value;
		public RenterixPostData(string _name, string _value)
		{
			name = _name;
			value = _value;
		}
	}
	 /// <summary>
	 /// Builds a form-encoded body by escaping each name and value and joining the pairs with
	 /// &amp;; null input gives an empty string.
	 /// </summary>
	 private string EncodeHTMLForm(List<RenterixPostData> data)
	 {
		 if (null == data) {
			 return "";
		 }

		 string body = "";

		 for (int cnt = 0; cnt < data.Count; cnt++) {
			 if(body != "")
			 {
				 body += "&";
			 }
			 body += UnityWebRequest.EscapeURL(data[cnt].name) + "=" + UnityWebRequest.EscapeURL(data[cnt].value);
		 }
		 return body;
	 }


}

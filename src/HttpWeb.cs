/*
 * Sends alert requests as JSON POST bodies through WWW coroutines. CallPhone starts an email
 * request and a phone request to the same host together, without waiting for either to finish.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using LitJson;

public class HttpWeb : MonoBehaviour {

    public void CallPhone(int i)
    {
        switch (i)
        { 
            case 0:
                break;
            case 1:
                break;
        }
      string StaticIP="203.0.113.10:23457";  
   // The email content is the local time as yyyy-MM-dd HH:mm:ss followed by a reason label.
   StartCoroutine(
      PostRequest("http://" + StaticIP +"/email", "YOUR_API_KEY", "alerts@mail.example", "登陆失败警告", "失败时间:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") +" 失败原因:")
      );
   StartCoroutine(
      PostRequest("http://" + StaticIP + "/phone", "YOUR_API_KEY", "00000000000")
      );
    }

   static public IEnumerator PostRequest(string url, string key, string addr, string subject, string content)
   {
      byte[] post_data = null;
      JsonData json = new JsonData();
      json["key"] = key;
      json["addr"] = addr;
      json["subject"] = subject;
      json["content"] = content;
      // The body is {"key","addr","subject","content"} as UTF-8 JSON; WWW with post data sends a
      // POST.
      post_data = Encoding.UTF8.GetBytes(json.ToJson());
      WWW www = new WWW(url, post_data);
      // Waits until the request finishes, then logs either the error or the response text.
      yield return www;
      if (www.error != null)
      {
          Debug.LogError(www.error);
      }
      else
      {
          Debug.Log(www.text);
      }
   }

   /// <summary>
   /// Same flow as the email overload, but the JSON carries only key and phone.
   /// </summary>
   static public IEnumerator PostRequest(string url, string key, string phone)
   {
      byte[] post_data = null;
      JsonData json = new JsonData();
      json["key"] = key;
      json["phone"] = phone;
      post_data = Encoding.UTF8.GetBytes(json.ToJson());
      WWW www = new WWW(url, post_data);
      yield return www;
      if (www.error != null)
      {
          Debug.LogError(www.error);
      }
      else
      {
          Debug.Log(www.text);
      }
   }
}

// Stand-in for Unity's device/platform services: Application, SystemLanguage, Screen, QualitySettings, Input/Touch,
// Debug and AndroidJavaObject (there is no Java VM here: constructing one throws, as on a non-Android player).
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string persistentDataPath => Host.PersistentDataPath;

        public static void OpenURL(string url)
        {
            // Unity opens the URL in the system browser, while this stub only prints it and
            // records it in Host.OpenedUrls.
            Console.WriteLine("[OpenURL] " + url);
            Host.OpenedUrls.Add(url);
        }

        const string Codes = "af:Afrikaans ar:Arabic bg:Bulgarian ca:Catalan cs:Czech da:Danish de:German el:Greek en:English "
            + "es:Spanish et:Estonian fi:Finnish fr:French hu:Hungarian id:Indonesian it:Italian ja:Japanese ko:Korean lt:Lithuanian "
            + "lv:Latvian nl:Dutch nb:Norwegian no:Norwegian pl:Polish pt:Portuguese ro:Romanian ru:Russian sk:Slovak sl:Slovenian "
            + "hr:SerboCroatian sr:SerboCroatian sv:Swedish th:Thai tr:Turkish uk:Ukrainian vi:Vietnamese";

        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                string code = c.TwoLetterISOLanguageName;
                if (code == "zh") return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK")
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                // The language comes from the current UI culture rather than the device setting.
                // Codes missing from the list, such as Hebrew or Icelandic, give Unknown, where
                // Unity would name the language.
                int i = Codes.IndexOf(code + ":", StringComparison.Ordinal);
                if (i < 0 || (i > 0 && Codes[i - 1] != ' ')) return SystemLanguage.Unknown;
                int s = i + code.Length + 1, e = Codes.IndexOf(' ', s);
                return Enum.Parse<SystemLanguage>(e < 0 ? Codes.Substring(s) : Codes.Substring(s, e - s));
            }
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        internal static bool s_held, s_prev, s_down;
        static Vector3 s_mousePosition;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        // as Unity does by default, the first touch is also reported as the mouse (position and button 0)
        public static Vector3 mousePosition { get => touches.Length > 0 ? touches[0].position : s_mousePosition; internal set => s_mousePosition = value; }
        internal static bool Held => s_held || (touches.Length > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled);
        /// <summary>
        /// Only button 0 is simulated, so buttons 1 and 2 always read as not pressed, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) => throw new Exception("No Java VM: " + className);
        public T CallStatic<T>(string methodName, params object[] args) => throw new Exception("No Java VM");
    }
}

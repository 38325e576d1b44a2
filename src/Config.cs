/*
 * Stores the URL checker's display, HTTP request and BASIC authentication settings, and saves and
 * loads them as JSON text. A Config starts with the Buth result type, and set or the copy
 * constructor copies another instance field by field. getJsonString writes a header with the
 * application's file version and the format version, then the settings, passing each string
 * through escapeJson. setJsonString reads parsed JSON back and updates only the fields whose keys
 * are present, so it can be applied over an existing instance.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace checkWebURL.Libs
{
    public class Config
    {
        /// <summary>
        /// Saved in JSON as its integer value, so ResultOnly is 0 and Buth is 1, the two cases
        /// setJsonString maps back.
        /// </summary>
        public enum ResultType
        {
            ResultOnly,                 /// <summary>結果だけ表示
            Buth                        /// <summary>両方表示
        };

        /// <summary>結果画面表示</summary>
        public ResultType res_type;
        /// <summary>フォント名</summary>
        public string font_name;
        /// <summary>フォントサイズ</summary>
        public int font_size;
        /// <summary>リダイレクトを追跡する</summary>
        public bool followRedirectFlag = true;
        /// <summary>カスタムユーザーエージェントを使用する</summary>
        public bool customUserAgentFlag = false;
        /// <summary>カスタムユーザーエージェントユーザーエージェント文字列</summary>
        public string customerUserAgentString = "";
        /// <summary>BASIC認証を使用する</summary>
        public bool BasicAuthFlag = false;
        /// <summary>BASIC認証の時のユーザーID</summary>
        public string BasicUserID = "";
        /// <summary>BASIC認証の時のパスワード</summary>
        public string BasicPassword = "";
        /// <summary>バージョン情報</summary>
        public static string version { get { return "1.0.1"; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Config()
        {
            // Only the result type gets a default here; font_name stays null and font_size 0 until
            // they are set or loaded, while the other fields take their initializers.
            this.res_type = ResultType.Buth;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        /// <param name="trg"></param>
        public Config(Config trg)
        {
            // Field initializers run first and are then overwritten by the copied values.
            this.set(trg);
        }

        /// <summary>
        /// 設定をコピー
        /// </summary>
        /// <param name="trg"></param>
        public void set(Config trg)
        {
            this.res_type = trg.res_type;
            this.font_name = trg.font_name;
            this.font_size = trg.font_size;
            this.followRedirectFlag = trg.followRedirectFlag;
            this.customUserAgentFlag = trg.customUserAgentFlag;
            this.customerUserAgentString = trg.customerUserAgentString;
            this.BasicAuthFlag = trg.BasicAuthFlag;
            this.BasicUserID = trg.BasicUserID;
            this.BasicPassword = trg.BasicPassword;
        }

        // ここから先が JSONファイルの入出力

        /// <summary>
        /// JSON文字列を作成する
        /// </summary>
        /// <returns></returns>
        public string getJsonString()
        {

            // The app_version in the header comes from the file version of the running assembly,
            // while format_version is the fixed version property.
            var ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            // The JSON is built by hand: string values go through escapeJson so they stay valid
            // literals, while numbers and flags are written without quotes.
            string output = "{";
            output += "\"header\":{";
            output += "\"app_version\":\"" + ver.FileVersion + "\",";
            output += "\"format_version\":\"" + version + "\"";
            output += "},";
            output += "\"result_type\" : " + (int)this.res_type + ", ";
            output += "\"font_name\" : \"" + escapeJson(this.font_name) + "\", ";
            output += "\"font_size\" : " + this.font_size + ", ";
            // Booleans are written as 1 or 0 rather than true or false, matching the int cast
            // setJsonString uses to read them back.
            output += "\"UserAgent\" : " + ((customUserAgentFlag == true) ? 1 : 0) + ", ";
            output += "\"UserAgentString\" : \"" + escapeJson(this.customerUserAgentString) + "\", ";
            output += "\"BasicAuthFlag\" : " + ((BasicAuthFlag == true) ? 1 : 0) + ", ";
            output += "\"BasicUserID\" : \"" + escapeJson(this.BasicUserID) + "\", ";
            output += "\"BasicPassword\" : \"" + escapeJson(this.BasicPassword) + "\" ";
            output += "}";

            return output;
        }

        /// <summary>
        /// JSON文字列リテラル用にエスケープする
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string escapeJson(string s)
        {
            // A null string becomes an empty string, so an unset font name is written as "".
            if (s == null) return "";
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// JSON文字列から設定を更新する
        /// </summary>
        /// <param name="json_string"></param>
        /// <returns></returns>
        public bool setJsonString(string json_string)
        {
            // Any key missing from the JSON leaves the current field value as it is, so loading a
            // file with fewer keys keeps the earlier settings.
            var json = Codeplex.Data.DynamicJson.Parse(json_string);
            {   // 結果として表示する項目
                if (json.IsDefined("result_type"))
                {
                    if (json.result_type != null)
                    {
                        // result_type is applied only when it is a number; a value other than 0 or
                        // 1 (for example 2) is ignored and the current type is kept.
                        if (json.result_type is double)
                        {
                            switch ((int)json.result_type)
                            {
                                case 0: this.res_type = Config.ResultType.ResultOnly; break;
                                case 1: this.res_type = Config.ResultType.Buth; break;
                                default: break;
                            }
                        }
                    }
                }
            }
            {   // フォント名
                if (json.IsDefined("font_name"))
                {
                    this.font_name = (string)json.font_name;
                }
            }
            {   // フォントサイズ
                if (json.IsDefined("font_size"))
                {
                    this.font_size = (int)json.font_size;
                }
            }
            {   // カスタムユーザーエージェントを使用するかどうか
                if (json.IsDefined("UserAgent"))
                {
                    // Any nonzero number turns the flag on, so 2 reads as true, just like 1.
                    this.customUserAgentFlag = ((int)json.UserAgent == 0) ? false : true;
                }
            }
            {   // ユーザーエージェント文字列
                if (json.IsDefined("UserAgentString"))
                {
                    this.customerUserAgentString = (string)json.UserAgentString;
                }
            }
            {   // BASIC認証を使用するかどうか
                if (json.IsDefined("BasicAuthFlag"))
                {
                    this.BasicAuthFlag = ((int)json.BasicAuthFlag == 0) ? false : true;
                }
            }
            {   // BASIC認証の時のユーザーID
                if (json.IsDefined("BasicUserID"))
                {
                    this.BasicUserID = (string)json.BasicUserID;
                }
            }
            {   // BASIC認証の時のパスワード
                if (json.IsDefined("BasicPassword"))
                {
                    this.BasicPassword = (string)json.BasicPassword;
                }
            }
            // The method returns true whenever it reaches this point; no other result is returned.
            return true;
        }
    }
}

/*
 * Checks a user and application name against an HTTP authentication endpoint. Authenticate
 * validates its inputs and picks BasicAuthenticate or NormalAuthenticate from the IsBasic flag.
 * Each of those wraps MakeXML's request document in a form-encoded POST to TargetURL, optionally
 * through the proxy read from UserRegistryIO, and returns the response body. ParseXML then returns
 * true only when the first result element reads OK. TargetURL, TimeOut and the Basic settings are
 * read from the fields at call time, so set them before Authenticate; HTTP failures surface as
 * FeliCaProxyServiceException, while other failures end as false.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using FeliCaProxyService;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Client
{
    class AuthClient
    {
        // 認証要求タグ
        const string REQ_TAG_TOP = "<?xml version=\"1.0\"?><felica_proxy>";
        const string REQ_TAG_USER_NAME_TOP = "<user_name>";
        const string REQ_TAG_USER_NAME_BOTTOM = "</user_name>";
        const string REQ_TAG_APP_NAME_TOP = "<application_name>";
        const string REQ_TAG_APP_NAME_BOTTOM = "</application_name>";
        const string REQ_TAG_BOTTOM = "</felica_proxy>";
        // 認証応答タグ
        const string RES_TAG_RESULT = "result";
        // Basic認証が必要か否か
        private bool basicAuth = false;
        // 認証URL
        private string url = "";
        // タイムアウト
        private int timeout = 30000;
        /// <summary>
        /// Basic credentials are used only on the Basic path and are ignored when IsBasic is false.
        /// </summary>
        private string basicUser = "";
        private string basicPassword = "";
        /**
         * コンストラクタ
         */
        public AuthClient()
        {
        }

        /**
         * 認証処理実行
         */
        public bool Authenticate(string user, string appli)
        {
            // 入力チェック
            if (user == null || user.Length == 0 ||
                appli == null || appli.Length == 0)
            {
                // Null or empty names fail here before any network traffic, so they never raise an
                // exception.
                return false;
            }

            // The response body goes straight to ParseXML, so an empty body left by a caught
            // non-web failure becomes false there.
            string strResponseTxt = basicAuth ? BasicAuthenticate(user, appli) : NormalAuthenticate(user, appli);
            return ParseXML(strResponseTxt);
        }

        /**
         * 認証処理実行(Basic認証あり)
         */
        private string BasicAuthenticate(string user, string appli)
        {
            // 応答の文字列
            string strResponseTxt = "";
            // 応答データストリーム
            System.IO.Stream ioResponse = null;
            // 送信データストリーム
            System.IO.Stream ioRequest = null;
            // 応答読み込みストリーム
            System.IO.StreamReader sr = null;
            // 応答を受け取る HTTP 接続オブジェクト
            System.Net.WebResponse web = null;

            try {
                //UTF-8エンコード
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                // The XML is URL-encoded as UTF-8 into the single form field request; the result
                // holds only ASCII characters, so the ASCII conversion below loses nothing and the
                // byte count matches Content-Length.
                string strParam = "request="+HttpUtility.UrlEncode(MakeXML(user,appli), enc);
                
                //POST送信するデータを属性値バイトデータにエンコードする
                byte[] postDate = System.Text.Encoding.ASCII.GetBytes(strParam);

                //指定されたURIでHTTPWebRequestを作成する
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

                //タイムアウト値の設定（ミリ秒）
                req.Timeout = timeout;
                //MethodにPOSTを指定
                req.Method = "POST";

                // プロキシ経由する場合はプロキシを取得

                UserRegistryIO io = new UserRegistryIO();
                // Proxy settings are reread from UserRegistryIO on every call, so a change applies
                // to the next authentication.
                bool proxyEnable = io.GetProxyEnable();
                string proxyServer = io.GetProxyServer();
                if (proxyEnable) {
                    System.Net.WebProxy proxy = new System.Net.WebProxy();
                    Uri newUri = new Uri("http://"+proxyServer);
                    proxy.Address = newUri;
                    req.Proxy = proxy;
                }

                //ContentTypeにx-www-form-urlencodedを指定
                //ヘッダのContent-Typeに"application/x-www-form-urlencoded"をセットする
                req.ContentType = "application/x-www-form-urlencoded";

                // BASIC認証準備
                req.PreAuthenticate = true;
                // With PreAuthenticate set, the Authorization header can be sent up front on later
                // requests to the same URI instead of only after a 401 challenge.
                req.Credentials = new NetworkCredential(basicUser, basicPassword);

                //ポスト送信するデータのサイズを指定
                //ヘッダのContent-Lengthに送信するデータのバイト数をセットする
                req.ContentLength = postDate.Length;

                //ストリームを取得
                ioRequest = req.GetRequestStream();
                // POSTデータ送信
                ioRequest.Write(postDate, 0, postDate.Length);

                // 応答を取得
                web = req.GetResponse();
                // ストリームを取得
                ioResponse = web.GetResponseStream();
                // 取得したストリームを文字コードUTF8で開く
                sr = new System.IO.StreamReader(ioResponse, enc);
                // 取得したストリームを末尾まで読み込む
                strResponseTxt = sr.ReadToEnd();
            }
            catch (WebException we){
                string strMessage = we.Message;
                // Default code for failures without an HTTP status, such as timeouts or connection
                // errors.
                int errorCode = 998001;
                int resCode = 200;

                // エラーコード取得
                if (we.Status == WebExceptionStatus.ProtocolError) {
                    // A ProtocolError carries the server's HttpWebResponse, whose status code
                    // replaces the default 200.
                    HttpWebResponse errorRes = (HttpWebResponse)we.Response;
                    resCode = (int)errorRes.StatusCode;
                }
                if (resCode != 200) {
                    // Status 404 gives 998404 and 500 gives 998500; a non-protocol error keeps
                    // resCode at 200 and so stays 998001.
                    errorCode = 998000+resCode;
                }
                // This exception propagates out of Authenticate; only non-web exceptions reach the
                // empty catch below, which leaves the response string empty.
                throw new FeliCaProxyServiceException(errorCode,strMessage);
            }
            catch (Exception){
            }
            finally {
                // Close を失敗したら無視する
                if (sr != null) { try { sr.Close(); } catch (Exception) { } }
                // Each Close is guarded separately, so a failure closing one resource still lets
                // the remaining ones be closed.
                if (ioResponse != null) { try { ioResponse.Close(); } catch (Exception) { } }
                if (web != null) { try { web.Close(); } catch (Exception) { } }
                if (ioRequest != null) { try { ioRequest.Close(); } catch (Exception) { } }
            }
            // Empty unless the whole body was read without an exception.
            return strResponseTxt;
        }

        /**
         * 認証処理実行(Basic認証なし)
         */
        private string NormalAuthenticate(string user, string appli)
        {
            // 応答の文字列
            string strResponseTxt = "";
            // 応答データストリーム
            System.IO.Stream ioResponse = null;
            // 送信データストリーム
            System.IO.Stream ioRequest = null;
            // 応答読み込みストリーム
            System.IO.StreamReader sr = null;
            // 応答を受け取る HTTP 接続オブジェクト
            System.Net.WebResponse web = null;

            // Same flow as BasicAuthenticate, except that no credentials are attached and the
            // request stays a plain WebRequest whose concrete type follows the URL scheme.
            try {
                //UTF-8エンコード
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                string strParam = "request="+HttpUtility.UrlEncode(MakeXML(user,appli), enc);
                
                //POST送信するデータを属性値バイトデータにエンコードする
                byte[] postDate = System.Text.Encoding.ASCII.GetBytes(strParam);

                //指定されたURIでHTTPWebRequestを作成する
                WebRequest req = WebRequest.Create(url);

                //タイムアウト値の設定（ミリ秒）
                req.Timeout = timeout;
                //MethodにPOSTを指定
                req.Method = "POST";

                // プロキシ経由する場合はプロキシを取得

                UserRegistryIO io = new UserRegistryIO();
                bool proxyEnable = io.GetProxyEnable();
                string proxyServer = io.GetProxyServer();
                if (proxyEnable) {
                    System.Net.WebProxy proxy = new System.Net.WebProxy();
                    Uri newUri = new Uri("http://"+proxyServer);
                    proxy.Address = newUri;
                    req.Proxy = proxy;
                }

                //ContentTypeにx-www-form-urlencodedを指定
                //ヘッダのContent-Typeに"application/x-www-form-urlencoded"をセットする
                req.ContentType = "application/x-www-form-urlencoded";
                //ポスト送信するデータのサイズを指定
                //ヘッダのContent-Lengthに送信するデータのバイト数をセットする
                req.ContentLength = postDate.Length;

                //ストリームを取得
                ioRequest = req.GetRequestStream();
                // POSTデータ送信
                ioRequest.Write(postDate, 0, postDate.Length);

                // 応答を取得
                web = req.GetResponse();
                // ストリームを取得
                ioResponse = web.GetResponseStream();
                // 取得したストリームを文字コードUTF8で開く
                sr = new System.IO.StreamReader(ioResponse, enc);
                // 取得したストリームを末尾まで読み込む
                strResponseTxt = sr.ReadToEnd();
            }
            catch (WebException we)
            {
                string strMessage = we.Message;
                int errorCode = 998001;
                int resCode = 200;
                
                // エラーコード取得
                if (we.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse errorRes = (HttpWebResponse)we.Response;
                    resCode = (int)errorRes.StatusCode;
                }
                if (resCode != 200)
                {
                    errorCode = 998000 + resCode;
                }
                // Same error-code rule as the Basic path: 998000 plus the HTTP status, or 998001
                // when there is none.
                throw new FeliCaProxyServiceException(errorCode, strMessage);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Close を失敗したら無視する
                if (sr != null) { try { sr.Close(); } catch (Exception) { } }
                if (ioResponse != null) { try { ioResponse.Close(); } catch (Exception) { } }
                if (web != null) { try { web.Close(); } catch (Exception) { } }
                if (ioRequest != null) { try { ioRequest.Close(); } catch (Exception) { } }
            }
            return strResponseTxt;
        }

        /**
         * XML文字列を作成する
         */
        private string MakeXML(string user, string appli)
        {
            // User "a" and application "b" give the declaration followed by
            // <felica_proxy><user_name>a</user_name><application_name>b</application_name></felica_proxy>.
            string strXML = REQ_TAG_TOP
                + REQ_TAG_USER_NAME_TOP + user + REQ_TAG_USER_NAME_BOTTOM
                + REQ_TAG_APP_NAME_TOP + appli + REQ_TAG_APP_NAME_BOTTOM
                + REQ_TAG_BOTTOM;
            return strXML;
        }

        /**
         * XML文字列を解析する
         */
        private bool ParseXML(string strXML)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on malformed or empty input, and the catch below turns that into
                // false.
                doc.LoadXml(strXML);
                XmlNodeList resultNode = doc.GetElementsByTagName(RES_TAG_RESULT);
                if (resultNode.Count > 0)
                {
                    // Only the first result element counts. Its text is upper-cased, so ok, Ok and
                    // OK all pass, while any other value, including one with surrounding
                    // whitespace, fails.
                    string strResult = resultNode[0].InnerText.ToUpper();
                    if (strResult.CompareTo("OK") == 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /**
         * プロパティ部
         */
        // 認証URL
        public string TargetURL
        {
            get { return url; }
            set { url = value; }
        }
        // タイムアウト
        public int TimeOut
        {
            get { return timeout; }
            // Milliseconds, copied into the request's Timeout; the default is 30000.
            set { timeout = value; }
        }

        // Basic認証か否か
        public bool IsBasic
        {
            get { return basicAuth; }
            // Decides which request method Authenticate uses.
            set { basicAuth = value; }
        }
        // Basic認証のユーザ
        public string BasicUser
        {
            get { return basicUser; }
            set { basicUser = value; }
        }
        // Basic認証のパスワード
        public string BasicPassword
        {
            get { return basicPassword; }
            set { basicPassword = value; }
        }
    }
}

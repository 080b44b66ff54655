/*
 * Holds the function_name strings for the mobile push actions. MobileFeliCaCommand matches a
 * request's function_name against READ, WRITE, APPLI, WEBTO and MAILTO, so changing a value
 * changes which handler receives the request.
 */
namespace FeliCaProxyService.Access.Mobile
{
    static class PushMode
    {
        // アプリケーション起動機能
        public const string APPLI = "mobile_felica_execute_iappli";

        // 読み書き機能（Push）
        public const string READ = "mobile_felica_read";
        public const string WRITE = "mobile_felica_write";

        // Web連携機能
        public const string WEBTO = "mobile_felica_webto";
        // Mail連携機能
        public const string MAILTO = "mobile_felica_mailto";

        // バイブレーション
        public const string VIBRATION = "mobile_felica_vibration";
        // 警告ダイアログ
        public const string POPUP = "mobile_felica_popup";
    }
}

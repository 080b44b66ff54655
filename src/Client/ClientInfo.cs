/*
 * Holds one client's record (library version, timestamp, license key, path, active flag, handle)
 * and converts it to and from one comma-separated line ending in ";". GetString writes six fields
 * in a fixed order and SetString reads them back in that same order, so the two methods must
 * change together.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Client
{
    class ClientInfo
    {
        /// <summary>
        /// Starts as "FreeVersion"; SetString accepts only that value or "SharewareVersion" for
        /// this field.
        /// </summary>
        private string library_version = "FreeVersion";
        internal string Library_Version
        {
            get { return library_version; }
            set { library_version = value; }
        }
        /// <summary>
        /// Neither constructor sets this, so it keeps the default DateTime and GetString then
        /// writes "0001/01/01 00:00:00".
        /// </summary>
        private DateTime time;
        public DateTime Time
        {
            get { return time; }
            set { time = value; }
        }
        private string license_key;
        public string License_key
        {
            get { return license_key; }
            set { license_key = value; }
        }
        private string path;
        public string Path
        {
            get { return path; }
            set { path = value; }
        }
        private bool active;
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
        private long handle;
        public long Handle
        {
            get { return handle; }
            set { handle = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientInfo()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientInfo(string library_version, string license_key, string path, long socket_handle)
        {
            this.library_version = library_version;
            this.license_key = license_key;
            this.path = path;
            this.handle = socket_handle;
        }

        /// <summary>
        /// エンコードして文字列に変換する
        /// </summary>
        public string GetString()
        {
            // Example: the four-argument constructor with ("FreeVersion", "K", "P", 5) and no
            // other changes gives "FreeVersion,0001/01/01 00:00:00,K,P,False,5;".
            string temp = "";
            temp = temp + library_version + ",";
            temp = temp + time.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ",";
            temp = temp + license_key + ",";
            temp = temp + path + ",";
            temp = temp + active.ToString() + ",";
            temp = temp + handle.ToString();
            temp = temp + ";";
            return temp;
        }

        /// <summary>
        /// 文字列からデコードして各データを設定する
        /// </summary>
        public bool SetString(string data)
        {
            try
            {
                // A comma inside the license key or path yields more than six parts, so such a
                // record is rejected here.
                string[] datas = data.Split(",".ToCharArray());
                if (datas.Length != 6)
                    return false;

                if ("SharewareVersion" == datas[0] || "FreeVersion" == datas[0])
                    library_version = datas[0];
                else
                    return false;
                // ParseExact throws when the text does not match the pattern, and the catch
                // returns false; fields assigned before a failing step keep their new values.
                time = DateTime.ParseExact(datas[1], "yyyy/MM/dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);
                license_key = datas[2];
                path = datas[3];
                // Only the exact text "True" sets the flag; "true" or anything else leaves it
                // false.
                active = ((datas[4].Replace(";", "") == "True") ? true : false);
                handle = Int64.Parse(datas[5]);

                return true;
            }
            catch (System.Exception eSystemException)
            {
                string s = eSystemException.Message;
                return false;
            }

        }

    }
}

/*
 * Runs a two-step handshake on one connection. proxy_authentication1 starts a fresh AES key and
 * IV, validates the license string, registers the client and returns the key and IV.
 * proxy_authentication2 decrypts the URL the client sends back, checks it against the one from
 * step 1 and answers with that URL encrypted again. authenticationStatus carries the client's
 * identity from step 1 into step 2 and into Dispose, which deactivates or removes the client's
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

using FeliCaProxyService.Client;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.Authentication;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Status;

namespace FeliCaProxyService.Control
{
    class Authentication : ControlBase
    {
        public const string FreeVersionString = "FreeVersion";
        public const string ShareVersionString = "SharewareVersion";
        private AuthenticationStatus authenticationStatus;
        private Security aes;
        private bool authenticationCompleteFlag;

        internal AuthenticationStatus AuthenticationStatus
        {
            get { return authenticationStatus; }
            set { authenticationStatus = value; }
        }

        public bool CompleteFlag
        {
            get { return authenticationCompleteFlag; }
            set { authenticationCompleteFlag = value; }
        }

        /// <summary>
        /// Keeps the Security object passed in; both handshake steps read its Key and IV.
        /// </summary>
        public Authentication(ref Security aesObject)
        {
            aes = aesObject;
        }

        /// <summary>
        /// Keeps the raw request for the step methods to re-parse. An unrecognised function_name
        /// falls through and returns an empty string.
        /// </summary>
        public string Run(string xml)
        {
            xmlRequestString = xml;
            XmlHeader xmlHeader = (XmlHeader)Utils.Xml.DeserializeFromXml(typeof(XmlHeader), xml);
            string xmlResponseString = "";

            switch (xmlHeader.action.function_name)
            {
                case "proxy_authentication1":
                    xmlResponseString = Authentication1();
                    break;
                case "proxy_authentication2":
                    xmlResponseString = Authentication2();
                    break;
            }
            return xmlResponseString;
        }

        /// <summary>
        /// Initialize must run first so that the key and IV returned as "key,iv" are the ones
        /// Authentication2 decrypts with.
        /// </summary>
        private string Authentication1()
        {
            aes.Initialize();
            string aes_key = Utils.Byte.Byte2String(aes.Key) + ","+ Utils.Byte.Byte2String(aes.IV) ;

            Authentication1 auth1ReqAction = (Authentication1)Utils.Xml.DeserializeFromXml(typeof(Authentication1), xmlRequestString);
            // Example: "SharewareVersion_ABC123" gives the version "SharewareVersion" and the key
            // "ABC123". A value with a second underscore splits into three parts and raises
            // 999201.
            string[] parms = auth1ReqAction.action.license.Split('_');
            if (parms.Length != 2)
            {
                throw new FeliCaProxyServiceException(999201, "illegal action parameter.");
            }

            string library_version = parms[0];
            string license_key = parms[1];            
            if (library_version != FreeVersionString && library_version != ShareVersionString)
            {
                throw new FeliCaProxyServiceException(999202, "illegal library_version.");
            }           
                
            ClientManage cm = ClientManage.GetInstance();
            ClientInfo clientInfo = new ClientInfo(library_version, license_key, auth1ReqAction.action.url, SocketHandle);
            if (clientInfo.Library_Version == ShareVersionString)
            {
                // Only a shareware key and URL pair not yet in the list is checked against the
                // remote service; an entry already present skips that call.
                if (cm.IsAlreadyExist(clientInfo) == false)
                {
                    RegistryIO r = new RegistryIO();

                    AuthClient authClient = new AuthClient();
                    string path = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%");
                    path += "\\Application Data\\Sony Corporation\\FeliCa Proxy Service\\FeliCaProxy.ini";
                    authClient.TargetURL = IniAccess.GetString("PARAM", "auth", "http://203.0.113.10/account/user/user_check.php", path);
                    if (authClient.Authenticate(license_key, auth1ReqAction.action.url) == false)
                    {
                        throw new FeliCaProxyServiceException(999203, "authentication failure.");
                    }
                }
            }
            
            clientInfo.Time = DateTime.Now;
            // Time is set before Add so that this entry sorts correctly if shareware eviction runs
            // later.
            if (cm.Add(clientInfo, true) == false)
            {
                throw new FeliCaProxyServiceException(999204, "can't add user information.");
            }

            if (clientInfo.Library_Version == ShareVersionString)
            {
                cm.SaveShareUserInformation();
            }           

            // Step 2 and Dispose both read this, so Authentication2 expects Authentication1 to
            // have run on this object first.
            authenticationStatus = new AuthenticationStatus(library_version, license_key, auth1ReqAction.action.url);

            Authentication1Response authRes = new Authentication1Response();
            authRes.responses.k2 = aes_key;
            return Utils.Xml.SerializeToXml(typeof(Authentication1Response), authRes);
        }

        private string Authentication2()
        {
            Authentication2 auth2ReqAction = (Authentication2)Utils.Xml.DeserializeFromXml(typeof(Authentication2), xmlRequestString);

            // AES復号化
            string k3 = auth2ReqAction.action.k3;
            // EncryptFlag is raised only around each crypto call and lowered again right after.
            aes.EncryptFlag = true;
            string url = aes.decrypt(k3, aes.Key, aes.IV);
            aes.EncryptFlag = false;

            if (url.ToLower().CompareTo(authenticationStatus.ClientURL.ToLower()) != 0)
            {
                throw new FeliCaProxyServiceException(999205, "url unmuch.");
            }

            aes.EncryptFlag = true;
            string k4 = aes.encryptAuth(url.Trim());
            aes.EncryptFlag = false;

            Authentication2Response authRes = new Authentication2Response();
            authRes.responses.k4 = k4;
            // Marks the handshake done, and the transaction ID is reset after the new key's
            // exchange.
            CompleteFlag = true;
            aes.ResetTransactionID();
            return Utils.Xml.SerializeToXml(typeof(Authentication2Response), authRes);
        }
        
        /// <summary>
        /// Runs only if step 1 got far enough to set authenticationStatus. The entry is marked
        /// inactive, which for shareware also saves the file, so Add can later reuse its slot. Free
        /// entries are then removed entirely.
        /// </summary>
        public override void Dispose()
        {
            lock ((this))
            {
                if (authenticationStatus != null)
                {
                    //もし、アクティブ（認証できた）なら、NotActiveにする
                    //ユーザ情報は残しておく
                    ClientManage cm = ClientManage.GetInstance();
                    cm.Active(authenticationStatus.ClientLicenseCode, authenticationStatus.ClientURL, SocketHandle, false);
                    if (authenticationStatus.LibraryVersion == FreeVersionString)
                    {
                        cm.Remove(authenticationStatus.ClientLicenseCode, authenticationStatus.ClientURL, SocketHandle);
                    }
                }
            }
        }
    }
}

/*
 * Dispatches NFC Type 3 Tag requests. Run reads the action header and returns error 999101 at once
 * when the transaction lock check on Owner returns true. Otherwise it runs the handler whose name
 * equals function_name and sets accessError from the status of the reply.
 */
using System.Xml;
using System.Xml.Serialization;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.NFCType3Tag;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;
using FeliCaProxyService.Access.SDKforFeliCa;

namespace FeliCaProxyService.Control
{
    class NFCType3TagCommand : ControlBase
    {
        /// <summary>
        /// These literals match the function_name defaults of the NFC Type 3 Tag read and write
        /// action classes. The comparison below is exact and case-sensitive.
        /// </summary>
        private FeliCaFunction[] felicaFunction = new FeliCaFunction[]{
                new FeliCaFunction("nfc_type3_tag_read",     new FeliCaFunction.ExecuteFunction(NFCType3TagRead.ExecuteCommand)),
                new FeliCaFunction("nfc_type3_tag_write",    new FeliCaFunction.ExecuteFunction(NFCType3TagWrite.ExecuteCommand))
        };

        public NFCType3TagCommand()
        {
        }

        public string Run(string xml)
        {
            xmlRequestString = xml;

            XmlAction request = (XmlAction)Utils.Xml.DeserializeFromXml(typeof(XmlAction), xmlRequestString);

            // アクセスエラーフラグを初期化
            accessError = false;

            // トランザクションロックされていて、コマンドのオーナーチェックで失敗したならばエラー
            if (TransactionLock.GetInstance().IsExistLockOtherThread(this.Owner))
            {
                // The lock refusal returns before any handler runs and is not recorded as an
                // access error.
                accessError = false;
                return FeliCaProxyXmlException.GetFeliCaProxyErrorXml(request.function_name, "false", "999101");
            }

            // Returned as an empty string when no handler name matches.
            string responseXml = "";

            foreach (FeliCaFunction felicaStruct in felicaFunction)
            {
                if (felicaStruct.name == request.function_name)
                {
                    // 処理を実行
                    responseXml = felicaStruct.Execute(xmlRequestString);

                    // 結果からアクセスエラーを取得
                    XmlResponseAction response = (XmlResponseAction)Utils.Xml.DeserializeFromXml(typeof(XmlResponseAction), responseXml);
                    if (response.status == "false")
                    {
                        accessError = true;
                    }
                    else
                    {
                        accessError = false;
                    }
                    break;
                }
            }
            return responseXml;
        }

        public override void Dispose()
        {

        }
    }
}

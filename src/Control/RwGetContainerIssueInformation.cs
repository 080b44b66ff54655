/*
 * Handles a request for container issue information: the request's idm is turned into bytes,
 * FeliCaApi.RwGetContainerIssueInformation is given a 16-byte output buffer, and either the buffer
 * contents or the API's error values go into a response. That response is serialized to XML,
 * stripped of declaration and schema text, and returned with a newline appended.
 */
using System;
using System.CodeDom;
using System.Security;
using System.Xml.Serialization;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Xml.FeliCaCommand.Commands;

namespace FeliCaProxyService.Control
{
    class RwGetContainerIssueInformation
    {
        static public string ExecuteCommand(string xmlRequestString)
        {
            RwGetContainerIssueInformationRequestAction rwGetContainerIssueInformationRequestAction = (RwGetContainerIssueInformationRequestAction)Utils.Xml.DeserializeFromXml(typeof(RwGetContainerIssueInformationRequestAction), xmlRequestString);
            FeliCaApi felicaApi = FeliCaApi.GetInstance();

            // 引数の変換
            byte[] idm = Utils.String.Hex2Bytes(rwGetContainerIssueInformationRequestAction.parameters.idm);
            // Fixed 16-byte output buffer; on success all 16 bytes are reported, whatever the API
            // wrote into them.
            byte[] rw_result_container_issue_information = new byte[16];
            // 実行
            bool executed_result = felicaApi.RwGetContainerIssueInformation(idm,rw_result_container_issue_information);
            // レスポンスクラスに結果を保存
            RwGetContainerIssueInformationResponseAction rwGetContainerIssueInformationResponseAction = new RwGetContainerIssueInformationResponseAction();
            if (executed_result == true)
            {
                rwGetContainerIssueInformationResponseAction.status = "true";
                rwGetContainerIssueInformationResponseAction.responses.container_issue_informaion = Utils.Byte.Byte2String(rw_result_container_issue_information);
            }
            else
            {
                rwGetContainerIssueInformationResponseAction.status = "false";
                // Same three-part error text as the other handlers: first FeliCa error value,
                // first reader/writer error value, then 0.
                rwGetContainerIssueInformationResponseAction.responses.error_code = string.Format("{0},{1},{2}", felicaApi.felicaError[0], felicaApi.rwError[0], 0);
            }
            // The returned idm comes from the API's CardIDm rather than from the request, and is
            // set on both success and failure.
            rwGetContainerIssueInformationResponseAction.responses.idm = Utils.Byte.Byte2String(felicaApi.CardIDm);

            // レスポンスXMLの作成
            string responseXml = Utils.Xml.SerializeToXml(typeof(RwGetContainerIssueInformationResponseAction), rwGetContainerIssueInformationResponseAction);
            responseXml = Utils.Xml.RemoveXmlDeclaration(responseXml);
            responseXml = Utils.Xml.RemoveXmlScheme(responseXml);
            return responseXml+ "\n";
        }
    }
}

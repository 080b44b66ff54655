/*
 * Declares a class with two empty constructors; the string argument is ignored.
 */
using System;
using System.Xml.Serialization;

namespace FeliCaProxyService.Xml
{
    class XmlAnalyze
    {
        public XmlAnalyze()
        {
        }

        public XmlAnalyze(String xmlString)
        {
        }
    }
}

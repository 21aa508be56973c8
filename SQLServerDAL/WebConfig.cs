/*
 * Reads and writes site settings in config/common.config. Each call reloads the file, and
 * UpdateNode saves the whole document back. Node is also used by ShopAbout for its own files.
 */
using System;
using System.IO;
using System.Xml;

namespace SQLServerDAL
{
    /// <summary>
    /// 网站配置，存在站点的 config/common.config 里。
    /// </summary>
    public class WebConfig : IDAL.IWebConfig
    {
        static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config/common.config"); }
        }

        static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            return doc;
        }

        /// <summary>根元素下 name 元素的文字；没有时为空串。</summary>
        internal static string Node(XmlDocument doc, string name)
        {
            // name is an XPath relative to the root element, and only the first match is used.
            XmlNode node = doc.DocumentElement.SelectSingleNode(name);
            return node == null ? "" : node.InnerText;
        }

        public Model.WebConfigInfo GetWebConfigInfo()
        {
            XmlDocument doc = Load();
            Model.WebConfigInfo info = new Model.WebConfigInfo();
            info.WebName = Node(doc, "webname");
            info.WebURL = Node(doc, "weburl");
            info.Templatepath = Node(doc, "templatepath");
            info.Suffix = Node(doc, "suffix");
            // Only the text "true", in any letter case, turns the setting on; a missing element or
            // any other text gives false.
            info.BogusStatic = Node(doc, "bogusstatic").ToLower() == "true";
            info.DateType = Node(doc, "datetype").ToLower() == "true";
            return info;
        }

        public void UpdateNode(string nodeName, string value)
        {
            XmlDocument doc = Load();
            XmlNode node = doc.DocumentElement.SelectSingleNode(nodeName);
            // A missing setting is appended to the root, so UpdateNode can also create new
            // settings.
            if (node == null)
                node = doc.DocumentElement.AppendChild(doc.CreateElement(nodeName));
            node.InnerText = value;
            doc.Save(FilePath);
        }
    }
}

/*
 * Reads a shop template's about.xml into a ShopAboutInfo, taking each field from a child of the
 * root through WebConfig.Node.
 */
using System;
using System.IO;
using System.Xml;

namespace SQLServerDAL
{
    /// <summary>
    /// 网店模板的说明：templates/模板/shop/网店模板/about.xml，根元素下的 cname、author、createdate、ver、copyright 。
    /// </summary>
    public class ShopAbout : IDAL.IShopAbout
    {
        /// <summary>没有说明文件时各项为空。</summary>
        public Model.ShopAboutInfo GetInfo(string templatepath, string name)
        {
            Model.ShopAboutInfo info = new Model.ShopAboutInfo();
            // For example, templatepath "default" and name "blue" give
            // templates/default/shop/blue/about.xml under the application base directory.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", templatepath, "shop", name, "about.xml");
            if (!File.Exists(file))
                return info;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            // A missing element yields an empty string, so a file with only some of the fields
            // still loads.
            info.CName = WebConfig.Node(doc, "cname");
            info.Author = WebConfig.Node(doc, "author");
            info.CreateDate = WebConfig.Node(doc, "createdate");
            info.Ver = WebConfig.Node(doc, "ver");
            info.Copyright = WebConfig.Node(doc, "copyright");
            return info;
        }
    }
}

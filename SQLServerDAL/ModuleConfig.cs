/*
 * Keeps module settings in the XML file config/module.config under the application base directory.
 * Reads go through a DataSet that turns the item elements into a table, and Find returns the first
 * row whose column matches. Delete edits the same file with XmlDocument and saves it back. Every
 * call reloads the file, so no state is kept between calls.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace SQLServerDAL
{
    /// <summary>
    /// 模块的设置，存在站点的 config/module.config 里：&lt;module&gt; 下每个模块一个 &lt;item&gt;，
    /// 子元素 id、name、sename、items 。
    /// </summary>
    public class ModuleConfig : IDAL.IMOduleConfig
    {
        static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config/module.config"); }
        }

        public DataTable GetDataTable()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(FilePath);
            // When ReadXml finds nothing to build a table from, Tables is empty, and an empty
            // DataTable is returned instead of indexing Tables[0].
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        Model.ModuleConfigInfo Find(string column, string value)
        {
            foreach (DataRow r in GetDataTable().Rows)
            {
                // Values are compared as text, so GetInfo(7) matches an id element "7" but not
                // "07". The name column can be matched on but is not copied into the result.
                if (r[column].ToString() == value)
                {
                    Model.ModuleConfigInfo info = new Model.ModuleConfigInfo();
                    info.ID = Convert.ToInt32(r["id"]);
                    info.SEName = r["sename"].ToString();
                    info.Items = r["items"].ToString();
                    return info;
                }
            }
            // null when no row matches, including when the table is empty.
            return null;
        }

        public Model.ModuleConfigInfo GetInfo(string name)
        {
            return Find("name", name);
        }

        public Model.ModuleConfigInfo GetInfo(int id)
        {
            return Find("id", id.ToString());
        }

        /// <summary>
        /// 删去编号为 id 的模块的设置，返回删去的项数。
        /// </summary>
        public int Delete(int id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            // The XPath selects the first item whose id child has text equal to id.
            XmlNode node = doc.SelectSingleNode("/module/item[id='" + id + "']");
            if (node == null)
                return 0;
            node.ParentNode.RemoveChild(node);
            doc.Save(FilePath);
            // Only that first match is removed, so the result is never more than 1.
            return 1;
        }
    }
}

/*
 * Reads and writes the forum integration settings kept as XML in /config/bbs.config under the site
 * root, with Ebbsconfig as the value that carries them. GetInfo parses the child elements of the
 * bbsconfig root by name (bbspro, passwordkey, domain, connectionstring, state, url) into a new
 * Ebbsconfig. Update writes an Ebbsconfig's values back into those same elements. Both resolve the
 * path through HttpContext.Current, so they work only while a web request is being handled. State
 * is stored as the exact text "True" or "False".
 */
using System;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.IO;
namespace lanriLia.BBS
{
	/// <summary>
	/// Read-only holder whose values are fixed by the constructor, since no property has a setter.
	/// </summary>
	public class Ebbsconfig
	{
		private string _id;
		private string _passwordkey;
		private string _domain;
		private string _connectionstring;
		private bool _state;
		private string _url;

		public Ebbsconfig(string id,string passwordkey,string domain,string connectionstring,bool state,string url)
		{
			this._id=id;
			this._passwordkey=passwordkey;
			this._domain=domain;
			this._connectionstring=connectionstring;
			this._state =state;
			this._url=url;
		}
		/// <summary>
		/// Filled from and written to the bbspro element, not an element named id.
		/// </summary>
		public string ID
		{
			get {return _id;}
		}
		public string PassWordKey
		{
			get {return _passwordkey;}
		}
		public string Domain
		{
			get {return _domain;}
		}
		public string ConnectionString
		{
			get {return _connectionstring;}
		}
		public bool State
		{
			get {return _state;}
		}
		public string URL
		{
			get {return _url;}
		}
	}

	public class bbsconfig
	{

		/// <summary>
		/// 修改配置文件
		/// </summary>
		public void Update(Ebbsconfig bci)
		{
			try
			{
                XmlDataDocument oXmlDoc = new XmlDataDocument();
                oXmlDoc.XmlResolver = null;
                oXmlDoc.Load(HttpContext.Current.Server.MapPath("/config/bbs.config"));
                // If the file has no bbsconfig root, SelectSingleNode returns null and reading
                // ChildNodes throws.
                XmlNodeList nNodes = oXmlDoc.SelectSingleNode("bbsconfig").ChildNodes;
				int result_count=0;
				bool result_flag=false;
				foreach(XmlNode xNode in nNodes)
				{
					// The cast requires every child to be an element; a comment or text node here
					// throws InvalidCastException.
					XmlElement element=(XmlElement)xNode;
					if(element.Name=="bbspro")
					{
						element.InnerText=bci.ID;
						result_flag=true;
					}
					if(element.Name=="passwordkey")
					{
						element.InnerText=bci.PassWordKey;
						result_flag=true;
					}
					if(element.Name=="domain")
					{
						element.InnerText=bci.Domain;
						result_flag=true;
					}
					if(element.Name=="connectionstring")
					{
						element.InnerText=bci.ConnectionString;
						result_flag=true;
					}
					if(element.Name=="state")
					{
						// Writes the exact text that GetInfo compares against when reading state
						// back.
						if(bci.State) element.InnerText="True";
						else element.InnerText="False";
						result_flag=true;
					}
					if(element.Name=="url")
					{
						element.InnerText=bci.URL;
						result_flag=true;
					}
					// result_flag is never reset, so from the first matching child onward every
					// later child triggers a save and a count. For example, with children url, a,
					// b the file is saved three times and result_count ends at 3.
					if(result_flag)
					{
                        oXmlDoc.Save(HttpContext.Current.Server.MapPath("/config/bbs.config"));
						result_count++;
					}
				}
				// Throws only when no child matched any known name, including when the root has no
				// children.
				if(result_count==0) throw new Exception("修改论坛系统整合配置文件失败！没有相应的节点！");
			}
			catch(Exception ex) {throw ex;}
		}

		public Ebbsconfig GetInfo()
		{
			try
			{
				Ebbsconfig info =null;
				// When the file is missing, null is returned rather than an exception, and callers
				// that read a property directly will fail.
				if(File.Exists(HttpContext.Current.Server.MapPath("/config/bbs.config")))
				{
					string id="";
					string passwordkey="";
					string domain="";
					string connectionstring="";
					// Elements absent from the file leave these defaults: empty strings, with
					// state false.
					bool state=false;
					string url="";
					XmlDocument doc=new XmlDocument();
					doc.XmlResolver=null;
                    doc.Load(HttpContext.Current.Server.MapPath("/config/bbs.config"));
					XmlNodeList nls=doc.SelectSingleNode("bbsconfig").ChildNodes;
					foreach(XmlNode nl in nls)
					{
						XmlElement xe=(XmlElement)nl;
						if(xe.Name=="bbspro")
						{
							id=xe.InnerText;
						}
						if(xe.Name=="passwordkey")
						{
							passwordkey=xe.InnerText;
						}
						if(xe.Name=="domain")
						{
							domain=xe.InnerText;
						}
						if(xe.Name=="connectionstring")
						{
							connectionstring=xe.InnerText;
						}
						if(xe.Name=="state")
						{
							// The comparison is exact and case-sensitive, so "true" or "TRUE"
							// leaves state false.
							if(xe.InnerText=="True") state=true;
						}
						if(xe.Name=="url")
						{
							url=xe.InnerText;
						}
						
					}
					info =new Ebbsconfig(id,passwordkey,domain,connectionstring,state,url);
				}
				return info;
			}
			catch(Exception ex) {throw ex;}
		}		
	}
}

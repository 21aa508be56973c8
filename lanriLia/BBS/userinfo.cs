/*
 * Connects the site's accounts to the forum. It writes and clears the forum's "dnt" login cookie,
 * and it looks up and creates rows in the dnt_users tables. It also provides MD5 and byte-length
 * substring helpers. Settings such as the cookie domain, password key and connection string are
 * re-read from bbsconfig.GetInfo on each use, so a missing config file makes these methods throw
 * on the null result. CreateUser depends on GetUserIDbyUserName to find the uid of the row it has
 * just inserted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Web;
using System.IO;
using System.Security.Cryptography;

namespace lanriLia.BBS
{
	public class userinfo
	{
		#region 用户登录，返回值用于论坛登陆
		/// <summary>
		/// 用户登录
		/// </summary>
        public static bool IsLogin(int uid, string password)
        {
            // GetInfo is called separately for the key and for the domain, and each call reloads
            // the config file.
            bbsconfig cfg = new bbsconfig();
            try
            {
                //写cookie
                int invisible = 0;
                // expires is only stored as a value inside the cookie; the cookie's own Expires is
                // never set, so the browser treats it as a session cookie.
                int expires = 44330;

                HttpCookie usercookie = new HttpCookie("dnt");
                usercookie.Values["userid"] = uid.ToString();
                // The DES output is Base64, which can contain '+', '/' and '=', so it is
                // URL-encoded before going into a multi-value cookie.
                usercookie.Values["password"] = HttpUtility.UrlEncode(SetCookiePassword(password, cfg.GetInfo().PassWordKey));
                usercookie.Values["tpp"] = "0";
                usercookie.Values["ppp"] = "0";
                usercookie.Values["pmsound"] = "1";
                usercookie.Values["invisible"] = invisible.ToString();
                usercookie.Values["referer"] = "index.aspx";
                usercookie.Values["sigstatus"] = "1";
                usercookie.Values["expires"] = expires.ToString();

                usercookie.Domain = cfg.GetInfo().Domain;
                HttpContext.Current.Response.AppendCookie(usercookie);

                // Always returns true; any failure, such as a missing config, surfaces as an
                // exception instead.
                return true;
            }
            catch (Exception ex) { throw ex; }
        }

        public static string SetCookiePassword(string password, string key)
        {
            byte[] pwdSalt = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");
            // The key is cut to 8 bytes by GetSubString, padded with spaces to at least 8
            // characters, then cut to exactly 8 characters. For example, "abc" becomes "abc" plus
            // five spaces, and "abcdefghij" becomes "abcdefgh".
            key = GetSubString(key, 8, "");
            key = key.PadRight(8, ' ');
            byte[] Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
            byte[] Vector = pwdSalt;
            byte[] InputByteArray = Encoding.UTF8.GetBytes(password);
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            MemoryStream _MemoryStream = new MemoryStream();
            CryptoStream _CryptoStream = new CryptoStream(_MemoryStream, DES.CreateEncryptor(Key, Vector), CryptoStreamMode.Write);
            _CryptoStream.Write(InputByteArray, 0, InputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so the output is always a whole number
            // of 8-byte DES blocks. For example, a 5-byte password yields 8 bytes, which is 12
            // Base64 characters.
            _CryptoStream.FlushFinalBlock();
            return Convert.ToBase64String(_MemoryStream.ToArray());
        }
		#endregion

		#region 用户退出登录方法
		/// <summary>
		/// 用户退出登录
		/// </summary>
		public static void ClearUserCookie()
		{
            HttpCookie usercookie = new HttpCookie("dnt");
            usercookie.Values.Clear();
            // Setting the expiry a year in the past tells the browser to drop the cookie. The
            // domain must match the one IsLogin used, or the original cookie stays.
            usercookie.Expires = DateTime.Now.AddYears(-1);
            bbsconfig cfg = new bbsconfig();
            usercookie.Domain = cfg.GetInfo().Domain;
            HttpContext.Current.Response.AppendCookie(usercookie);
        }
		#endregion

		#region 往cookie中 追加用户户名和密码

		/// <summary>
		/// 存储单个cookies(private)
		/// </summary>
		/// <param name="strName">cookies名</param>
		/// <param name="strValue">cookies值</param>
		/// <param name="expires">过期时间</param>
		public static void WriteCookie(string strName, string strValue, int expires)
		{
			// An incoming cookie of the same name is reused, but its value and expiry are
			// overwritten below.
			HttpCookie mycookie = HttpContext.Current.Request.Cookies[strName];
			if (mycookie == null)
			{
				mycookie = new HttpCookie(strName);
			}
			mycookie.Domain="";
			mycookie.Value = strValue;
			// expires is in minutes; for example, 30 keeps the cookie for half an hour, and a
			// negative value makes it expire at once.
			mycookie.Expires = DateTime.Now.AddMinutes(expires);
			HttpContext.Current.Response.AppendCookie(mycookie);
		}
		#endregion		
		#region MD5
		/// <summary>
		/// 对字符串使用MD5加密的方法（主要用于会员密码加密等）
		/// </summary>
		/// <param name="InputString">待加密的字符</param>
		public static string Md5hash_String(string InputString)
		{
			// Returns the MD5 digest as a 32-character uppercase hex string.
			InputString=FormsAuthentication.HashPasswordForStoringInConfigFile(InputString,"MD5");
			return InputString;
		}
		#endregion

		#region 获取论坛的用户id
		public static int GetUserIDbyUserName(string UserName)
		{
			int	ID=0;
            bbsconfig cfg = new bbsconfig();
			// A null name is sent as an empty string, so the query still runs.
			DataSet ds=SQLServer.GetDataSet("select uid from dnt_users where username=@username", cfg.GetInfo().ConnectionString, new SqlParameter("@username", UserName ?? ""));
			// Returns 0 when no row matches; if several rows share the name, the first row's uid
			// is used.
			if(ds.Tables[0].Rows.Count>0) ID=int.Parse(ds.Tables[0].Rows[0]["uid"].ToString());
			return ID;	
		}
		#endregion

		#region 用户注册信息添加进bbs系统供用户在bbs系统中登录使用
		public static bool  CreateUser(string username , string userpwd , string useremail)
		{
			try
			{
				string strConn="";
                bbsconfig cfg = new bbsconfig();
                strConn = cfg.GetInfo().ConnectionString;

				StringBuilder strSql=new StringBuilder();
				// nickname receives the same value as username, and groupid is always 10.
				strSql.Append(" insert into dnt_users (username,nickname,password,email,groupid) values (");
				strSql.Append("@username,@username,@password,@email,10) ");
				int result=SQLServer.ExecuteSqlNoneQuery(strSql.ToString(),strConn,
					new SqlParameter("@username",username ?? ""),
					new SqlParameter("@password",userpwd ?? ""),
					new SqlParameter("@email",useremail ?? ""));
				// The follow-up rows are written only when the insert reported at least one
				// affected row.
				if(result>0)
				{
					strSql=new StringBuilder();
					strSql.Append(" insert into dnt_userfields (uid,avatarwidth,avatarheight) values (");
					// The uid is looked up again by name and appended as an integer literal; if
					// the lookup finds nothing, uid 0 is inserted.
					strSql.Append(GetUserIDbyUserName(username));	
					strSql.Append(",0,0) ");		
					// The counts from this insert and the statistics update are not checked; true
					// is returned either way.
					SQLServer.ExecuteSqlNoneQuery(strSql.ToString(),strConn);
					
					strSql=new StringBuilder();
					strSql.Append(" update dnt_statistics set lastusername=@username");
					strSql.Append(",lastuserid=");
					strSql.Append(GetUserIDbyUserName(username));
					strSql.Append(",totalusers=totalusers+1 ");
					SQLServer.ExecuteSqlNoneQuery(strSql.ToString(),strConn,new SqlParameter("@username",username ?? ""));
					return true;
				}
				else
					return false;
			}
			catch(Exception ex){throw ex;}
			
		}
		#endregion

		#region 按字节数截取子串
		/// <summary>
		/// 按字节数截取子串, 如果结尾为半个汉字, 会自动将其丢弃
		/// </summary>
		public static string GetSubString(string p_SrcString,int p_Length,string p_TailString)
		{ 
			// Same byte-based cut, starting at index 0.
			return GetSubString(p_SrcString,0,p_Length,p_TailString);
		}

		public static string GetSubString(string p_SrcString,int p_StartIndex,int p_Length,string p_TailString)
		{ 
			string myResult = p_SrcString;
			//判断是否包含非英文语言
			if(Regex.IsMatch(p_SrcString,"[\u0800-\u4E00]+") || Regex.IsMatch(p_SrcString,"[\uAC00-\uD7A3]+"))
			{
				if(p_StartIndex >= p_SrcString.Length)
				{
					return "";
				}
				else
				{
					return p_SrcString.Substring(p_StartIndex,
						p_Length + p_StartIndex > p_SrcString.Length ? p_SrcString.Length - p_StartIndex : p_Length);
				}
			}
			//p_Length 代表字节数
			if(p_Length >=0)
			{
				// Lengths are measured in the bytes of the system default encoding, so results
				// depend on that encoding.
				byte[] bsSrcString = Encoding.Default.GetBytes(p_SrcString);

				//当字符串长度大于起始位置
				if(bsSrcString.Length > p_StartIndex)
				{
					int p_EndIndex = bsSrcString.Length;
			
					//当要截取的长度在字符串的有效长度范围内
					if(bsSrcString.Length > (p_StartIndex + p_Length))
					{
						p_EndIndex = p_Length + p_StartIndex;
					}

					else
					{//当不在有效范围内时,只取到字符串的结尾
						// When the request reaches or passes the end, the rest of the string is
						// taken and the tail is dropped, since nothing was cut.
						p_Length = bsSrcString.Length - p_StartIndex;
						p_TailString = "";
					}
					
					int nRealLength = p_Length;
					int[] anResultFlag = new int[p_Length];
					byte[] bsResult = null;
					
					int nFlag = 0;
					// nFlag counts runs of bytes above 127, cycling 1,2,1,2, so a flag of 1 marks
					// the first byte of a two-byte character. For example, the bytes 0x41 0xB0
					// 0xA1 0xC4 give the flags 0,1,2,1.
					for(int i= p_StartIndex; i < p_EndIndex; i ++)
					{
						
						if(bsSrcString[i]> 127)
						{
							
							nFlag ++;
							if(nFlag == 3)
							{
								nFlag = 1;
							}
						}
						else
						{
							nFlag = 0;
						}

						anResultFlag[i - p_StartIndex] = nFlag ;
					}

					// If the last byte in range opens a two-byte character, one more byte is
					// copied to keep the character whole. In the example above, a length of 4
					// becomes 5.
					if((bsSrcString[p_EndIndex - 1]> 127) && (anResultFlag[p_Length - 1] == 1))
					{
						nRealLength = p_Length + 1;
					}
			
					bsResult = new byte[nRealLength];
					
					Array.Copy(bsSrcString, p_StartIndex, bsResult, 0, nRealLength);

					myResult = Encoding.Default.GetString(bsResult);
					
					// The tail is appended only when the string was actually shortened, because
					// the else branch cleared it.
					myResult = myResult + p_TailString;
				}
			}
			
			return myResult; 
		} 
		#endregion
	}
}

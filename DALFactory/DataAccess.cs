/*
 * Builds data-access objects by reflection from an assembly chosen in configuration. The static
 * field path is read once from the WebDAL app setting and serves both as the assembly name passed
 * to Assembly.Load and as the namespace prefix of every type name. Each static method does the
 * same thing: append a fixed class name to path, load the assembly, create an instance through its
 * public parameterless constructor, and cast the result to the matching IDAL interface. Nothing is
 * cached, so each call returns a new object. Switching data layers needs only a different setting
 * and an assembly whose type names match.
 */
namespace DALFactory
{
    using System.Configuration;
    using System.Reflection;

    /// <summary>
    /// Sealed, with a private constructor, so it cannot be instantiated or subclassed and is
    /// reached only through its static methods.
    /// </summary>
    public sealed class DataAccess
    {
        /// <summary>
        /// Set during type initialization, before the first factory call. If the WebDAL key is
        /// absent, the value is null and every later Assembly.Load(path) throws
        /// ArgumentNullException. A name that matches no assembly fails with FileNotFoundException
        /// instead. Because the field is static readonly, a changed setting takes effect only in a
        /// new application domain.
        /// </summary>
        private static readonly string path = ConfigurationManager.AppSettings["WebDAL"];

        /// <summary>
        /// Blocks instance creation, because the class keeps no per-instance state.
        /// </summary>
        private DataAccess()
        {
        }

        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.INewsDiscuss CreateNewsDiscuss()
        {
            // The type name is path plus a dot and the class name, so a WebDAL value of SqlDal
            // gives SqlDal.NewsDiscuss. The configured assembly must therefore use its own name as
            // the root namespace of these classes.
            string fullQualifiedTypeName = path + ".NewsDiscuss";
            // Later calls to Assembly.Load return the assembly already loaded, but CreateInstance
            // still builds a fresh object each time. If no type with that name exists,
            // CreateInstance returns null and the cast hands null to the caller. If the type
            // exists but does not implement INewsDiscuss, the cast throws InvalidCastException.
            return (IDAL.INewsDiscuss) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.ISysMessage CreateSysMessage()
        {
            string fullQualifiedTypeName = path + ".SysMessage";
            // Same resolution as CreateNewsDiscuss: the SysMessage class must exist under the path
            // namespace and implement ISysMessage. Otherwise the caller gets null or an
            // InvalidCastException.
            return (IDAL.ISysMessage) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IWebConfig CreateWebConfig()
        {
            string fullQualifiedTypeName = path + ".WebConfig";
            return (IDAL.IWebConfig) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建大宗采购订单操作数据层接口。
        /// </summary>
        public static IDAL.IOrderForm CreateOrderForm()
        {
            // The class name is a literal string, not taken from the interface, so renaming the
            // implementing class means editing this string as well.
            string fullQualifiedTypeName = path + ".OrderForm";
            return (IDAL.IOrderForm) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IKeyword CreateKeyword()
        {
            string fullQualifiedTypeName = path + ".Keyword";
            return (IDAL.IKeyword) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IKeywordTimes CreateKeywordTimes()
        {
            string fullQualifiedTypeName = path + ".KeywordTimes";
            return (IDAL.IKeywordTimes) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IUsercontestTimes CreateUsercontestTimes()
        {
            string fullQualifiedTypeName = path + ".UsercontestTimes";
            return (IDAL.IUsercontestTimes) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.ISearchKey CreateSearchKey()
        {
            string fullQualifiedTypeName = path + ".SearchKey";
            return (IDAL.ISearchKey) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IAnomulyNews CreateAnomulyNews()
        {
            string fullQualifiedTypeName = path + ".AnomulyNews";
            return (IDAL.IAnomulyNews) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IChargeNews CreateChargeNews()
        {
            string fullQualifiedTypeName = path + ".ChargeNews";
            return (IDAL.IChargeNews) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IChargeNewsSet CreateChargeNewsSet()
        {
            string fullQualifiedTypeName = path + ".ChargeNewsSet";
            // Each call reloads through Assembly.Load and reflects again, so callers that need the
            // object repeatedly can keep the returned instance instead of calling here each time.
            return (IDAL.IChargeNewsSet) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IAccountConsumption CreateAccountConsumption()
        {
            string fullQualifiedTypeName = path + ".AccountConsumption";
            return (IDAL.IAccountConsumption) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IFictitiouConsumption CreateFictitiouConsumption()
        {
            string fullQualifiedTypeName = path + ".FictitiouConsumption";
            return (IDAL.IFictitiouConsumption) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IHtmlSetURL CreateHtmlSetURL()
        {
            string fullQualifiedTypeName = path + ".HtmlSetURL";
            return (IDAL.IHtmlSetURL) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IFaithSet FaithiSet()
        {
            string fullQualifiedTypeName = path + ".FaithiSet";
            return (IDAL.IFaithSet) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IResume CreateResume()
        {
            string fullQualifiedTypeName = path + ".Resume";
            // Type lookup by CreateInstance is case-sensitive, so the implementing class must be
            // spelled exactly Resume.
            return (IDAL.IResume) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IArea CreateArea()
        {
            string fullQualifiedTypeName = path + ".Area";
            return (IDAL.IArea) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IIndividual CreateIndividual()
        {
            string fullQualifiedTypeName = path + ".Individual";
            return (IDAL.IIndividual) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.ICertificate CreateCertificate()
        {
            string fullQualifiedTypeName = path + ".Certificate";
            return (IDAL.ICertificate) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IFaithSet CreateFaithSet()
        {
            string fullQualifiedTypeName = path + ".FaithSet";
            // The result is cast to IFaithSet, so the FaithSet class in the configured assembly
            // must implement that interface.
            return (IDAL.IFaithSet) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IModule CreateModule()
        {
            string fullQualifiedTypeName = path + ".Module";
            return (IDAL.IModule) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IMOduleConfig CreateModuleConfig()
        {
            // The string names the class ModuleConfig while the cast uses the interface
            // IMOduleConfig, so only the class name has to match this literal.
            string fullQualifiedTypeName = path + ".ModuleConfig";
            return (IDAL.IMOduleConfig) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IShow CreateShow()
        {
            string fullQualifiedTypeName = path + ".Show";
            return (IDAL.IShow) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IShowType CreateShowType()
        {
            string fullQualifiedTypeName = path + ".ShowType";
            return (IDAL.IShowType) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IInviteBusinessType CreateInviteBusinessType()
        {
            string fullQualifiedTypeName = path + ".InviteBusinessType";
            // A missing InviteBusinessType class does not fail here. The null return surfaces only
            // when the caller first uses the result.
            return (IDAL.IInviteBusinessType) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IMachiningType CreateMachiningType()
        {
            string fullQualifiedTypeName = path + ".MachiningType";
            return (IDAL.IMachiningType) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IServiceType CreateServiceType()
        {
            string fullQualifiedTypeName = path + ".ServiceType";
            return (IDAL.IServiceType) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.IShopAbout CreateShopAbout()
        {
            string fullQualifiedTypeName = path + ".ShopAbout";
            return (IDAL.IShopAbout) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.ISendMail CreateSendMail()
        {
            string fullQualifiedTypeName = path + ".SendMail";
            // The SendMail object is created through the same reflection path as the other
            // data-access classes, so it must also live in the configured assembly.
            return (IDAL.ISendMail) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
        /// <summary>
        /// 创建数据层接口。
        /// </summary>
        public static IDAL.ISEOInfo CreateSEOInfo()
        {
            string fullQualifiedTypeName = path + ".SEOInfo";
            // Like every method above, this adds nothing beyond loading and casting; all behaviour
            // belongs to the SEOInfo class in the assembly that WebDAL names.
            return (IDAL.ISEOInfo) Assembly.Load(path).CreateInstance(fullQualifiedTypeName);
        }
    }
}

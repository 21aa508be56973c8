using Xunit;

namespace Tests
{
    public class Install
    {
        [Fact]
        public void A1_IndexLeadsOnToStep1()
        {
            var b = new Browser();
            string html = b.Get("install/index.aspx");
            Assert.Contains("href=\"step1.aspx\"", html);
        }
    }
}

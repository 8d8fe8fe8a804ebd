namespace MegaTron.Tests
{
    using MegaTron.configuration;
    using MegaTron.Helpers;
    using MegaTron.Service.Support;
    using System;
    using Xunit;

    public class RuleTests
    {
        [Fact]
        public void LogFileTypeTimestampAndCounterComeFromTheName()
        {
            Assert.Equal(LogFileType.FabVuelous, "fab_20260201.log".GetFromLogFilePath());
            Assert.Equal(LogFileType.Gpnc, "gpnc_20260301.log".GetFromLogFilePath());
            Assert.Equal(LogFileType.GpncEncrypted, "gpnc_20260301.xl".GetFromLogFilePath());
            Assert.Equal(LogFileType.MegaTron, "megatron_20260301.log".GetFromLogFilePath());
            Assert.Equal(LogFileType.MegaTronEncrypted, "megatron_20260301.xl".GetFromLogFilePath());
            Assert.Equal(LogFileType.Unknown, "crash.log".GetFromLogFilePath());

            Assert.Equal(new DateTime(2026, 3, 1), "gpnc_20260301_002".GetTimestampFromPath());
            Assert.Equal(DateTime.MinValue, "crash".GetTimestampFromPath());
            Assert.Equal(DateTime.MinValue, "gpnc_latest".GetTimestampFromPath());

            Assert.Equal(2, "gpnc_20260301_002".GetExtensionFromPath());
            Assert.Equal(0, "gpnc_20260301".GetExtensionFromPath());
        }

        [Fact]
        public void StringHelperFillsInAppNameLinksAndLineBreaks()
        {
            var ui = new UIConfiguration
            {
                MainForm = new MainFormConfiguration { AppName = "Mega" },
                Links = new LinksConfiguration { URLSupport = "<a href=\"http://localhost/support\">{0}</a>" },
            };
            Assert.Equal("Open Mega", StringHelper.FormatAppName("Open {AppName}", ui));
            Assert.Equal("Ask <a href=\"http://localhost/support\">support</a>.<br/>\r\n[Error formatting link]",
                StringHelper.FormatHtmlLinks("Ask {link[URLSupport]support}.\r\n{link[URLNone]x}", ui));
        }

        [Fact]
        public void ProcessUrlRewritesOnlyMatchingCustomUrls()
        {
            using (var app = new App())
            {
                string Process(string url) => (string)app.Call("ProcessUrl", url);
                Assert.Null(Process("http://open/games/7"));
                Assert.Null(Process("megatron://shut/games/7"));
                Assert.Null(Process("megatron://open/shop/7"));
                Assert.Null(Process(" "));
                Assert.Null(Process("megatron://open:port/games/7"));
                Assert.Equal("http://localhost/account/8?a=b", Process("MegaTron://OPEN/account/8?a=b"));
            }
        }
    }
}

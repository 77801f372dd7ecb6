using System;
using PrinoVex.UIFramework;
using Xunit;

namespace ExchangeExport.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void GetSettingValueReadsTheProcessConfiguration()
        {
            // this process runs with the program's App.config: read the appSettings of that file
            string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Assert.True(Settings.decryptConfigSection("appSettings", config.Substring(0, config.Length - ".config".Length)));

            Assert.Equal("true", Settings.GetSettingValue("SearchButton"));
            Assert.Null(Settings.GetSettingValue("NoSuchKey"));
        }
    }
}

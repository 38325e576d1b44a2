/*
 * Tests Config's JSON save and load, the rules for reading keys and the copy constructor,
 * comparing two configs through every public field found by reflection. The sample's font name
 * holds a quote and a backslash, so the round trip also covers string escaping.
 */
using System.Diagnostics;
using checkWebURL.Libs;
using Newtonsoft.Json.Linq;
using Xunit;

namespace checkWebURL.Libs.Tests
{
    public class ConfigTests
    {
        /// <summary>既定値から外れた設定</summary>
        private static Config Sample()
        {
            return new Config
            {
                res_type = Config.ResultType.ResultOnly,
                font_name = "M\"S \\ Gothic",
                font_size = 14,
                customUserAgentFlag = true,
                customerUserAgentString = "Agent/2.0",
                BasicAuthFlag = true,
                BasicUserID = "user",
                BasicPassword = "p@ss"
            };
        }

        private static void AssertSame(Config expected, Config actual)
        {
            // Only public fields are compared; properties are not.
            foreach (var field in typeof(Config).GetFields())
                Assert.Equal(field.GetValue(expected), field.GetValue(actual));
        }

        [Fact]
        public void SaveAndLoad()
        {
            var source = Sample();
            string text = source.getJsonString();
            var loaded = new Config();
            Assert.True(loaded.setJsonString(text));
            AssertSame(source, loaded);

            // The saved JSON carries a header with a fixed format version and the file version of
            // the assembly holding Config.
            var header = JObject.Parse(text)["header"];
            Assert.Equal("1.0.1", (string)header["format_version"]);
            Assert.Equal(FileVersionInfo.GetVersionInfo(typeof(Config).Assembly.Location).FileVersion,
                (string)header["app_version"]);
        }

        [Fact]
        public void LoadRules()
        {
            // 無いキーは値を変えない
            var config = Sample();
            config.setJsonString("{}");
            AssertSame(Sample(), config);

            // 0と1以外の result_type は無視
            config.setJsonString("{\"result_type\" : 2}");
            // 2 is neither 0 nor 1, so res_type keeps the ResultOnly set by Sample.
            Assert.Equal(Config.ResultType.ResultOnly, config.res_type);

            // 0以外はtrue、0はfalse
            config.setJsonString("{\"UserAgent\" : 7, \"BasicAuthFlag\" : 0}");
            Assert.True(config.customUserAgentFlag);
            Assert.False(config.BasicAuthFlag);
            // Swapping the values shows that each flag follows the number read, not its prior
            // state.
            config.setJsonString("{\"UserAgent\" : 0, \"BasicAuthFlag\" : -1}");
            Assert.False(config.customUserAgentFlag);
            Assert.True(config.BasicAuthFlag);

            // null のフォント名は "" として書かれる
            config.font_name = null;
            var loaded = new Config();
            loaded.setJsonString(config.getJsonString());
            Assert.Equal("", loaded.font_name);
        }

        [Fact]
        public void CopyHoldsEveryField()
        {
            var source = Sample();
            // Changing a field that Sample leaves alone checks that the copy carries it as well.
            source.followRedirectFlag = false;
            AssertSame(source, new Config(source));
        }
    }
}

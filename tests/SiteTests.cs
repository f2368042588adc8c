/*
 * Starts the site with start.sh, waits until it answers, and runs HTTP tests through one shared
 * client. xUnit creates SiteFixture once for SiteTests and disposes it afterwards, which stops the
 * server. The tests check what the suggestion XML returns and that detail pages echo their id.
 */
using System.Diagnostics;
using System.Xml.Linq;
using Xunit;

namespace AdvanceVisualSearchDemo.Tests
{
    /// <summary>
    /// 用 README 的启动脚本启动站点，测试结束时结束整个进程树
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://localhost:54677/VisualSearch/") };
        private readonly Process site;

        public SiteFixture()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test output directory to the folder that holds start.sh.
            while (!File.Exists(Path.Combine(root, "start.sh")))
            {
                root = Path.GetDirectoryName(root);
            }
            site = Process.Start(new ProcessStartInfo("bash", "start.sh") { WorkingDirectory = root });
            // Polls up to 120 times at 500 ms, which is about 60 seconds.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    // .Result wraps connection failures in AggregateException, which is ignored
                    // while the server starts.
                    if (Client.GetAsync("ShowGameTool.aspx").Result.IsSuccessStatusCode) return;
                }
                catch (AggregateException) { }
                Thread.Sleep(500);
            }
            // A constructor that throws leaves nothing for xUnit to dispose, so the cleanup
            // happens here.
            Dispose();
            throw new TimeoutException("站点没有在 54677 端口启动");
        }

        public void Dispose()
        {
            // Kills the whole process tree, so processes started by the script stop along with
            // bash.
            site.Kill(true);
            Client.Dispose();
        }
    }

    public class SiteTests : IClassFixture<SiteFixture>
    {
        private readonly HttpClient client;

        public SiteTests(SiteFixture site)
        {
            client = site.Client;
        }

        private async Task<XDocument> Suggest(string q)
        {
            return XDocument.Parse(await client.GetStringAsync("VSearchSuggestion.aspx?q=" + Uri.EscapeDataString(q)));
        }

        [Theory]
        [InlineData("白", "白猫 白色标准版")] //一个关键词同时匹配宠物名和游戏机名
        [InlineData("宠物", "金毛犬 哈士奇犬 白猫")]
        [InlineData("游戏机", "黑色精英版 白色标准版 限量版")]
        [InlineData("宠物 犬", "金毛犬 哈士奇犬")]
        [InlineData("游戏机 精英", "黑色精英版")]
        [InlineData("猫 狗", "")]
        [InlineData("a'b", "")]
        [InlineData("[", "")]
        public async Task SuggestionListsMatchingItems(string q, string names)
        {
            XDocument doc = await Suggest(q);
            Assert.Equal(q, doc.Root.Element("Query").Value);
            // Keeps the text after the full-width colon of each Text element. Both sides are
            // sorted, so order is ignored, and an empty names string expects no items.
            IEnumerable<string> found = doc.Descendants("Text").Select(t => t.Value.Split('：')[1].Trim());
            Assert.Equal(names.Split(' ', StringSplitOptions.RemoveEmptyEntries).Order(), found.Order());
        }

        [Fact]
        public async Task SuggestionWithoutQueryIsEmpty()
        {
            Assert.Equal("", await client.GetStringAsync("VSearchSuggestion.aspx"));
        }

        [Fact]
        public async Task ShowGameToolWritesEncodedId()
        {
            // 7%26x decodes to 7&x, and the body must start with its encoded form followed
            // directly by markup.
            Assert.StartsWith("7&amp;x<", await client.GetStringAsync("ShowGameTool.aspx?gametoolid=7%26x"));
            Assert.StartsWith("<html>", await client.GetStringAsync("ShowGameTool.aspx"));
        }

        [Fact]
        public async Task SuggestionUrlsOpenTheirDetailPages()
        {
            List<string> urls = (await Suggest("白")).Descendants("Url").Select(u => u.Value).ToList();
            Assert.Equal(2, urls.Count);
            foreach (string url in urls)
            {
                // The id after the first '=' must be echoed unchanged, so it cannot contain
                // characters that HTML encoding alters.
                Assert.StartsWith(url.Substring(url.IndexOf('=') + 1) + "<", await client.GetStringAsync(url));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebApplication2.Tests
{
    /// <summary>Runs against the site that ./start serves on 127.0.0.1:8080.</summary>
    public class SiteTests
    {
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

        static string Get(string path)
        {
            HttpResponseMessage response = Client.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        static string PostBack(string path, string field, string value)
        {
            var form = Regex.Matches(Get(path), "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
                .Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));
            form[field] = value;
            form["btnSubmit"] = "조회";
            HttpResponseMessage response = Client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        static List<string> GridRows(string html)
        {
            return Regex.Matches(html, "<tr>\\s*<td>(.*?)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        [Fact]
        public void Home_About_and_Contact_pages_are_served()
        {
            Assert.Contains("<h1>Home</h1>", Get(""));
            Assert.Contains("<h1>About</h1>", Get("About.aspx"));
            Assert.Contains("<h1>Contact</h1>", Get("Contact.aspx"));
        }

        [Fact]
        public void An_extensionless_url_serves_its_page_without_redirect_and_keeps_its_postback()
        {
            string html = Get("About");
            Assert.Contains("<h1>About</h1>", html);
            Assert.Contains("action=\"About\"", html);
            Assert.Contains("<h1>About</h1>", PostBack("About", "x", ""));
        }

        [Fact]
        public void Pages_link_bundles_that_answer_their_files()
        {
            string html = Get("Contact");
            foreach (string bundle in new[] { "modernizr", "MsAjaxJs", "WebFormsJs" })
                Assert.Contains("<script src=\"/bundles/" + bundle + "\"></script>", html);
            Assert.Equal(8, Regex.Matches(Get("bundles/WebFormsJs"), "Stand-in for the NuGet package Microsoft.AspNet.ScriptManager.WebForms ").Count);
            Assert.Contains("Stand-in for the NuGet package Modernizr ", Get("bundles/modernizr"));
        }

        [Theory]
        [InlineData("CallNotice", "TBA_공지사항", "txt회사코드", "'제목', '내용', '20261213'")]
        [InlineData("CallSample", "TBA_인증서", "certs_drive", "'cert', '20271231'")]
        public void Lists_every_row_first_then_only_the_rows_of_the_value_sent(string page, string table, string field, string rest)
        {
            string code = "T" + DateTime.Now.Ticks % 100000000;
            new DBHelper().GetDataTable("insert into " + table + " values ('" + code + "', " + rest + ")");
            int count = Convert.ToInt32(new DBHelper().GetDataTable("select count(*) from " + table).Rows[0][0]);
            List<string> all = GridRows(Get(page));
            Assert.Equal(count, all.Count);
            Assert.Contains(code, all);
            Assert.Equal(new[] { code }, GridRows(PostBack(page, field, code)));
        }
    }
}

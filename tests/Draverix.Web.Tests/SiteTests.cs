/*
 * Starts the site as a separate bash process on free loopback ports and tests its pages over real
 * HTTP. Site is an xUnit class fixture, so one running site is shared by every test in SiteTests
 * and is stopped through Dispose afterwards. Its constructor blocks until WebForm2.aspx answers
 * with status 200, so tests can request pages at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Draverix.Web.Tests
{
	// Starts the site with the README's start command, as a user would, and stops it after the tests.
	public class Site : IDisposable
	{
		public readonly string Root;
		public readonly HttpClient Client = new HttpClient();
		private readonly Process process;

		public Site()
		{
			Root = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries until a directory holds a file named start; TrimEnd
			// is needed because GetDirectoryName of a path ending in a slash returns that same
			// path.
			while (!File.Exists(Path.Combine(Root, "start")))
				Root = Path.GetDirectoryName(Root.TrimEnd('/'));

			// Binding to port 0 lets the system pick two free ports, which are passed to the
			// script through PORT and FASTCGI_PORT.
			TcpListener web = new TcpListener(IPAddress.Loopback, 0), fastCgi = new TcpListener(IPAddress.Loopback, 0);
			web.Start();
			fastCgi.Start();
			ProcessStartInfo info = new ProcessStartInfo("bash", "start") { WorkingDirectory = Root, UseShellExecute = false };
			info.EnvironmentVariables["PORT"] = ((IPEndPoint)web.LocalEndpoint).Port.ToString();
			info.EnvironmentVariables["FASTCGI_PORT"] = ((IPEndPoint)fastCgi.LocalEndpoint).Port.ToString();
			Client.BaseAddress = new Uri("http://127.0.0.1:" + info.EnvironmentVariables["PORT"] + "/");
			// The listeners are stopped before the script starts so the site can bind those ports
			// itself.
			web.Stop();
			fastCgi.Stop();
			process = Process.Start(info);

			// Polls up to 60 times, one second apart; a refused connection surfaces from Result as
			// an AggregateException and, like a non-200 status, just means another try.
			for (int i = 0; i < 60; i++)
			{
				try
				{
					if (Client.GetAsync("WebForm2.aspx").Result.StatusCode == HttpStatusCode.OK)
						return;
				}
				catch (AggregateException)
				{
				}
				Thread.Sleep(1000);
			}
			// Stops the started process before throwing.
			Dispose();
			throw new TimeoutException("The site did not start.");
		}

		public string Get(string url, HttpContent post = null)
		{
			HttpResponseMessage response = post == null ? Client.GetAsync(url).Result : Client.PostAsync(url, post).Result;
			Assert.Equal(HttpStatusCode.OK, response.StatusCode);
			// The body is decoded as UTF-8 whatever the response headers say, so the Swedish text
			// asserted below compares correctly.
			return Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
		}

		public void Dispose()
		{
			// Sends SIGTERM through the kill command, then waits up to 30 seconds for the site to
			// exit.
			Process.Start("kill", "-TERM " + process.Id).WaitForExit();
			process.WaitForExit(30000);
		}
	}

	public class SiteTests : IClassFixture<Site>
	{
		private readonly Site site;

		public SiteTests(Site site)
		{
			this.site = site;
		}

		private static string Field(string page, string name)
		{
			// Returns the decoded value attribute of the tag with that name, or an empty string
			// when no such tag is found.
			return WebUtility.HtmlDecode(Regex.Match(page, "name=\"" + Regex.Escape(name) + "\"[^>]* value=\"([^\"]*)\"").Groups[1].Value);
		}

		[Fact]
		public void WebForm1IsShownInTheTemplateWithItsGrid()
		{
			string page = site.Get("WebForm1.aspx");

			Assert.Contains("<title>Draverix.Web template</title>", page);
			Assert.Contains("Denna rad kommer från code-behind", page);
			Assert.Contains("<h1>WebForm1</h1>", page);
			Assert.Contains("Welcome to page 1", page);
			Assert.DoesNotContain("Template header", page);
			// Only literal <tr> tags are counted; rows with attributes would not match.
			Assert.Equal(7, Regex.Matches(page, "<tr>").Count);
			Assert.Contains("<td>Nisse 3</td><td>Okänd 3</td>", page);
		}

		[Fact]
		public void Default2KeepsTheTemplatePageHeaderAndPostsBack()
		{
			string page = site.Get("default2.aspx");

			Assert.Contains("<h1>Template page header</h1>", page);
			Assert.Contains("Welcome to page 2", page);
			Assert.Contains("Denna rad kommer från code-behind", page);

			// The button's full name carries its naming containers' prefixes, so it is found by
			// its ending.
			string button = Regex.Match(page, "name=\"([^\"]*SubmitButton)\"").Groups[1].Value;
			page = site.Get("default2.aspx", new FormUrlEncodedContent(new Dictionary<string, string> {
				{ "__VIEWSTATE", Field(page, "__VIEWSTATE") },
				{ "__EVENTVALIDATION", Field(page, "__EVENTVALIDATION") },
				{ button, "Submit" } }));

			Assert.Contains("Welcome to page 2", page);
			Assert.Contains("SubmitButton", page);
		}

		[Fact]
		public async Task WebForm2ShowsTheEmbeddedDot()
		{
			// The src is matched in its HTML-encoded form, with &amp;, and decoded before it is
			// requested.
			Match src = Regex.Match(site.Get("WebForm2.aspx"), "<img id=\"Image2\" src=\"(WebResource\\.aspx\\?a=psample&amp;r=sample\\.dot\\.png&amp;t=\\d+)\"");
			Assert.True(src.Success);

			HttpResponseMessage response = await site.Client.GetAsync(WebUtility.HtmlDecode(src.Groups[1].Value));
			Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
			Assert.Equal(File.ReadAllBytes(Path.Combine(site.Root, "src/sample/dot.png")), await response.Content.ReadAsByteArrayAsync());
		}
	}
}

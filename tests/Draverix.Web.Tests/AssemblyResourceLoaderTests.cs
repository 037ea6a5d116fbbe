/*
 * Runs the AssemblyResourceLoader handler in-process on a simulated request and checks its
 * response and the exceptions it throws for bad query strings. Each test builds a fresh
 * HttpContext through Get, so no test depends on another. The assembly attribute above registers
 * style.css in this test assembly, which the tests then request with the a, r and t query values.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Draverix.Web;
using Draverix.Web.Handlers;
using Xunit;

[assembly: WebResource("style.css", "text/css", true)]

namespace Draverix.Web.Tests
{
	public class AssemblyResourceLoaderTests
	{
		private static string Get(string query, out HttpContext context)
		{
			StringWriter output = new StringWriter();
			// SimpleWorkerRequest writes the response body into the StringWriter, which Get
			// returns as text.
			context = new HttpContext(new SimpleWorkerRequest("/", Environment.CurrentDirectory, "WebResource.aspx", query, output));
			// Current is cleared in the finally block so a failing request leaves no context
			// behind for the next test.
			HttpContext.Current = context;
			try
			{
				new AssemblyResourceLoader().ProcessRequest(context);
			}
			finally
			{
				// Flushing in finally pushes any buffered output into the writer even when the
				// handler throws.
				context.Response.Flush();
				HttpContext.Current = null;
			}
			return output.ToString();
		}

		[Fact]
		public void SubstitutesWebResourceUrls()
		{
			HttpContext context;
			string body = Get("a=pDraverix.Web.Tests&r=style.css&t=1", out context);

			Assert.Equal("text/css", context.Response.ContentType);
			// The t value of the substituted URL is matched with \d+ because the test does not fix
			// it.
			Assert.Matches(@"^a \{ background: url\(WebResource\.aspx\?a=pDraverix\.Web\.Tests&r=style\.css&t=\d+\); \}", body);
		}

		[Theory]
		[InlineData("a=pDraverix.Web.Tests&t=1")]
		[InlineData("r=style.css&t=1")]
		[InlineData("a=pDraverix.Web.Tests&r=style.css")]
		public void MissingQueryPartsAreAnError(string query)
		{
			HttpContext context;
			Assert.Throws<ArgumentNullException>(() => Get(query, out context));
		}

		[Fact]
		public void AssemblyNameWithoutPrefixIsAnError()
		{
			HttpContext context;
			Assert.Throws<FormatException>(() => Get("a=Draverix.Web.Tests&r=style.css&t=1", out context));
		}
	}
}

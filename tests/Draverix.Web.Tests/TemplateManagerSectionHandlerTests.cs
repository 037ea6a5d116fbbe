/*
 * Feeds XML straight into TemplateManagerSectionHandler.Create, with null parent and context, and
 * checks the settings it builds. The tests cover the default template name, the templates map, how
 * enableTheming is read, and which missing parts make Create throw.
 */
using System;
using System.Xml;
using Draverix.Web;
using Xunit;

namespace Draverix.Web.Tests
{
	public class TemplateManagerSectionHandlerTests
	{
		private static TemplateManagerSettings Create(string xml)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return (TemplateManagerSettings)new TemplateManagerSectionHandler().Create(null, null, doc.DocumentElement);
		}

		[Fact]
		public void ReadsTheTemplatesAndFallsBackToTheFirstKey()
		{
			TemplateManagerSettings settings = Create(
				"<templateManager><templates><add key='a' value='~/a.ascx'/><add key='b' value='~/b.ascx'/></templates></templateManager>");

			// Without a defaultTemplate attribute the first key in document order becomes the
			// default.
			Assert.Equal("a", settings.DefaultTemplateName);
			Assert.Equal(2, settings.Templates.Count);
			Assert.Equal("~/b.ascx", settings.Templates["b"]);
		}

		[Fact]
		public void ReadsTheAttributes()
		{
			TemplateManagerSettings settings = Create(
				"<templateManager defaultTemplate='b' enableTheming='False'><templates><add key='a' value='~/a.ascx'/></templates></templateManager>");

			// The attribute is taken as given even though no template named b is listed.
			Assert.Equal("b", settings.DefaultTemplateName);
			Assert.False(settings.EnableTheming);
			// Here enableTheming='no' leaves EnableTheming true, and an add element without a
			// value is accepted.
			Assert.True(Create("<templateManager enableTheming='no'><templates><add key='a'/></templates></templateManager>").EnableTheming);
		}

		[Theory]
		[InlineData("<templateManager/>")]
		[InlineData("<templateManager><templates/></templateManager>")]
		[InlineData("<templateManager><templates><add value='~/a.ascx'/></templates></templateManager>")]
		public void MissingTemplatesAreAnError(string xml)
		{
			// A missing templates element, an empty one, or an add without a key all surface as an
			// ApplicationException wrapping a ConfigurationException.
			ApplicationException e = Assert.Throws<ApplicationException>(() => Create(xml));
			Assert.IsAssignableFrom<System.Configuration.ConfigurationException>(e.InnerException);
		}
	}
}

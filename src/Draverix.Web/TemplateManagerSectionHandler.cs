/*
 * Reads the template manager's configuration section into a TemplateManagerSettings object.
 * Attributes on the section root set the default template, the theme, the theming switch and auto
 * positioning. The "add" children of "templates" fill the template table, and an optional
 * "localization" element sets the localization flag and a resource name. A null section gives
 * default settings without error. Any failure during parsing, including the
 * ConfigurationExceptions raised here, is rethrown wrapped in an ApplicationException.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Xml;
using System.Web;

namespace Draverix.Web
{
	public class TemplateManagerSectionHandler : IConfigurationSectionHandler
	{
		private const string TEMPLATES_NODENAME = "templates";
		private const string TEMPLATE_DEFAULTTEMPLATE_ATTRIBUTE = "defaultTemplate";
		private const string TEMPLATE_DEFAULTTHEME_ATTRIBUTE = "defaultTheme";
		private const string TEMPLATE_ENABLETHEME_ATTRIBUTE = "enableTheming";

		private const string TEMPLATE_NODENAME = "add";
		private const string TEMPLATE_NODENAME_KEY_ATTRIBUTE ="key";
		private const string TEMPLATE_NODENAME_VALUE_ATTRIBUTE ="value";

		private const string TEMPLATE_LOCALIZATION_NODENAME = "localization";
		private const string TEMPLATE_LOCALIZATION_ENABLED_ATTRIBUTE	 = "enabled";
		private const string TEMPLATE_RESOURCESNAME_ATTRIBUTE	 = "resourceName";

		private const string TEMPLATE_AUTOPOS = "autoPosition";

		public TemplateManagerSectionHandler ()
		{
		}

		#region IConfigurationSectionHandler Members

		/// <summary>
		/// Anything absent keeps its TemplateManagerSettings default; when defaultTemplate is
		/// missing or empty, the key of the first add entry becomes the default.
		/// </summary>
		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{
			TemplateManagerSettings oSettings = new TemplateManagerSettings();

			if(section==null)
			{
				return oSettings;
			}
			
			try
			{
			
				//clone the section node because the config in the cache might be corrupted
				XmlNode customConf = section.Clone();
				section = null;

				XmlAttribute defaultTemplateName = customConf.Attributes[TEMPLATE_DEFAULTTEMPLATE_ATTRIBUTE];

				if(defaultTemplateName!=null && defaultTemplateName.Value!=string.Empty)
					oSettings.DefaultTemplateName = defaultTemplateName.Value;

				XmlAttribute themeName = customConf.Attributes[TEMPLATE_DEFAULTTHEME_ATTRIBUTE];

				if(themeName!=null && themeName.Value!=string.Empty)
					oSettings.Theme = themeName.Value;

				XmlAttribute enableTheming = customConf.Attributes[TEMPLATE_ENABLETHEME_ATTRIBUTE];

				if(enableTheming!=null && enableTheming.Value!=string.Empty)
				{
					// Only "false", in any letter case, turns theming off; any other non-empty
					// value, such as "no", turns it on, and a missing attribute leaves it false.
					if(enableTheming.Value.ToLower(CultureInfo.InvariantCulture) == "false")
						oSettings.EnableTheming = false;
					else
						oSettings.EnableTheming = true;
				}

				XmlAttribute autoPos = customConf.Attributes[TEMPLATE_AUTOPOS];

				// Only "true", in any letter case, enables auto positioning; every other value
				// leaves it false.
				if(autoPos != null 
					&& autoPos.Value != string.Empty 
					&& autoPos.Value.ToLower() == "true")
				{
					oSettings.AutoPosition = true;
				}

				//get the list of templates from the config file
				XmlNode templateTemplates = customConf.SelectSingleNode(TEMPLATES_NODENAME);

				// A templates element with no child nodes is rejected just like a missing one.
				if (templateTemplates == null || ! templateTemplates.HasChildNodes)
					throw new ConfigurationException("Can't find the element templates");

				foreach (XmlNode oNode in templateTemplates.ChildNodes)
				{
					string strKey = null;
					string strValue = null;

					// Other child nodes, such as comments, are skipped.
					if (oNode.Name == TEMPLATE_NODENAME)
					{
						XmlAttributeCollection attributes = oNode.Attributes;

						// RemoveNamedItem detaches the attribute from the cloned node, so the
						// section passed in is not changed.
						XmlNode oAttribute = attributes.RemoveNamedItem(TEMPLATE_NODENAME_KEY_ATTRIBUTE);

						if (oAttribute != null)
							strKey = oAttribute.Value;

						oAttribute = attributes.RemoveNamedItem(TEMPLATE_NODENAME_VALUE_ATTRIBUTE);

						if (oAttribute != null)
							strValue = oAttribute.Value;

						// An entry without a non-empty key aborts the whole parse, while a missing
						// value is allowed and stored as null.
						if (strKey == null || strKey == string.Empty)
							throw new ConfigurationException("Can't find any template in the templates element");

						// With entries "a" then "b" and no defaultTemplate attribute, "a" becomes
						// the default and "b" does not replace it.
						if (oSettings.DefaultTemplateName==null || oSettings.DefaultTemplateName==string.Empty)
						{
							oSettings.DefaultTemplateName = strKey;
						}

						// HybridDictionary.Add throws on a repeated key, so duplicate keys fail
						// the parse and surface through the wrapper below.
						oSettings.Templates.Add(strKey, strValue);
					}
				}


				// The element is optional; without it, LocalizationEnabled stays false and
				// ResourceName stays empty.
				XmlNode localization = customConf.SelectSingleNode(TEMPLATE_LOCALIZATION_NODENAME);
				if(localization!=null)
				{
					XmlAttribute locEnabled = localization.Attributes[TEMPLATE_LOCALIZATION_ENABLED_ATTRIBUTE];

					if(locEnabled!=null 
						&& locEnabled.Value != string.Empty 
						&& locEnabled.Value.ToLower() == "true")
					{
						oSettings.LocalizationEnabled = true;
					}

					XmlAttribute resName = localization.Attributes[TEMPLATE_RESOURCESNAME_ATTRIBUTE];

					if(resName!=null && resName.Value != string.Empty)
					{
						oSettings.ResourceName = resName.Value;
					}
				}

				
				return oSettings;
			}
			catch (Exception e)
			{
				// The original exception is kept as the inner exception.
				throw new ApplicationException("Couldn't get the configuration data for the TemplateManager.", e);
			}
		}
		#endregion
	}
}

/*
 * Holds the values TemplateManagerSectionHandler reads from configuration, with defaults for
 * whatever the section leaves out.
 */
using System.Collections.Specialized;


namespace Draverix.Web
{
	internal class TemplateManagerSettings
	{
		/// <summary>
		/// Maps each template key to its configured value; the Templates property returns this same
		/// instance, so callers add entries to it directly.
		/// </summary>
		HybridDictionary templates = new HybridDictionary();

		string defaultTemplateName = null;
		bool localizationEnabled = false;
		/// <summary>
		/// Starts empty rather than null, so ResourceName is non-null unless a caller assigns null.
		/// </summary>
		string resourceName = "";
		string theme = null;

		bool autoPos = false;

		bool enableTheming = false;

		internal TemplateManagerSettings()
		{

		}

		internal string DefaultTemplateName
		{
			get
			{
				return defaultTemplateName;
			}
			set
			{
				defaultTemplateName = value;
			}
		}

		internal string ResourceName
		{
			get
			{
				return resourceName;
			}
			set
			{
				resourceName = value;
			}
		}

		internal bool LocalizationEnabled
		{
			get
			{
				return localizationEnabled;
			}
			set
			{
				localizationEnabled = value;
			}
		}

		internal bool AutoPosition
		{
			get
			{
				return autoPos;
			}
			set
			{
				autoPos = value;
			}
		}

		internal bool EnableTheming
		{
			get
			{
				return enableTheming;
			}
			set
			{
				enableTheming = value;
			}
		}

		internal string Theme
		{
			get
			{
				return theme;
			}
			set
			{
				theme = value;
			}
		}

		internal HybridDictionary Templates
		{
			get
			{
				return templates;
			}
		}
	}
}

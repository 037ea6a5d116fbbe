using System;
using System.Collections;
using System.Configuration;
using System.Web.UI;

namespace Draverix.Web
{
	/// <summary>
	///		Shows the default template of the templateManager section in its place,
	///		with each of its own Content blocks in the template's Content of the same ID.
	///	</summary>
	public class Template : Control
	{
		private const string SECTION_NAME = "templateManager";

		/// <summary>
		/// The template replaces this control's children, and each Content child moves into the
		/// template control with the same ID.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			TemplateManagerSettings oSettings = (TemplateManagerSettings)ConfigurationSettings.GetConfig(SECTION_NAME);
			Control template = Page.LoadControl((string)oSettings.Templates[oSettings.DefaultTemplateName]);

			// The children are copied first because re-parenting a control removes it from
			// Controls.
			ArrayList contents = new ArrayList(Controls);
			Controls.Clear();
			Controls.Add(template);

			foreach (Control content in contents)
			{
				// Non-Content children, and any Content whose ID the template lacks, are dropped,
				// and a matched template Content loses its own markup.
				Control target = content is Content ? template.FindControl(content.ID) : null;

				if (target != null)
				{
					target.Controls.Clear();
					target.Controls.Add(content);
				}
			}

			base.OnInit(e);
		}
	}
}

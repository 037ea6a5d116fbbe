/*
 * Declares the controls of a page that does no work of its own at load time. The load handler is
 * empty, so the page renders whatever its markup and controls produce.
 */
namespace template {
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	
	using template.templates;
	

	/// <summary>
	///		Summary description for default2.
	///	</summary>
	///	<date>11/19/2005 5:00:59 PM</date>
	///
	public class default2 : Page {		
		//
		// Controls
		//
		protected Draverix.Web.Content Header;
		protected Draverix.Web.Content Content;
		protected System.Web.UI.WebControls.Label WelcomeToPage2Lable;
		protected System.Web.UI.WebControls.Label InformationOnPage2Lable;
		protected System.Web.UI.WebControls.Button SubmitButton;
		protected Draverix.Web.Template Template1;
		

		//
		// Event Handlers
		//
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}			
	
		protected override void OnInit(System.EventArgs e)
		{
			// Attaching the handler here, before base.OnInit, follows the wiring pattern of the
			// other pages even though the handler does nothing.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			Load += new System.EventHandler(Page_Load);
		}

	}

}
